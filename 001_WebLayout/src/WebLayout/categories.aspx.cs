/*
 * Page code whose first-request hook calls an empty PageLoad, leaving the output to its markup and
 * the ProductCategories1 control.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebLayout
{
    public partial class categories : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                PageLoad();

            }
        }

        private void PageLoad()
        {
        }
    }
}
