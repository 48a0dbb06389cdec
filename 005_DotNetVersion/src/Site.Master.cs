/*
 * Without a query string, the form posts back to the exact raw URL requested, e.g. /about posts to
 * /about.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DotNetVersion
{
    public partial class SiteMaster : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Request.RawUrl.Contains("?"))
            {
                form1.Action = Request.RawUrl;
            }
        }

    }
}
