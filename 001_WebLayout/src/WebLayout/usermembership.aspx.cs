/*
 * Sets the master page's breadcrumb to Home, My Account, Upgrade Membership on the first request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WebLayout
{
    public partial class usermembership : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                PageLoadData();
            }
        }

        private void PageLoadData()
        {
            // Found on the master by ID; if the master has no span_navigation, the breadcrumb is
            // left as it is. The text is raw HTML, so edits must keep it valid markup.
            HtmlGenericControl span_navigation = (HtmlGenericControl)this.Page.Master.FindControl("span_navigation");

            if (span_navigation != null)
            {
                span_navigation.InnerHtml = "You're here : <a href='/'>Home</a> <span class='page_nav_seperator'>&nbsp;</span> My Account <span class='page_nav_seperator'>&nbsp;</span>  Upgrade Membership";
            }
        }
    }
}
