/*
 * Shows either an account-verified notice or a panel for resending the email verification link,
 * chosen by the request path. The resend button makes a fresh random code and stores it through
 * BLFEUser.UpdateResendMailVerification for the signed-in email. It then mails a link carrying
 * that code and redirects to a message page. The signed-in account is the DataTable kept in
 * session under LoggedAccount; without it the user is sent to the sign-in page.
 */
using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using Utilities.String;
using System.Net.Mail;
using System.Security.Cryptography;

namespace WebLayout
{
    public partial class AccountNotifications : System.Web.UI.Page
    {
        /// <summary>
        /// Created on each resend click.
        /// </summary>
        B2BBLFE.Classes.BLFEUser _userBLObj = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Any path containing "account-verified", in any letter case, shows the verified
                // panel.
                if (Request.Url.AbsolutePath.ToLower().Contains("account-verified"))
                {
                    //div to display once account is verified !
                    div_Account_Resend_EmailVerification.Style.Add("display", "none");
                    div_Account_Verified.Style.Add("display", "block");

                    // Redirects to sign-in when no account is stored in session.
                    label_UserName.InnerHtml = GetLoggedEmailId();
                }
                else
                {
                    div_Account_Resend_EmailVerification.Style.Add("display", "block");
                    div_Account_Verified.Style.Add("display", "none");
                }
            }
        }

        protected void btnResendVerifyLink_Click(object sender, EventArgs e)
        {
            _userBLObj = new B2BBLFE.Classes.BLFEUser();
            string loggedUserEmailId = GetLoggedEmailId();
            // 32 bytes from the cryptographic generator are Base64-encoded and then hashed with
            // GetMD5HashData. The result is the code stored for the account and placed in the
            // link.
            byte[] tokenBytes = new byte[32];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(tokenBytes);
            }
            string MD5String = StringManipulation.GetMD5HashData(Convert.ToBase64String(tokenBytes));
            // Mail is sent only when the update reports at least one changed row; otherwise
            // nothing visible happens.
            if (_userBLObj.UpdateResendMailVerification(loggedUserEmailId, MD5String) > 0)
            {
                string fromMailAdmin = "info@portal.example";
                string toUserEmailAddress = loggedUserEmailId;
                string memberVerificationCode = MD5String;
                // Row 0 of the session table supplies the first and last name; GetLoggedEmailId
                // above has already redirected when the table is missing.
                string strMailSubject = "Dear " + LoggedAccount.Rows[0]["First_Name"] + " " + LoggedAccount.Rows[0]["Last_Name"] + ", Please verify your account";
                string strMailBody = "welcome mail body text";
                try
                {
                    _sendVerificationLinkInMail(fromMailAdmin, toUserEmailAddress, memberVerificationCode, strMailSubject, strMailBody, true);
                }
                catch (Exception)
                {
                    // On a send failure an alert is shown, and the code already stored for the
                    // account stays in place.
                    ClientScript.RegisterStartupScript(GetType(), "sendError", "alert('The verification mail could not be sent. Please try again later.');", true);
                    return;
                }
                // Passing true ends the response right after the redirect.
                Response.Redirect("UIMessage.aspx?reg=1&emailId=" + loggedUserEmailId, true);
            }
        }

        private void _sendVerificationLinkInMail(string fromAddress, string toAddress, string MemberVerificationCode, string strMailSubject, string strMailBody, bool isHtml)
        {
            string linkParam = "http://" + this.Context.Request.Url.Authority + "/?processId=" + MemberVerificationCode + "&type=email";
            string readContents;
            string filePath;
            string mailTitle;
            MailMessage mail;
            SmtpClient supplierSMTPmailobj = null;

            // The template path is resolved from the site root; a missing file throws before any
            // mail is built.
            filePath = Server.MapPath("/MailTemplates") + "/account-verify-send-message.htm";
            readContents = File.ReadAllText(filePath);
            mailTitle = "Enquiry from TALVIVIA Website.";
            strMailBody = "<p>Welcome to TalviVia Accounts. <br/><br/>To activate your account and verify your email address, please click the following link: <br/><br/>\r\n\r\n                                " + linkParam + " <br/><br/>\r\n\r\n                                <p style='font-size:9px;color:gray;'>***NOTE*** Please print this page for your records. You'll need your verification link if you lose access to your account (for example, if you forget your username or password).\r\n\r\n                                If you've received this mail in error, it's likely that another user entered your email address while trying to create an account for a different email address. If you don't click the verification link, the account won't be activated.</p></p>";
            readContents = readContents.Replace("@MAIL_TITLE", mailTitle);
            readContents = readContents.Replace("@ACCOUNT_NAME", toAddress);
            readContents = readContents.Replace("@BOX_MESSAGE", strMailBody);
            readContents = readContents.Replace("@WEB_URL", "http://" + Request.Url.Authority + "/");
            try
            {
                supplierSMTPmailobj = new SmtpClient();
                supplierSMTPmailobj.Credentials = new System.Net.NetworkCredential("info@portal.example", "<smtp-password>");
                supplierSMTPmailobj.Port = 25;
                supplierSMTPmailobj.Host = "mail.portal.example";
                supplierSMTPmailobj.EnableSsl = false;


                mail = new MailMessage(fromAddress, toAddress, strMailSubject, readContents);
                mail.IsBodyHtml = isHtml;
                // Apply runs after the inline host, port and credentials are set, so any value it
                // sets takes effect.
                MailSettings.Apply(supplierSMTPmailobj);
                supplierSMTPmailobj.Send(mail);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Account table kept in session; null when nothing is stored.
        /// </summary>
        public DataTable LoggedAccount
        {
            get { if (Session["LoggedAccount"] != null)return (DataTable)Session["LoggedAccount"]; else return null; }
            set { Session["LoggedAccount"] = value; }

        }

        /// <summary>
        /// Returns Email_Id from row 0 of the session table. Without a table it redirects to
        /// /SignIn.html; Response.Redirect with one argument ends the response, so the empty return
        /// is not normally reached.
        /// </summary>
        private string GetLoggedEmailId()
        {
            if(LoggedAccount != null)
                return LoggedAccount.Rows[0]["Email_Id"].ToString();
            else
            {
                Response.Redirect("/SignIn.html");
                return string.Empty;
            }
        }
    }
}
