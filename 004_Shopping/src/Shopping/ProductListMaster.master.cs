/*
 * Master page for product listing pages that declares the head, a CategoryMenu control and the
 * main content placeholder. Its Page_Load does nothing, so the menu has to fill itself on its own
 * load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using B2BBizLayer.Classes;
using B2BPropLayer.Classes;

namespace Shopping
{
    public class ProductListMaster : System.Web.UI.MasterPage
    {
        protected HtmlHead Head1;
        protected Shopping.usercontrols.CategoryMenu STPCategory1;
        protected ContentPlaceHolder MainContent;

        protected void Page_Load(object sender, System.EventArgs e)
        {
        }
    }
}
