/*
 * On the first request with no query string, points the form's action at the raw requested URL so
 * postbacks return to that same address.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebLayout.MasterPages
{
    public partial class Detailed : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (!Request.RawUrl.Contains("?"))
                {
                    form1.Action = Request.RawUrl;
                }
            }
        }
    }
}
