/*
 * Master page for admin pages that work on one selected user account. On every load it checks that
 * Session["AdminLoginDetails"] holds a PLAdminUser with a positive Selected_UserId. If so, it
 * shows that user's name on the first request; otherwise it redirects to the user list. Signing
 * out clears only the selection on the session object, then returns to the user list.
 */
namespace WebAdministrator.MasterTemplates
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using B2BPropLayer.Classes;

    public partial class SelectedAccount : System.Web.UI.MasterPage
    {
        PLAdminUser pladminUser = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            // CheckSession also assigns pladminUser, which the name display below depends on.
            if (CheckSession())
            {
                if (!IsPostBack)
                {
                    lblLoggedName.InnerText = pladminUser.Selected_First_Name + " " + pladminUser.Selected_Last_Name;
                }
            }
            else
            {
                lblLoggedName.InnerText = string.Empty;
                // Response.Redirect without a second argument ends the request here.
                this.Response.Redirect(@"/WebAdministrator/Authenticated/Accounts/ManageUsers.aspx");
            }
        }

        private bool CheckSession()
        {
            if (this.Session["AdminLoginDetails"] != null)
            {
                // The new instance is immediately replaced by the object stored in the session.
                pladminUser = new PLAdminUser();
                pladminUser = (PLAdminUser)this.Session["AdminLoginDetails"];
                if (pladminUser.Selected_UserId > 0)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        protected void btnSignOut_Click(object sender, EventArgs e)
        {
            if (this.Session["AdminLoginDetails"] != null)
            {
                pladminUser = (PLAdminUser)this.Session["AdminLoginDetails"];
                pladminUser.Selected_First_Name = string.Empty;
                pladminUser.Selected_Last_Name = string.Empty;
                // Resetting Selected_UserId to 0 makes CheckSession fail on later requests, while
                // the admin login held in the same session object stays in place.
                pladminUser.Selected_UserId = 0;
            }

            this.Response.Redirect(@"/WebAdministrator/Authenticated/Accounts/ManageUsers.aspx");
           
        }

        /// <summary>
        /// Both path helpers return "../" when the lowercased request path contains "accounts", and
        /// "" otherwise.
        /// </summary>
        public string GetDashboardPath()
        {
            string currentPath = Request.Url.AbsolutePath.ToLower().Contains("accounts") ? "../" : "";
            return currentPath;
        }

        public string GetUsersPath()
        {
            string currentPath = Request.Url.AbsolutePath.ToLower().Contains("accounts") ? "../" : "";
            return currentPath;
        }
    }
}
