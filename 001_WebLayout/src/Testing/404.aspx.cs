/*
 * Writes the plain text Nothing Passed. to the response on every load, ahead of the page's
 * rendered markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Testing
{
    public partial class _404 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Write("Nothing Passed.");
        }
    }
}
