/*
 * Master page code-behind whose Page_Load handler is empty and does no work.
 */
using System;
using System.Web;
using System.Web.UI;

namespace Shopping
{
    public partial class SiteMaster : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

    }
}
