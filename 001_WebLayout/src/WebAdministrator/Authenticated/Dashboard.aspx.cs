/*
 * Sets the meta keywords and description properties inherited from BaseAdminPage, and only on the
 * first load; postbacks leave them as they are.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using B2BPropLayer.Classes;
using B2BBizLayer.Classes;


namespace WebAdministrator.Authenticated
{
    public partial class Dashboard : BaseAdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BaseMetaKeywords = "WEST";
                BaseMetaDescription = "HELLO TEST";
            }
        }
    }
}
