namespace WebAdministrator.Anonymous
{
    public partial class Login
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblMessage;
        protected global::System.Web.UI.WebControls.TextBox txtAccountName;
        protected global::System.Web.UI.WebControls.TextBox txtAccountPwd;
        protected global::System.Web.UI.WebControls.Button btnLogin;
    }
}
