/*
 * Shows the signed-in user's profile summary and handles the password change form. On the first
 * load it puts the session email in hdnemail and fills names, photo, headline, description and
 * social links from BLUsers.viewprofile. The change-password button checks the current password by
 * hashing it and looking up sign-in details, validates the new and confirmation boxes, saves the
 * new hash through changepassword, and redirects on success. Requests without a positive User_Id
 * in the session are sent to /login first.
 */
using ZennoRio.classes;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLWelbefen.classes;

namespace TaldaNex.settings
{
    public partial class configuration : System.Web.UI.Page
    {
        userprofile objuserprofile = new userprofile();
        BLUsers objblusers = new BLUsers();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPageValidRequest())
            {
                if (!IsPostBack)
                {

                    // The profile is bound only when the session account has an email, because
                    // both the hidden field and the photo path are built from it.
                    if (LoggedAccount.Email != null)
                    {
                        hdnemail.Value = LoggedAccount.Email;
                        BindProfileInfo();
                    }
                }
            }
        }
        //Bind profile information
        public void BindProfileInfo()
        {
            DataSet ds = objblusers.viewprofile(LoggedAccount.User_Id);
            // Names and the text fields below are HTML-encoded, so their markup shows as plain
            // text in the labels.
            lbluser.Text = HttpUtility.HtmlEncode(LoggedAccount.FirstName + " " + LoggedAccount.LastName);
            lblprofileusername.Text = HttpUtility.HtmlEncode(LoggedAccount.FirstName + " " + LoggedAccount.LastName);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The photo path is built from the email folder and the stored file name even when
                // ProfilePhoto is empty; the default image is used only when no profile row comes
                // back.
                imguser.ImageUrl = "~/Upload/" + LoggedAccount.Email + "/profileimages/" + ds.Tables[0].Rows[0]["ProfilePhoto"].ToString() + "";
                lbltitle.Text = HttpUtility.HtmlEncode(ds.Tables[0].Rows[0]["Headline"].ToString());
                lbldesc.Text = HttpUtility.HtmlEncode(ds.Tables[0].Rows[0]["Description"].ToString());
                if (ds.Tables[0].Rows[0]["FaceBookAccount"].ToString() != "")
                {
                    facebookdiv.Visible = true;
                    facebook.HRef = "http://" + ds.Tables[0].Rows[0]["FaceBookAccount"].ToString();
                }
                if (ds.Tables[0].Rows[0]["TwitterAccount"].ToString() != "")
                {
                    twitterdiv.Visible = true;
                    Twitter.HRef = "http://" + ds.Tables[0].Rows[0]["TwitterAccount"].ToString();
                }
                if (ds.Tables[0].Rows[0]["LinkedInAccount"].ToString() != "")
                {
                    linkedindiv.Visible = true;
                    linkedin.HRef = "http://" + ds.Tables[0].Rows[0]["LinkedInAccount"].ToString();
                }
            }
            else
            {
                imguser.ImageUrl = "../img/profileimage.jpg";
            }
        }
        /// <summary>
        /// Changes the password (UpdateUserPwd through changepassword) when the current one is
        /// right and the new one is confirmed, then shows the password-changed page.
        /// </summary>
        protected void btnchangepassword_Click(object sender, EventArgs e)
        {
            // All three error labels are cleared first, so only the message from the current
            // attempt is shown.
            lbloldpassword.Text = lblpassword.Text = lblcnfmpassword.Text = string.Empty;
            StringCryptography cryptography = new StringCryptography();
            PLUsers usersPLObj = new PLUsers();
            usersPLObj.Email = LoggedAccount.Email;
            // The typed current password is hashed with GetMD5HashData before lookup; the new
            // password is hashed with the same call below, so a password set here is checked the
            // same way on the next change.
            usersPLObj.Password = cryptography.GetMD5HashData(txtoldpassword.Text);
            DataSet ds = objblusers.GetSignInDetails(usersPLObj);
            // The checks run in order and stop at the first failure: wrong current password, then
            // empty new password, then a confirmation that does not match.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                lbloldpassword.Text = "La contraseña actual no es correcta.";
            else if (txtpassword.Text == string.Empty)
                lblpassword.Text = "Escribe la contraseña nueva.";
            else if (txtpassword.Text != txtcnfmpassword.Text)
                lblcnfmpassword.Text = "Las contraseñas no coinciden.";
            else if (objblusers.changepassword(cryptography.GetMD5HashData(txtpassword.Text), LoggedAccount.User_Id, DateTime.Now) > 0)
                Response.Redirect("/profile/passwordchangedsucessfully", true);
        }

        #region Private Business Objects
        /// <summary>
        /// Returns a fresh account when the session is empty; IsPageValidRequest relies on its
        /// User_Id not being positive in that case.
        /// </summary>
        private ZennoRio.classes.LoggedUserAccount LoggedAccount
        {
            get
            {
                if (Session["LoggedUserAccount"] != null)
                {
                    return (LoggedUserAccount)Session["LoggedUserAccount"];
                }
                else
                    return new LoggedUserAccount();
            }
            set
            {
                Session["LoggedUserAccount"] = value;
            }
        }
        #endregion
        //validate page request
        private bool IsPageValidRequest()
        {
            if (LoggedAccount.User_Id > 0)
            {
                return true;
            }
            else
            {
                Response.Redirect("/login", true);
                return false;
            }
        }
       
    }
}
