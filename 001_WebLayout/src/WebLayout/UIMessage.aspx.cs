/*
 * Shows a registration confirmation when the query string carries both reg and emailId; reg is
 * only checked for presence.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace WebLayout
{
    public partial class UIMessage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ValidatePageMessage();
            }
        }

        private void ValidatePageMessage()
        {
            if (Request.QueryString["reg"] != null && Request.QueryString["emailId"] != null)
            {
                // The email is HTML-encoded because it is written into InnerHtml.
                div_pageMessage.InnerHtml = "Congratulations! " + HttpUtility.HtmlEncode(Request.QueryString["emailId"].ToString()) +
                    " successfully registered. Please check your email inbox to verify your account.";
            }
        }
    }
}
