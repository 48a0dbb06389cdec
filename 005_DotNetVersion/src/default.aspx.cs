/*
 * On the first request, clears the popup if the STP cookie set after registration is present, then
 * writes "default" into the master's current-page marker.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace DotNetVersion
{
    public partial class Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GetCookies();
                HtmlGenericControl divPageRefer = (HtmlGenericControl)Master.FindControl("divCurrentPage");
                divPageRefer.InnerText = "default";
            }
        }
        private void GetCookies()
        {
            // Only the cookie's presence is checked, not its value; an empty InnerHtml leaves
            // divPopup rendered with no content.
            if (Request.Cookies["STP"] != null)
            {
                divPopup.InnerHtml = "";
            }
        }
    }
}
