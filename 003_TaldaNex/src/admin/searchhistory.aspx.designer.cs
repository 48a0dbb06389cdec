namespace TaldaNex.admin
{
    public partial class searchhistory
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl viewSearchnone;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl viewSearch;
        protected global::System.Web.UI.WebControls.Repeater rpt_newSearch;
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
