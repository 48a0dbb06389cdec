/*
 * Admin right-hand menu control. GetCurrentPath returns "../" when the lowercased request path
 * contains "accounts", such as pages under an Accounts folder, and "" otherwise, for prefixing
 * relative links.
 */
namespace WebAdministrator.Authenticated.UserControls
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class MainRightMenu : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

            }
        }

        public string GetCurrentPath()
        {
            string currentPath = Request.Url.AbsolutePath.ToLower().Contains("accounts") ? "../" : "";
            return currentPath;
        }
    }
}
