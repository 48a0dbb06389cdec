/*
 * Sets the master page's current-page marker to "infrastructure", but only on the first request,
 * so postbacks skip the write.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace DotNetVersion
{
    public partial class Infrastructure : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                HtmlGenericControl divPageRefer = (HtmlGenericControl)Master.FindControl("divCurrentPage");
                divPageRefer.InnerText = "infrastructure";
            }
        }
    }
}
