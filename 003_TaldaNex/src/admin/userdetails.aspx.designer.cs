namespace TaldaNex.admin
{
    public partial class userdetails
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl usernameName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl EmailId;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl totallearning;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl createddate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl viewCoursesnone;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl viewCourses;
        protected global::System.Web.UI.WebControls.Repeater rpt_usercourses;
        protected global::System.Web.UI.WebControls.LinkButton lb_First;
        protected global::System.Web.UI.WebControls.LinkButton lb_Previous;
        protected global::System.Web.UI.WebControls.Repeater rptPager;
        protected global::System.Web.UI.WebControls.LinkButton lb_Next;
        protected global::System.Web.UI.WebControls.LinkButton lb_Last;
        protected global::System.Web.UI.WebControls.HiddenField hf_type;
        protected global::System.Web.UI.WebControls.HiddenField hf_currentPage;
        protected global::System.Web.UI.WebControls.HiddenField hf_LastPage;
        protected global::System.Web.UI.WebControls.HiddenField hf_recordCount;
    }
}
