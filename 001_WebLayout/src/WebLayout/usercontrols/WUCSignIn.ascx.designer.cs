namespace WebLayout.usercontrols
{
    public partial class WUCSignIn
    {
        protected global::System.Web.UI.WebControls.ValidationSummary VS_login;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl OutputMessage;
        protected global::System.Web.UI.WebControls.TextBox txtEmailId;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected global::System.Web.UI.WebControls.TextBox txtPassword;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.CheckBox chkRememberMe;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
