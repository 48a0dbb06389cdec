namespace MiniWebSites.UserControls
{
    public partial class MiniWebWUContactus
    {
        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMailSuccess;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divEmailID;
        protected global::System.Web.UI.WebControls.Label lblSupplierFromContactEmail;
        protected global::System.Web.UI.WebControls.TextBox txtSupplierFromContactEmail;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divToSupplierInfo;
        protected global::System.Web.UI.WebControls.TextBox txtProductDetailMessageBody;
        protected global::System.Web.UI.WebControls.Button btnProductDetailSend;
        protected global::System.Web.UI.WebControls.Repeater rptUserContacts;
    }
}
