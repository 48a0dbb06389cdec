/*
 * Shows the admin role list. On the first request it sets the base page's meta keywords and
 * description, then binds table 0 of SelectRole to rptRoles.
 */
using B2BBizLayer.Classes;
using B2BPropLayer.Classes;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebAdministrator.Authenticated.Accounts
{
    public class Roles : BaseAdminPage
    {
        protected System.Web.UI.WebControls.Repeater rptRoles;

        BLAdminRole bladminRole = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BaseMetaKeywords = "WEST";
                BaseMetaDescription = "HELLO TEST";

                BindRoles();
            }
        }

        private void BindRoles()
        {
            bladminRole = new BLAdminRole();
            PLAdminRole pladminRole = new PLAdminRole();
            DataSet ds = bladminRole.SelectRole();
            // When no tables come back, the repeater is left unbound.
            if (ds.Tables.Count > 0)
            {
                rptRoles.DataSource = ds.Tables[0].DefaultView;
                rptRoles.DataBind();
            }
        }
    }
}
