namespace WebAdministrator.MasterTemplates
{
    public partial class AuthenticatedMaster
    {
        protected global::System.Web.UI.WebControls.Literal HeaderFiles;
        protected global::System.Web.UI.WebControls.Button btnSignOut;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblLoggedName;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Content_Authenticated;
        protected global::WebAdministrator.Authenticated.UserControls.MainRightMenu MenuRight1;
    }
}
