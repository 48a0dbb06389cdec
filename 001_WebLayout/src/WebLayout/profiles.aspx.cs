/*
 * On the first request, shows the personal profile control and hides the company profile control;
 * this code doesn't touch either on postbacks.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebLayout
{
    public partial class profiles : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                PersonalProfile1.Visible = true;
                CompanyProfile1.Visible = false;
            }
        }
    }
}
