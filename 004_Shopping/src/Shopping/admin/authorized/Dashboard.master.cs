/*
 * Master page for the authorized admin area that admits a request only when the session holds the
 * user name written at login. Page_Load greets a signed-in user and redirects everyone else to the
 * login page. Sign-out clears the whole session and redirects the same way.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Shopping.admin.authorized
{
    public class DashboardMaster : System.Web.UI.MasterPage
    {
        protected HtmlHead Head1;
        protected Literal HeaderFiles;
        protected HtmlForm Form1;
        protected Button btnSignOut;
        protected Label Welcome;
        protected ContentPlaceHolder Content_Authenticated;
        protected WebAdministrator.Authenticated.UserControls.MainRightMenu MenuRight1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (this.Session["UserName"] != null)
                Welcome.Text = "Hello, " + this.Session["UserName"].ToString();
            else
            {
                this.Response.Redirect("/admin/account/Login.aspx");
            }
        }

        protected void btnSignOut_Click(object sender, System.EventArgs e)
        {
            // The session is cleared before the redirect, so the next load of any page using this
            // master finds no user name and goes back to login.
            this.Session.Clear();
            this.Response.Redirect("/admin/account/Login.aspx");

        }
    }
}
