namespace TaldaNex.admin
{
    public partial class refunddetails
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor courseref;

        protected global::TaldaNex.usercontrols.WUCAddRefundDetails wucRefundDetails;

        protected global::TaldaNex.usercontrols.WUCViewRefundDetails wucViewRefundDetails;
    }
}
