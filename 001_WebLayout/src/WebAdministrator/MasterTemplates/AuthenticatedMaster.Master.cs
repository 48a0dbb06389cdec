/*
 * Master page for signed-in admin pages. Every load checks the Session login object and either
 * shows the user's full name or redirects to the login page. Sign-out clears that Session entry
 * and redirects. The two path helpers return a relative link prefix based on the current URL.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using B2BPropLayer.Classes;

namespace WebAdministrator.MasterTemplates
{
    public partial class AuthenticatedMaster : System.Web.UI.MasterPage
    {

        private PLAdminUser pladminUser = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (CheckSession())
            {
                if (!IsPostBack)
                {
                    lblLoggedName.InnerText = pladminUser.First_Name + " " + pladminUser.Last_Name;
                }
            }
            else
            {
                lblLoggedName.InnerText = string.Empty;
                this.Response.Redirect("/WebAdministrator/Anonymous/Login.aspx");
            }
        }
        /// <summary>
        /// Returns true only when a login object exists and its User_Id is above 0. The object is
        /// left in pladminUser for Page_Load to read.
        /// </summary>
        private bool CheckSession()
        {
            if (Session["AdminLoginDetails"] != null)
            {
                pladminUser = new PLAdminUser();
                pladminUser = (PLAdminUser)this.Session["AdminLoginDetails"];
                if (pladminUser.User_Id > 0) { return true; } else { return false; }
            }
            return false;
        }

        protected void btnSignOut_Click(object sender, EventArgs e)
        {
            this.Session["AdminLoginDetails"] = null;
            this.Response.Redirect("/WebAdministrator/Anonymous/Login.aspx");
        }
        public string GetDashboardPath()
        {
            // The lower-cased path is searched anywhere for "accounts". For example,
            // /WebAdministrator/Accounts/Users.aspx gives "../" and
            // /WebAdministrator/Dashboard.aspx gives "".
            string backPath = (this.Request.Url.AbsolutePath.ToLower().Contains("accounts")) ? "../" : "";
            return backPath;
        }
        public string GetUsersPath()
        {
            String backPath = (this.Request.Url.AbsolutePath.ToLower().Contains("accounts")) ? "../" : "";
            return backPath;
        }
    }
}
