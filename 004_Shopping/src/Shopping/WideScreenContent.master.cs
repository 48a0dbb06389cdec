/*
 * Master page with a head and a single main content placeholder. Its Page_Load is empty, so it
 * adds no behavior beyond its markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Shopping
{
    public class WideScreenContent : System.Web.UI.MasterPage
    {
        protected HtmlHead Head1;
        protected ContentPlaceHolder MainContent;

        protected void Page_Load(object sender, System.EventArgs e)
        {
        }
    }
}
