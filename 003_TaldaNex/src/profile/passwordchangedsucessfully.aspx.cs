/*
 * Confirms a password change and links back to the right login page. Page_PreInit picks the master
 * page from Session["usertype"], and Page_Load labels the link and points it at /login for "user"
 * or /adminlogin for "admin". Both send the visitor to /login when the session has no usertype;
 * the admin login page sets that value to "admin".
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace TaldaNex.profile
{
    public partial class passwordchangedsucessfully : System.Web.UI.Page
    {
        protected HtmlGenericControl passwordchange;
        protected HtmlAnchor login;
        protected void Page_PreInit(object sender, EventArgs e)
        {
            // The master page can only be changed this early in the page life cycle, which is why
            // the choice is made in PreInit and not in Page_Load.
            if (Session["usertype"] != null)
            {
                string usertype = Session["usertype"].ToString();
                if (usertype == "user")
                {
                    this.Page.MasterPageFile = "~/masterpages/homemaster.master";
                }
                else if (usertype == "admin")
                {
                    this.Page.MasterPageFile = "~/masterpages/adminmaster.master";
                    // Master here is the admin master just assigned, so both controls must exist
                    // in it; hiding them leaves those two parts out of this page.
                    HtmlGenericControl divmenu = (HtmlGenericControl)Master.FindControl("tabl_leftdiv");
                    HtmlGenericControl linediv = (HtmlGenericControl)Master.FindControl("lne_div");
                    divmenu.Visible = false;
                    linediv.Visible = false;
                }
            }
            else {
                // Redirect ends the response, so Page_Load does not run for a visitor without a
                // usertype.
                Response.Redirect("/login");
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "Password Changed Successfully.";
            if (Session["usertype"] != null)
            {
                string usertype = Session["usertype"].ToString();
                login.InnerText = "inicia sesión";
                // Any other usertype value keeps the link text but leaves the href as the markup
                // sets it.
                if (usertype == "user")
                {
                    login.HRef = "/login";
                }
                else if (usertype == "admin")
                {
                    login.HRef = "/adminlogin";
                }
            }
            else {
                Response.Redirect("/login");
            }

        }
        #region FormProperties
        /// <summary>
        /// LoggedAccount - Gets or sets current logged in user account details
        /// </summary>
        private ZennoRio.classes.LoggedUserAccount LoggedAccount
        {
            get
            {
                if (Session["LoggedUserAccount"] != null)
                {
                    return (ZennoRio.classes.LoggedUserAccount)Session["LoggedUserAccount"];
                }
                else
                    return new ZennoRio.classes.LoggedUserAccount();
            }
            set
            {
                Session["LoggedUserAccount"] = value;
            }
        }
        private ZennoRio.classes.LoggedAdminUserAccount LoggedAdminAccount
        {
            get
            {
                if (Session["LoggedAdminUserAccount"] != null)
                {
                    return (ZennoRio.classes.LoggedAdminUserAccount)Session["LoggedAdminUserAccount"];
                }
                else
                    return new ZennoRio.classes.LoggedAdminUserAccount();
            }
            set
            {
                Session["LoggedAdminUserAccount"] = value;
            }
        }
        #endregion

    }
}
