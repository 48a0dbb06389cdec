namespace WebLayout
{
    public partial class productdetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divZoomBox;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divProductTitle;
        protected global::System.Web.UI.WebControls.Button btnContactSupplier;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divCompanyName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divCountry;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divBusinessType;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMainProducts;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divOnlineShowroom;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divProductDetailDescription;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divCompanyIntroduction;
        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMailSuccess;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divEmailID;
        protected global::System.Web.UI.WebControls.Label lblSupplierFromContactEmail;
        protected global::System.Web.UI.WebControls.TextBox txtSupplierFromContactEmail;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divToSupplierInfo;
        protected global::System.Web.UI.WebControls.TextBox txtProductDetailMessageBody;
        protected global::System.Web.UI.WebControls.Button btnProductDetailSend;
    }
}
