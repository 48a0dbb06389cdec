/*
 * Site header control that greets the signed-in user and toggles the account links. Sign-in state
 * is the DataTable stored in Session["LoggedAccount"], exposed through the LoggedAccount property.
 * When it is present, the first row's First_Name and Last_Name are shown along with the logout and
 * profile links; otherwise the register and sign-in links show. Logout abandons the session, signs
 * out of forms authentication and redirects to the site root.
 */
namespace WebLayout.usercontrols
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public partial class WUCMasterHeader : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoggedUserDisplay();
            }
        }

        private void LoggedUserDisplay()
        {
            if (LoggedAccount != null)
            {
                // The names are HTML-encoded; when the table is present it must have at least one
                // row.
                loggedUserDisplay.InnerHtml = "Welcome " + HttpUtility.HtmlEncode(LoggedAccount.Rows[0]["First_Name"].ToString()) + " " + HttpUtility.HtmlEncode(LoggedAccount.Rows[0]["Last_Name"].ToString());
                btnLogout.Visible = true;
                top_link_myprofile.Visible = true;
                top_link_register.Visible = false;
                top_link_signin.Visible = false;
            }
            else
            {
                loggedUserDisplay.InnerHtml = "Welcome Guest";
                btnLogout.Visible = false;
                top_link_myprofile.Visible = false;
                top_link_register.Visible = true;
                top_link_signin.Visible = true;
            }
        }

        protected void btnLogout_Click(object sender, EventArgs e)
        {
            if (LoggedAccount != null)
            {
                Session.Abandon();
                FormsAuthentication.SignOut();
                LoggedUserDisplay();
                // The redirect makes the browser request the root again, and the abandoned session
                // no longer supplies LoggedAccount there.
                Response.Redirect("/");
            }
        }

        /// <summary>
        /// Returns null when the session has no entry; the setter stores the table as given.
        /// </summary>
        public DataTable LoggedAccount
        {
            get
            {
                if (Session["LoggedAccount"] != null)
                {
                    return (DataTable)Session["LoggedAccount"];
                }
                else
                    return null;
            }
            set
            {
                Session["LoggedAccount"] = value;
            }
        }
    }
}
