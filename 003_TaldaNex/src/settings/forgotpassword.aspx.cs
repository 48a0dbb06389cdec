/*
 * Handles a forgotten-password request. The e-mail entered is looked up, and for a registered
 * address a random reset token is stored with a one-day expiry and mailed as a link. Every outcome
 * is reported through lbl_forgotmessage.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLWelbefen.classes;
using ZennoRio.classes;

namespace TaldaNex.settings
{
    public class forgotpassword : System.Web.UI.Page
    {
        /// <summary>
        /// Declared by hand because the class is not partial; the names have to match the control
        /// ids in the markup for the page to bind them.
        /// </summary>
        protected TextBox txt_forgotemail;
        protected Label lbl_forgotmessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "Olvidé mi contraseña - Welbefen";
        }

        /// <summary>
        /// Checks the e-mail with ForgotPassEmailAvalCheck, stores a token valid for one day and
        /// mails the link to settings/ResetPassword with it.
        /// </summary>
        protected void btnForgot_Click(object sender, EventArgs e)
        {
            string email = txt_forgotemail.Text.Trim();
            BLUsers usersBLObj = new BLUsers();
            // The lookup runs before the empty-address check, and an empty address gets the same
            // not-registered message as an unknown one.
            System.Data.DataSet ds = usersBLObj.GetForgotPassEmailAvailbCheck(email);
            if (email == string.Empty || ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                lbl_forgotmessage.Text = "Este correo electrónico no está registrado.";
                return;
            }
            PLUsers usersPLObj = new PLUsers();
            usersPLObj.UserId = Convert.ToInt32(ds.Tables[0].Rows[0]["User_Id"]);
            // Format N yields 32 hex digits without hyphens, so the token can go into the query
            // string without escaping.
            usersPLObj.TokenData = Guid.NewGuid().ToString("N");
            // The expiry uses server local time.
            usersPLObj.ExpirtyDate = DateTime.Now.AddDays(1);
            // A result of zero or less is treated as a failed insert, and no mail is sent.
            if (usersBLObj.InsertPasswordTokenData(usersPLObj) <= 0)
            {
                lbl_forgotmessage.Text = "No se pudo enviar el correo. Inténtalo de nuevo.";
                return;
            }
            flikndataservices dataservicesObj = new flikndataservices();
            string link = dataservicesObj.urlpath() + "/settings/ResetPassword?token=" + usersPLObj.TokenData;
            string body = dataservicesObj.MailHtmlConent();
            // The three placeholders are filled in the base template, and the link appears both as
            // the href and as the visible text.
            body = body.Replace("@templateheader", dataservicesObj.mailtemplateheader());
            body = body.Replace("@templatebody", dataservicesObj.mailtemplatebody("Para restablecer tu contraseña abre este enlace: <a href=\"" + link + "\">" + link + "</a>"));
            body = body.Replace("@templatefooter", dataservicesObj.mailtemplatefooter());
            dataservicesObj.SendMail("Welbefen<" + System.Configuration.ConfigurationManager.AppSettings["mail_from"] + ">", email, "Restablecer contraseña - Welbefen", body, true);
            lbl_forgotmessage.Text = "Te hemos enviado un correo con el enlace para restablecer tu contraseña.";
        }
    }
}
