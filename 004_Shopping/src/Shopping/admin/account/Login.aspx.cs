/*
 * Checks the typed user name and password against the AdminUserName and AdminPassword application
 * settings. A match stores the name in session state and redirects to the admin dashboard; a
 * mismatch leaves the user on this page with an error message.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;

namespace Shopping.admin.account
{
    public class login : System.Web.UI.Page
    {
        protected TextBox txtUserName;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtPassword;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected CheckBox Persist;
        protected Label Msg;
        protected Button btnLogin;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
            }
        }

        protected void btnLogin_Click(object sender, System.EventArgs e)
        {
            // Both values must match exactly, including case. A missing setting reads as null,
            // which the submitted text never equals.
            if (txtUserName.Text == ConfigurationManager.AppSettings["AdminUserName"] && txtPassword.Text == ConfigurationManager.AppSettings["AdminPassword"])
            {
                // This must come before the redirect, because Response.Redirect(url) ends the
                // current response and no later code runs.
                Session["Username"] = txtUserName.Text;
                // Redirect after successful login.
                Response.Redirect("/admin/authorized/dashboard.aspx");
            }
            else
                Msg.Text = "Invalid credentials. Please try again.";
        }

    }
}
