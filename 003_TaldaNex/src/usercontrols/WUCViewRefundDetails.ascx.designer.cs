namespace TaldaNex.usercontrols
{
    public partial class WUCViewRefundDetails
    {
        protected global::System.Web.UI.WebControls.Repeater rptRefundDetails;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trEmptyMessage;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPage;

        protected global::System.Web.UI.WebControls.LinkButton lb_First;

        protected global::System.Web.UI.WebControls.LinkButton lb_Previous;

        protected global::System.Web.UI.WebControls.Repeater rptPager;

        protected global::System.Web.UI.WebControls.LinkButton lb_Next;

        protected global::System.Web.UI.WebControls.LinkButton lb_Last;

        protected global::System.Web.UI.WebControls.HiddenField hf_currentPage;

        protected global::System.Web.UI.WebControls.HiddenField hf_LastPage;

        protected global::System.Web.UI.WebControls.HiddenField hf_recordCount;
    }
}
