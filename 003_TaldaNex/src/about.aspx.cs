/*
 * Sets the about page's browser title on every load, postbacks included; the page has no other
 * server-side logic.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLWelbefen;
using BLWelbefen.classes;
using ZennoRio.classes;
using System.Data.SqlClient;

namespace TaldaNex
{
    public partial class about : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "acerca de - Welbefen";
        }
    }
}
