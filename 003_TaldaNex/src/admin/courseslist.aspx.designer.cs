namespace TaldaNex.admin
{
    public partial class courseslist
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl viewCourses;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl viewCoursesnone;
        protected global::System.Web.UI.WebControls.Repeater rpt_aprovedcourses;
        protected global::System.Web.UI.WebControls.Button btn_exportcourseslist;
        protected global::System.Web.UI.WebControls.LinkButton lb_First;
        protected global::System.Web.UI.WebControls.LinkButton lb_Previous;
        protected global::System.Web.UI.WebControls.Repeater rptPager;
        protected global::System.Web.UI.WebControls.LinkButton lb_Next;
        protected global::System.Web.UI.WebControls.LinkButton lb_Last;
        protected global::System.Web.UI.WebControls.HiddenField hf_currentPage;
        protected global::System.Web.UI.WebControls.HiddenField hf_LastPage;
        protected global::System.Web.UI.WebControls.Label lbl_welcomecount;
        protected global::System.Web.UI.WebControls.Label lbl_welcomecourses;
    }
}
