namespace WebAdministrator.MasterTemplates
{
    public partial class AdminLogin
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm formLogin;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Content_Login;
    }
}
