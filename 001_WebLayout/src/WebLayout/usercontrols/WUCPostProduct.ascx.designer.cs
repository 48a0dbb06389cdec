namespace WebLayout.usercontrols
{
    public partial class WUCPostProduct
    {
        protected global::System.Web.UI.WebControls.HiddenField hfProductId;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divAllCategories;
        protected global::System.Web.UI.WebControls.ListBox lbCategoryLevel1;
        protected global::System.Web.UI.WebControls.ListBox lbCategoryLevel2;
        protected global::System.Web.UI.WebControls.ListBox lbCategoryLevel3;
        protected global::System.Web.UI.WebControls.ListBox lbCategoryLevel4;
        protected global::System.Web.UI.WebControls.Button btnCategoryNext;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divProduct;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divProductDetail;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCategoryLevel1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCategoryLevel2;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCategoryLevel3;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCategoryLevel4;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divError;
        protected global::System.Web.UI.WebControls.TextBox txtProductName;
        protected global::System.Web.UI.WebControls.TextBox txtProductKeyword;
        protected global::System.Web.UI.WebControls.TextBox txtListingDesc;
        protected global::System.Web.UI.WebControls.FileUpload FUProductPhoto;
        protected global::System.Web.UI.WebControls.DropDownList ddlMaterial;
        protected global::System.Web.UI.WebControls.DropDownList ddlIndustrialUse;
        protected global::System.Web.UI.WebControls.DropDownList ddlSealingType;
        protected global::System.Web.UI.WebControls.DropDownList ddlSurfaceHandling;
        protected global::System.Web.UI.WebControls.DropDownList ddlPlaceofOrigin;
        protected global::System.Web.UI.WebControls.TextBox txtBrandName;
        protected global::System.Web.UI.WebControls.TextBox txtModelNumber;
        protected global::System.Web.UI.WebControls.TextBox txtAttributeName;
        protected global::System.Web.UI.WebControls.TextBox txtAttributeValue;
        protected global::System.Web.UI.WebControls.TextBox txtProductDetailDesc;
        protected global::System.Web.UI.WebControls.TextBox txtMinOrderQuantity;
        protected global::System.Web.UI.WebControls.DropDownList ddlMinOrderUnitType;
        protected global::System.Web.UI.WebControls.DropDownList ddlFOBPriceCurrency;
        protected global::System.Web.UI.WebControls.TextBox txtFOBPriceStarts;
        protected global::System.Web.UI.WebControls.TextBox txtFOBPriceEnds;
        protected global::System.Web.UI.WebControls.DropDownList ddlFOBPriceUnitType;
        protected global::System.Web.UI.WebControls.TextBox txtPort;
        protected global::System.Web.UI.WebControls.CheckBoxList chkboxlstPaymentTerms;
        protected global::System.Web.UI.WebControls.TextBox txtProductionCapacity;
        protected global::System.Web.UI.WebControls.DropDownList ddlProductionCapacityUnitType;
        protected global::System.Web.UI.WebControls.DropDownList ddlProductionCapicityTime;
        protected global::System.Web.UI.WebControls.TextBox txtDeliveryTime;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator reqDeliveryTime;
        protected global::System.Web.UI.WebControls.TextBox txtPackagingDetails;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnPreview;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
    }
}
