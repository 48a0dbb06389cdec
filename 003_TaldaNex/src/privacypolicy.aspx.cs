/*
 * Serves the privacy policy page with an empty Page_Load, so everything shown comes from markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace TaldaNex
{
    public partial class privacypolicy : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }
    }
}
