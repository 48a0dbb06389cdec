/*
 * Master page for the admin area: on first load it points the form at the requested URL, shows or
 * hides the admin top bar, and marks the left-menu entry for the current content page. The
 * signed-in admin is kept in session under LoggedAdminUserAccount, which the sign-out and
 * password-change handlers also read. Menu highlighting combines the content page's path with
 * one-shot session flags (Highlight, Highlightpage) that other pages set before redirecting. Each
 * flag is cleared once it has been used.
 */
using System;
using System.Configuration;
using ZennoRio.classes;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace TaldaNex.masterpages
{
    public partial class adminmaster : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //Setting page action
                form1.Action = Request.RawUrl;
                //Show hide Preview bar

                if (LoggedAdminAccount.AdminUser_Id > 0)
                {
                    // A signed-in admin gets the top bar, a logo link to /newcourses and their
                    // email in a hidden field; otherwise the logo leads to /adminlogin.
                    topadminbox.Style.Add("display", "block");
                    imgLogo_Clck.Attributes["href"] = "/newcourses";
                    hdnadminemail.Value = LoggedAdminAccount.AdminEmail;
                }
                else
                {
                    topadminbox.Style.Add("display", "none");
                    imgLogo_Clck.Attributes["href"] = "/adminlogin";
                }
                //Highlight Active Menu
                AddActivePageCss();

            }
        }
        /// <summary>
        /// Returns a new LoggedAdminUserAccount when the session holds none, so callers check
        /// AdminUser_Id &gt; 0 instead of null.
        /// </summary>
        private LoggedAdminUserAccount LoggedAdminAccount
        {

            get
            {
                if (this.Session["LoggedAdminUserAccount"] != null)
                {
                    return (LoggedAdminUserAccount)this.Session["LoggedAdminUserAccount"];
                }
                return new LoggedAdminUserAccount();
            }
            set
            {
                this.Session["LoggedAdminUserAccount"] = value;
            }
        }
        #region logout Event

        protected void lnkbtnSignOut_Click(object sender, EventArgs e)
        {
            if (LoggedAdminAccount.AdminUser_Id > 0)
            {
                // Sign-out replaces the session account with a new empty object rather than
                // removing the key; the redirect to /adminlogin then ends the response.
                this.Session["LoggedAdminUserAccount"] = new LoggedAdminUserAccount();
                this.Response.Redirect("/adminlogin", true);
            }
        }

        #endregion

        /// <summary>
        /// Changes the signed-in administrator's password (UpdateAdminUserPwd) once the current
        /// one matches (AdminLogin); passwords are hashed as at sign-in.
        /// </summary>
        protected void btnAdminchangepassword_Click(object sender, EventArgs e)
        {
            // All three message labels are cleared first so only this attempt's message shows;
            // without a signed-in admin the click does nothing.
            lbloldpassword.Text = lblpassword.Text = lblcnfmpassword.Text = "";
            if (LoggedAdminAccount.AdminUser_Id == 0)
                return;
            if (txtpassword.Text.Length == 0)
            {
                lblpassword.Text = "Escribe la nueva contraseña.";
                return;
            }
            // Validation stops at the first failure: an empty new password first, then a mismatch
            // with the confirmation.
            if (txtpassword.Text != txtcnfmpassword.Text)
            {
                lblcnfmpassword.Text = "Las contraseñas no coinciden.";
                return;
            }
            BLWelbefen.classes.StringCryptography crypto = new BLWelbefen.classes.StringCryptography();
            BLWelbefen.classes.BLAdmin AdminBLObj = new BLWelbefen.classes.BLAdmin();
            PLAdmin AdminPLObj = new PLAdmin();
            AdminPLObj.Admin_Email = LoggedAdminAccount.AdminEmail;
            // The old password is verified by looking up the admin by email and hashed password;
            // no row back means it didn't match.
            AdminPLObj.Admin_Password = crypto.GetMD5HashData(txtoldpassword.Text);
            System.Data.DataSet ds = AdminBLObj.GetAdminDetails(AdminPLObj);
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                lbloldpassword.Text = "La contraseña actual no es correcta.";
                return;
            }
            // The update receives the hashed new password and the admin id. Only a positive result
            // shows the success text, otherwise no message appears.
            if (AdminBLObj.Adminchangepassword(crypto.GetMD5HashData(txtpassword.Text), LoggedAdminAccount.AdminUser_Id) > 0)
                lblpassword.Text = "Contraseña cambiada.";
        }


        /// <summary>
        /// Marks left-menu entries from the content page's app-relative path, e.g.
        /// ~/admin/newcourses.aspx selects aCoursesLink. Adding the class attribute again replaces
        /// the earlier value, so for any one control the last matching check wins.
        /// </summary>
        private void AddActivePageCss()
        {
            string currentpagepath = this.Page.AppRelativeVirtualPath;

            //Add ActiveCss to Active Page
            if (currentpagepath == "~/admin/newcourses.aspx" || currentpagepath == "~/admin/coursecontent.aspx")
            {
                aCoursesLink.Attributes.Add("class", "admin-left-menu-link-selected");
            }
            //Lessons
            if (currentpagepath == "~/admin/videoapprovallist.aspx" || currentpagepath == "~/admin/videoapprovallessons.aspx")
            {
                aLessonLink.Attributes.Add("class", "admin-left-menu-link-selected");
            }
            //Coursesdetails
            if (currentpagepath == "~/admin/courseslist.aspx" || currentpagepath == "~/admin/coursedetails.aspx" || currentpagepath == "~/admin/lessons.aspx" || currentpagepath == "~/admin/courselistdetails.aspx")
            {
                aCourseListLink.Attributes.Add("class", "admin-left-menu-link-selected");
            }
            //Paymentdetails
            if (currentpagepath == "~/admin/paymentdetails.aspx")
            {
                aPaymentDetailLink.Attributes.Add("class", "admin-left-menu-link-selected");
            }
            //Paymentsettings
            if (currentpagepath == "~/admin/paymentsettings.aspx")
            {
                aPaymentSettingsLink.Attributes.Add("class", "admin-left-menu-link-selected");
            }
            //Course Review Approval First Sub Menu Selected
            if (currentpagepath == "~/admin/coursereviewapprove.aspx")
            {
                Li1.Attributes.Add("class", "admin-left-menu-link-selected");
            }

            //From Course Review Page to Course Approval Reject Page
            if (this.Session["Highlight"] != null)
            {
                string session = this.Session["Highlight"].ToString();

                // A matched Highlight flag is reset to an empty string, so the highlight appears
                // on one request only.
                if (session == "coursereviewpage")
                {
                    Li1.Attributes.Add("class", "admin-left-menu-link-selected");
                    this.Session["Highlight"] = "";
                }
                if (session == "courseapproverejectedpage")
                {
                    Li5.Attributes.Add("class", "admin-left-menu-link-selected");
                    this.Session["Highlight"] = "";
                }
            }
            //From feedback approval page to approved rejected page
            if (this.Session["Highlightpage"] != null)
            {
                // The Highlightpage flag chooses between the feedback entries and is cleared once
                // matched. approvedrejectedfeedbacks sets listofuserfeedbackpage before opening a
                // feedback's details, which selects aFeedbackLink here.
                string session = this.Session["Highlightpage"].ToString();
                //For Course Feedback
                if (session == "userfeedbackpage")
                {
                    Li2.Attributes.Add("class", "admin-left-menu-link-selected");
                    aFeedbackLink.Attributes.Add("class", "admin-left-menu-link");
                    this.Session["Highlightpage"] = "";
                }
                if (session == "listofuserfeedbackpage")
                {
                    aFeedbackLink.Attributes.Add("class", "admin-left-menu-link-selected");
                    Li2.Attributes.Add("class", "admin-left-menu-link");
                    this.Session["Highlightpage"] = "";
                }
                //For Teacher Feedback
                if (session == "teacherfeedbackpage")
                {
                    Li3.Attributes.Add("class", "admin-left-menu-link-selected");
                    aFeedbackLink.Attributes.Add("class", "admin-left-menu-link");
                    this.Session["Highlightpage"] = "";
                }
                if (session == "listofteacherfeedbackpage")
                {
                    Li4.Attributes.Add("class", "admin-left-menu-link-selected");
                    aFeedbackLink.Attributes.Add("class", "admin-left-menu-link");
                    this.Session["Highlightpage"] = "";
                }
            }

            //User feedback Approval Second Sub Menu Selected
            if (currentpagepath == "~/admin/userfeedbackapproval.aspx")
            {
                Li2.Attributes.Add("class", "admin-left-menu-link-selected");
            }
            //User feedback  Approval Rejected Third Sub Menu Selected
            if (currentpagepath == "~/admin/approvedrejectedfeedbacks.aspx")
            {
                // This check runs after the flag block, so on this page aFeedbackLink ends
                // selected even if a flag reset it to the plain class.
                aFeedbackLink.Attributes.Add("class", "admin-left-menu-link-selected");
            }
            //teacher feedback Approval 4th Sub Menu Selected
            if (currentpagepath == "~/admin/teacherfeedbackapproval.aspx")
            {

                Li3.Attributes.Add("class", "admin-left-menu-link-selected");
            }
            //teacher feedback Approval Reject 5th Sub Menu Selected
            if (currentpagepath == "~/admin/teacherapprovedrejectedfeedbacks.aspx")
            {

                Li4.Attributes.Add("class", "admin-left-menu-link-selected");
            }
            //Reviews  6th Sub Menu Selected
            if (currentpagepath == "~/admin/reviewsapprovedrejected.aspx")
            {

                Li5.Attributes.Add("class", "admin-left-menu-link-selected");
            }
            //UserDetails
            if (currentpagepath == "~/admin/allusers.aspx" || currentpagepath == "~/admin/userdetails.aspx")
            {
                // The user list and the user details page both select the same entry.
                Li6.Attributes.Add("class", "admin-left-menu-link-selected");
            }
        }

    }


  
}
