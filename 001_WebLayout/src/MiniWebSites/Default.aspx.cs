/*
 * Code-behind for a page whose markup holds the Home1 user control; Page_Load is empty, so the
 * page adds no behaviour of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MiniWebSites.UserControls;

namespace MiniWebSites
{
    public partial class Default : System.Web.UI.Page
    {
        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
