/*
 * Right-hand menu control for the user section. Its GetCurrentPath returns an empty string on
 * every path, because both branches of the "accounts" check yield "".
 */
namespace WebAdministrator.Authenticated.UserControls
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class UserRightMenu : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        public string GetCurrentPath()
        {
            string currentPath = Request.Url.AbsolutePath.ToLower().Contains("accounts") ? "" : "";
            return currentPath;
        }
    }
}
