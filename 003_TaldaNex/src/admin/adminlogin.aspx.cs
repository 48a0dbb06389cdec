/*
 * Signs an administrator in. The posted email and a hash of the password are looked up through
 * BLAdmin, then the email is looked up again. Only when both lookups return a row does the page
 * store a LoggedAdminUserAccount in the session, set usertype to "admin" and redirect. Every page
 * load first clears the session, so a postback drops any earlier login before the click handler
 * runs.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using BLWelbefen.classes;
using ZennoRio.classes;

namespace TaldaNex.admin
{
    public partial class adminlogin : System.Web.UI.Page
    {
        protected HtmlLink lnkfavicon;
        protected HtmlLink lnkficon;
        protected HtmlForm form1;
        protected HtmlAnchor imgLogo_Clck;
        protected HtmlInputText txt_adminemail;
        protected TextBox txt_adminpwd;
        protected Label lbl_adminerror;

        #region Form Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "Administrator login - Welbefen";
            // This runs on postbacks too, and before btnAdminLogin_Click, so the handler always
            // writes its keys into an emptied session.
            Session.Clear();
        }

        /// <summary>
        /// Signs the administrator in with AdminLogin (the password hashed as the users' are) and
        /// keeps the account GetAdminInfo gives in the session, then opens the new courses.
        /// </summary>
        protected void btnAdminLogin_Click(object sender, EventArgs e)
        {
            string email = txt_adminemail.Value.Trim();
            PLAdmin AdminPLObj = new PLAdmin();
            AdminPLObj.Admin_Email = email;
            // The password is compared in hashed form, so stored admin passwords must have been
            // hashed with the same GetMD5HashData call.
            AdminPLObj.Admin_Password = new StringCryptography().GetMD5HashData(txt_adminpwd.Text);
            BLAdmin AdminBLObj = new BLAdmin();
            System.Data.DataSet ds = AdminBLObj.GetAdminDetails(AdminPLObj);
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                // Both failed lookups show the same message, so the page never says whether the
                // email or the password was wrong.
                lbl_adminerror.Text = "El correo electrónico o la contraseña no son correctos.";
                return;
            }
            System.Data.DataSet info = AdminBLObj.GetAdminEmailInfo(email);
            if (info.Tables.Count == 0 || info.Tables[0].Rows.Count == 0)
            {
                lbl_adminerror.Text = "El correo electrónico o la contraseña no son correctos.";
                return;
            }
            LoggedAdminUserAccount account = new LoggedAdminUserAccount();
            account.AdminUser_Id = Convert.ToInt32(info.Tables[0].Rows[0]["AdminUser_Id"]);
            account.AdminEmail = info.Tables[0].Rows[0]["Email"].ToString();
            // The admin course view reads this key to decide whether an admin is signed in, and
            // the password-changed page reads usertype to pick its master page.
            Session["LoggedAdminUserAccount"] = account;
            Session["usertype"] = "admin";
            Response.Redirect("/newcourses");
        }
        #endregion
    }
}
