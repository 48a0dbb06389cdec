/*
 * Gives the right-hand menu a relative link prefix, "../" when the lower-cased URL path contains
 * "accounts", otherwise empty.
 */
using System;

namespace WebAdministrator.Authenticated.UserControls
{
    public partial class MainRightMenu : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public string GetCurrentPath()
        {
            string path = Request.Url.AbsolutePath.ToLower().Contains("accounts") ? "../" : "";
            return path;
        }


    }
}
