/*
 * Admin dashboard page whose code-behind does nothing on load, so its content comes from markup
 * alone.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Shopping.admin.authorized
{
    public class dashboard : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
        }
    }
}
