/*
 * Backs the sign-in page: on first load it prefills the email from the Login cookie and carries a
 * redirect parameter over to the signup link. On button click it passes the form values to SignIn
 * and shows whatever message comes back. SignIn checks the credentials through BLUsers, stores the
 * account in session, and sets or expires the Login cookie before redirecting.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZennoRio.classes;
using BLWelbefen.classes;
using System.Web.Security;

namespace TaldaNex
{
    public partial class login : System.Web.UI.Page
    {
        int intresult = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
           

            if (!IsPostBack)
            {
                this.Page.Title = "Ingresar - Welbefen";
                if (Request.Cookies["Login"] != null)
                {
                    // Values[0] is the first key of the cookie, the email that SignIn stores; the
                    // box is ticked to match.
                    txt_chldsinginemail.Value = Request.Cookies["Login"].Values[0];
                    txt_chldsiginCheckbox.Checked = true;
                }
                 if (Request.QueryString["redirect"] != null)
                     aRegisterLink.HRef = "/signup?redirect=" + Request.QueryString["redirect"].ToString();
            }
            
        }

        protected void btn_Click(object sender, EventArgs e)
        {
            lbl_loginerror.Text = SignIn(txt_chldsinginemail.Value.Trim(), txt_chldsiginpwd.Text, txt_chldsiginCheckbox.Checked);
        }

        /// <summary>
        /// Signs the user in with UserLogin (the password goes hashed, as ResetPassword stores it),
        /// keeps the account in the session and, with "remember me" ticked, the Login cookie;
        /// then opens the page named by redirect. Answers the message to show when it cannot; the
        /// masters' sign-in box calls it too.
        /// </summary>
        public static string SignIn(string email, string password, bool remember)
        {
            HttpContext context = HttpContext.Current;
            // The caller trims the email but not the password, so a password made of spaces is not
            // treated as empty.
            if (email == string.Empty || password == string.Empty)
                return "Introduce tu correo electrónico y tu contraseña.";
            PLUsers usersPLObj = new PLUsers();
            usersPLObj.Email = email;
            usersPLObj.Password = new StringCryptography().GetMD5HashData(password);
            System.Data.DataSet ds = new BLUsers().GetSignInDetails(usersPLObj);
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return "El correo electrónico o la contraseña no son correctos.";
            System.Data.DataRow row = ds.Tables[0].Rows[0];
            LoggedUserAccount account = new LoggedUserAccount();
            account.User_Id = Convert.ToInt32(row["User_Id"]);
            account.Email = row["Email"].ToString();
            account.FirstName = row["FirstName"].ToString();
            account.LastName = row["LastName"].ToString();
            account.ProfileImage = row["ProfilePhoto"].ToString();
            context.Session["LoggedUserAccount"] = account;
            context.Session["usertype"] = "user";

            // When remember is off, the cookie goes out with a past expiry so the browser deletes
            // any earlier Login cookie.
            HttpCookie loginCookie = new HttpCookie("Login");
            if (remember)
            {
                loginCookie.Values["email"] = email;
                loginCookie.Expires = DateTime.Now.AddDays(30);
            }
            else
                loginCookie.Expires = DateTime.Now.AddDays(-1);
            context.Response.Cookies.Add(loginCookie);

            string redirect = context.Request.QueryString["redirect"];
            // Only values starting with / are followed; otherwise the user lands on
            // /panel/aprendo. The one-argument Redirect ends the response, so return null is
            // normally not reached.
            context.Response.Redirect(redirect != null && redirect.StartsWith("/") ? redirect : "/panel/aprendo");
            return null;
        }


    }
}
