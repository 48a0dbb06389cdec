/*
 * Its Page_Load does no work and checks no login, so every request just renders the page's markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLWelbefen.classes;
using ZennoRio.classes;
using System.Web.UI.HtmlControls;

namespace TaldaNex.courses
{
    public partial class coursesubmitted : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
