namespace TaldaNex.admin
{
    public partial class approvedrejectedfeedbacks
    {
        protected global::System.Web.UI.WebControls.Label lblsucessmessage;
        protected global::System.Web.UI.WebControls.RadioButtonList rdaction;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl viewCoursesnone;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl viewCourses;
        protected global::System.Web.UI.WebControls.Repeater rptfeedback;
        protected global::System.Web.UI.WebControls.LinkButton lb_First;
        protected global::System.Web.UI.WebControls.LinkButton lb_Previous;
        protected global::System.Web.UI.WebControls.Repeater rptPager;
        protected global::System.Web.UI.WebControls.LinkButton lb_Next;
        protected global::System.Web.UI.WebControls.LinkButton lb_Last;
        protected global::System.Web.UI.WebControls.HiddenField hf_type;
        protected global::System.Web.UI.WebControls.HiddenField hf_currentPage;
        protected global::System.Web.UI.WebControls.HiddenField hf_LastPage;
        protected global::System.Web.UI.WebControls.HiddenField hf_recordCount;
        protected global::System.Web.UI.WebControls.Label lbl_activecount;
    }
}
