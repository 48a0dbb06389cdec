namespace WebAdministrator.Authenticated
{
    public partial class AddCategory
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl LabelMessage;
        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Panel_Category;
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory1;
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory2;
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory3;
        protected global::System.Web.UI.WebControls.TextBox txtCategoryName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator reqCategoryName;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divBannerImageUpload;
        protected global::System.Web.UI.WebControls.FileUpload FUBanner;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divBannerImagePreview;
        protected global::System.Web.UI.WebControls.Image imgBannerLogo;
        protected global::System.Web.UI.WebControls.LinkButton lnkbtnRemoveBannerPhoto;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divIconImageUpload;
        protected global::System.Web.UI.WebControls.FileUpload FUIcon;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divIconImagePreview;
        protected global::System.Web.UI.WebControls.Image imgIconLogo;
        protected global::System.Web.UI.WebControls.LinkButton lnkbtnRemoveIconPhoto;
        protected global::System.Web.UI.WebControls.TextBox txtSEOTitle;
        protected global::System.Web.UI.WebControls.TextBox txtSEOMetaKeyword;
        protected global::System.Web.UI.WebControls.TextBox txtSEOMetaDescription;
        protected global::System.Web.UI.WebControls.TextBox txtSEOMarqueeText;
        protected global::System.Web.UI.WebControls.DropDownList ddlPosition;
        protected global::System.Web.UI.WebControls.CheckBox chkbxActive;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
