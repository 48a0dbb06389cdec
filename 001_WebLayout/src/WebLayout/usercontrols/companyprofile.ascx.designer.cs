namespace WebLayout.usercontrols
{
    public partial class companyprofile
    {
        protected global::System.Web.UI.WebControls.ValidationSummary Registration_Summary;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl companyprofile_divMessage;
        protected global::System.Web.UI.WebControls.TextBox txtCompanyName;
        protected global::System.Web.UI.WebControls.TextBox txtIntroduction;
        protected global::System.Web.UI.WebControls.DropDownList ddlBusinessType;
        protected global::System.Web.UI.WebControls.FileUpload fuCompanyLogo;
        protected global::System.Web.UI.WebControls.DropDownList ddlContactType;
        protected global::System.Web.UI.WebControls.TextBox txtAddress1;
        protected global::System.Web.UI.WebControls.TextBox txtAddress2;
        protected global::System.Web.UI.WebControls.TextBox txtTelephone;
        protected global::System.Web.UI.WebControls.TextBox txtMobile;
        protected global::System.Web.UI.WebControls.TextBox txtFax;
        protected global::System.Web.UI.WebControls.TextBox txtWebsite;
        protected global::System.Web.UI.WebControls.TextBox txtZipcode;
        protected global::System.Web.UI.WebControls.DropDownList ddlCity;
        protected global::System.Web.UI.WebControls.DropDownList ddlState;
        protected global::System.Web.UI.WebControls.DropDownList ddlCountry;
        protected global::System.Web.UI.WebControls.Button btnBack;
        protected global::System.Web.UI.WebControls.Button btnNext;
    }
}
