namespace WebLayout.usercontrols
{
    public partial class WUCMasterHeader
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor top_link_myprofile;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl top_link_register;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl top_link_signin;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl loggedUserDisplay;
        protected global::System.Web.UI.WebControls.Button btnLogout;
        protected global::System.Web.UI.WebControls.TextBox txtSearch;
        protected global::System.Web.UI.WebControls.Button btnSearch;
    }
}
