/*
 * Code-behind for a page derived from BasePage whose own load handler is empty, leaving content to
 * markup and its controls.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace WebLayout
{
    public partial class products : BasePage 
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
