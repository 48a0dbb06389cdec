namespace WebLayout
{
    public partial class usercompanydetail
    {
        protected global::WebLayout.usercontrols.FEMyProfileMenu Menu1;
        protected global::System.Web.UI.WebControls.TextBox txtCompanyName;
        protected global::System.Web.UI.WebControls.TextBox txtCompanyIntroduction;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPhoto;
        protected global::System.Web.UI.WebControls.DropDownList ddlBusinessType;
        protected global::System.Web.UI.WebControls.TextBox txtMiniWebName;
        protected global::System.Web.UI.WebControls.Button btnSavePersonalInfo;
    }
}
