/*
 * Handles the registration form. On first load it prefills the e-mail from the default query value
 * and copies any redirect value into the sign-in link. On submit it requires all four fields,
 * hashes the password with StringCryptography.GetMD5HashData and inserts the user. The new account
 * is then put in session under the LoggedUserAccount key that the user pages read, and the user is
 * redirected.
 */
#region References...
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing.Imaging;
using System.Net.Mail;
using BLWelbefen;
using ZennoRio;

using System.Web.Configuration;
using ZennoRio.classes;
using BLWelbefen.classes;
#endregion
namespace TaldaNex
{
    /// <summary>
    /// This class  contains methods for user registration.
    /// </summary>
    public partial class signup : System.Web.UI.Page
    {
        #region Global Declarations
        /// <summary>
        /// Starts empty on every request and only passes values within one handler.
        /// </summary>
        string email = string.Empty;
        #endregion
        /// <summary>
        /// Page_Load event  calls when page loads first time.
        /// here we set page title
        /// and we check values from query string.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.Page.Title = "Regístrese - Welbefen";
                

                // if Default email is given from Landing Page, then use that text to prefill the email field.
                if (!string.IsNullOrEmpty(Request.QueryString["default"]))
                {
                    email = Request.QueryString["default"];
                    txt_chldSingupEmail.Text = email;
                }
                // The redirect value is copied unchanged onto the login link.
                if (Request.QueryString["redirect"] != null)
                    aSignInLink.HRef = "/login?redirect=" + Request.QueryString["redirect"].ToString();  
            
            }
        }

        /// <summary>
        /// Registers the user with UserRegistration (the password hashed as sign-in checks it)
        /// and signs the new account in under the id it returns; an e-mail already registered
        /// gets no id.
        /// </summary>
        protected void btnSignup_Click(object sender, EventArgs e)
        {
            email = txt_chldSingupEmail.Text.Trim();
            string firstName = txt_chldSingupFirstName.Text.Trim();
            string lastName = txt_chldSingupLastName.Text.Trim();
            // Unlike the other fields, the password is not trimmed, so leading or trailing spaces
            // are part of it.
            string password = txt_chldSingupPwd.Text;
            if (email == string.Empty || firstName == string.Empty || lastName == string.Empty || password == string.Empty)
            {
                lbl_signuperror.Text = "Todos los campos son obligatorios.";
                return;
            }
            PLUsers usersPLObj = new PLUsers();
            usersPLObj.Email = email;
            usersPLObj.FirstName = firstName;
            usersPLObj.LastName = lastName;
            usersPLObj.Password = new StringCryptography().GetMD5HashData(password);
            usersPLObj.Createddate = DateTime.Now;
            int userId = new BLUsers().InsertNewUser(usersPLObj);
            // Zero or a negative id is reported as an e-mail that is already registered.
            if (userId <= 0)
            {
                lbl_signuperror.Text = "Este correo electrónico ya está registrado.";
                return;
            }
            LoggedUserAccount account = new LoggedUserAccount();
            account.User_Id = userId;
            account.Email = email;
            account.FirstName = firstName;
            account.LastName = lastName;
            account.ProfileImage = string.Empty;
            // The account is stored under the key that the LoggedAccount property of the user
            // pages reads, so those pages accept the new user straight away.
            Session["LoggedUserAccount"] = account;
            Session["usertype"] = "user";
            string redirect = Request.QueryString["redirect"];
            // Only redirect values beginning with "/" are followed; any other value, or none, goes
            // to /panel/aprendo. Response.Redirect ends the response.
            Response.Redirect(redirect != null && redirect.StartsWith("/") ? redirect : "/panel/aprendo");
        }
    }
}
