namespace TaldaNex.courses
{
    public partial class commnity
    {
        protected global::System.Web.UI.WebControls.TextBox msgbox;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl coursetitle;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl user;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl star_rating;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor clasespage;

        protected global::System.Web.UI.HtmlControls.HtmlImage userImage;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl username;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl course_owner_userid;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor classmates;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor forumdiscussion;

        protected global::System.Web.UI.HtmlControls.HtmlInputText searchtext;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_enrolledUsers;

        protected global::System.Web.UI.WebControls.Repeater rpt_enrolledUsers;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_enrolledUsersnone;

        protected global::System.Web.UI.WebControls.HiddenField hfcourseid;

        protected global::System.Web.UI.WebControls.HiddenField hfuserid;

        protected global::System.Web.UI.WebControls.HiddenField hfreceiverid;

        protected global::System.Web.UI.WebControls.HiddenField hfsearchtext;

        protected global::TaldaNex.usercontrols.WUCAddCourseComment AddCourseComment;

        protected global::System.Web.UI.WebControls.Button btn_search;
    }
}
