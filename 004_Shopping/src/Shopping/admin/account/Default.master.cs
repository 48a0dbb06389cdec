/*
 * Master page for the account pages, holding the form and one content placeholder. Its Page_Load
 * is empty, so it does no session or login checks itself.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Shopping.admin.account
{
    public class AccountMaster : System.Web.UI.MasterPage
    {
        protected HtmlForm form1;
        protected ContentPlaceHolder ContentPlaceHolder1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
        }
    }
}
