namespace WebAdministrator.Authenticated
{
    public partial class ProductItems
    {
        protected global::System.Web.UI.WebControls.HiddenField hfProductItem_Id;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl LabelMessage;
        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory1;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory2;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator3;
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory3;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator2;
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory4;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator4;
        protected global::System.Web.UI.WebControls.TextBox txtProductItemName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator reqCategoryName;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
