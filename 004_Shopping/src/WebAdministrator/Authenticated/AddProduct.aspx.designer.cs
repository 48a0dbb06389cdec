namespace WebAdministrator.Authenticated
{
    public partial class AddProduct
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl LabelMessage;
        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected global::System.Web.UI.UpdatePanel upPartialPost;
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory1;
        protected global::System.Web.UI.WebControls.CompareValidator compvalCategory1;
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory2;
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory3;
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory4;
        protected global::System.Web.UI.WebControls.TextBox txtProductName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox txtProductCode;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox txtProductMRPAmount;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.TextBox txtProductDiscountAmount;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected global::System.Web.UI.WebControls.TextBox txtProductDiscountPercentage;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected global::System.Web.UI.WebControls.TextBox txtShortDescription;
        protected global::CKEditor.NET.CKEditorControl txtLongDescription;
        protected global::System.Web.UI.WebControls.TextBox txtKeyword;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divImageUpload;
        protected global::System.Web.UI.WebControls.FileUpload FUPhoto;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divImagePreview;
        protected global::System.Web.UI.WebControls.Image imgLogo;
        protected global::System.Web.UI.WebControls.LinkButton lnkbtnRemovePhoto;
        protected global::System.Web.UI.WebControls.TextBox txtSEOTitle;
        protected global::System.Web.UI.WebControls.TextBox txtSEOMetaKeyword;
        protected global::System.Web.UI.WebControls.TextBox txtSEOMetaDescription;
        protected global::System.Web.UI.WebControls.TextBox txtSEOMarqueeText;
        protected global::System.Web.UI.WebControls.DropDownList ddlPosition;
        protected global::System.Web.UI.WebControls.CheckBox chkbxActive;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
