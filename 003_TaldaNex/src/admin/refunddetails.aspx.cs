/*
 * Admin refund page code-behind whose load handler is empty; the embedded add and view refund
 * controls do all the work.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZennoRio.classes;
using BLWelbefen.classes;

namespace TaldaNex.admin
{
    public partial class refunddetails : System.Web.UI.Page
    {
        #region Protected Methods

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        #endregion Protected Methods
    }
}
