/*
 * Product detail page code-behind that only declares its ProductDetail1 user control field; its
 * Page_Load runs nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebLayout.MiniWebSites
{
    public class productdetail : System.Web.UI.Page
    {
        protected WebLayout.MiniWebSites.UserControls.MiniWebWUCProductDetail ProductDetail1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
            }
        }
    }
}
