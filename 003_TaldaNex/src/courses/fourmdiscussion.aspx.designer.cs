namespace TaldaNex.courses
{
    public partial class fourmdiscussion
    {
        protected global::System.Web.UI.WebControls.TextBox txt_topic;
        protected global::System.Web.UI.WebControls.TextBox txt_discription;
        protected global::System.Web.UI.WebControls.Button btn_newdiscussion;
        protected global::System.Web.UI.WebControls.TextBox msgbox;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl coursetitle;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl user;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl star_rating;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor clasespage;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor comnuidad;
        protected global::System.Web.UI.HtmlControls.HtmlImage userImage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl username;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl course_owner_userid;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor classmates;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_dicussiontopics;
        protected global::System.Web.UI.WebControls.Repeater rpt_dicussiontopics;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_dicussiontopicsnone;
        protected global::TaldaNex.usercontrols.WUCAddCourseComment AddCourseComment;
        protected global::System.Web.UI.WebControls.HiddenField hfcourseid;
        protected global::System.Web.UI.WebControls.HiddenField hfuserid;
        protected global::System.Web.UI.WebControls.HiddenField hfreceiverid;
    }
}
