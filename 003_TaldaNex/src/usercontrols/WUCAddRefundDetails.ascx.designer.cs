namespace TaldaNex.usercontrols
{
    public partial class WUCAddRefundDetails
    {
        protected global::System.Web.UI.WebControls.Label lblsucessmessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divheight;
        protected global::System.Web.UI.WebControls.TextBox txtCourseTitle;
        protected global::System.Web.UI.WebControls.DropDownList ddlUsers;
        protected global::System.Web.UI.WebControls.TextBox txtPaidAmount;
        protected global::System.Web.UI.WebControls.TextBox txtRefundAmount;
        protected global::System.Web.UI.WebControls.TextBox txtRefundDate;
        protected global::System.Web.UI.WebControls.TextBox txtModeofpayment;
        protected global::System.Web.UI.WebControls.TextBox txtRefNo;
        protected global::System.Web.UI.WebControls.TextBox txtComments;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.HiddenField hdnPrice;
        protected global::System.Web.UI.WebControls.HiddenField hdnCourseId;
        protected global::System.Web.UI.WebControls.HiddenField hdnPaymentHistoryId;
    }
}
