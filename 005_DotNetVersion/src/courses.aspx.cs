/*
 * Writes "courses" into the master's divCurrentPage element on every load, so the shared layout
 * can tell which page is current.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace DotNetVersion
{
    public partial class Courses : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            HtmlGenericControl divPageRefer = (HtmlGenericControl)Master.FindControl("divCurrentPage");
            divPageRefer.InnerText = "courses";
        }
    }
}
