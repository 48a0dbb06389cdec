/*
 * Registers a new member. The first request binds the role choices and hides the message box. On
 * submit, btnSubmit_Click builds a PLFEUser with a hashed password, a random verification code and
 * a RandomId, and passes it to RegisterAccount. A positive row count means the account was stored:
 * a verification link is mailed and the visitor goes to UIMessage.aspx. Zero is shown as an email
 * already in use, and a failed mail send shows a message and keeps the visitor on the form.
 */
using B2BBLFE.Classes;
using B2BPLFE.Classes;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebLayout.usercontrols
{
    public class WUCNewUserRegister : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.ValidationSummary Registration_Summary;
        protected System.Web.UI.HtmlControls.HtmlGenericControl registration_divMessage;
        protected System.Web.UI.WebControls.TextBox txtFirstName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RFVFirstName;
        protected System.Web.UI.WebControls.TextBox txtLastName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RFVLastName;
        protected System.Web.UI.WebControls.TextBox txtEmailId;
        protected System.Web.UI.WebControls.RequiredFieldValidator RFVEmail;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.TextBox txtPassword;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.TextBox txtConfirmPassword;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.RadioButtonList rdbtnMemberRole;
        protected System.Web.UI.WebControls.CheckBox chkAgree;
        protected System.Web.UI.WebControls.Button btnSubmit;

        /// <summary>
        /// Business object created fresh in LoadRoles and btnSubmit_Click; it is not kept between
        /// requests.
        /// </summary>
        BLFEUser _userBLObj = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadRoles();

                registration_divMessage.Style.Add("display", "none");
            }
        }

        private void LoadRoles()
        {
            _userBLObj = new BLFEUser();
            rdbtnMemberRole.DataSource = _userBLObj.UserRoles();
            rdbtnMemberRole.DataTextField = "RoleName";
            rdbtnMemberRole.DataValueField = "RoleId";
            // Set before DataBind; the list control applies it once items are bound, so the first
            // role starts selected.
            rdbtnMemberRole.SelectedIndex = 0;
            rdbtnMemberRole.DataBind();
        }

        /// <summary>
        /// Fills 16 bytes from the cryptographic random generator and writes each as two lowercase
        /// hex digits. This gives a 32-character code that ends up as processId in the mailed link.
        /// </summary>
        private static string GenerateVerificationCode()
        {
            byte[] bytes = new byte[16];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        private void _sendVerificationLinkInMail(string fromAddress, string toAddress, string MemberVerificationCode,
            string strMailSubject, string strMailBody, bool isHtml)
        {
            // The link uses plain http and the current request's host and port, with the code as
            // processId and type=email.
            string url = "http://" + this.Context.Request.Url.Authority + "/?processId=" + MemberVerificationCode + "&type=email";
            // The template is read from account-verify-send-message.htm under /MailTemplates on
            // every call. A missing file throws here, before any mail is built.
            string strHtmlTemplate = System.IO.File.ReadAllText(Server.MapPath("/MailTemplates") + "/account-verify-send-message.htm");

            string strMailSbuject = "Enquiry from TALVIVIA Website.";
            string strAccountName = toAddress;
            string strMessage = @"<p>Welcome to TalviVia Accounts. <br/><br/>To activate your account and verify your email address, please click the following link: <br/><br/>

                                " + url + @" <br/><br/>

                                <p style='font-size:9px;color:gray;'>***NOTE*** Please print this page for your records. You'll need your verification link if you lose access to your account (for example, if you forget your username or password).

                                If you've received this mail in error, it's likely that another user entered your email address while trying to create an account for a different email address. If you don't click the verification link, the account won't be activated.</p></p>";

            // Each @ placeholder in the template is replaced in turn. The message subject comes
            // from the strMailSubject argument, while @MAIL_TITLE gets the local title.
            strHtmlTemplate = strHtmlTemplate.Replace("@MAIL_TITLE", strMailSbuject);
            strHtmlTemplate = strHtmlTemplate.Replace("@ACCOUNT_NAME", strAccountName);
            strHtmlTemplate = strHtmlTemplate.Replace("@BOX_MESSAGE", strMessage);
            strHtmlTemplate = strHtmlTemplate.Replace("@WEB_URL", "http://" + Request.Url.Authority + "/");
            try
            {
                System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient();
                smtpClient.Credentials = new System.Net.NetworkCredential("info@elteza.example", "SMTP_PASSWORD");
                smtpClient.Port = 25;
                smtpClient.Host = "mail.elteza.example";
                smtpClient.EnableSsl = false;

                System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage(fromAddress, toAddress, strMailSubject, strHtmlTemplate);
                message.IsBodyHtml = isHtml;
                // Called after the settings above, so anything it sets replaces them.
                MailSettings.Apply(smtpClient);
                smtpClient.Send(message);
            }
            catch (Exception)
            {
                // Rethrows so btnSubmit_Click can show its mail failure message.
                throw;
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            Utilities.String.StringManipulation str = new Utilities.String.StringManipulation();

            _userBLObj = new BLFEUser();

            PLFEUser pl_BLFEUser = new PLFEUser();
            pl_BLFEUser.Email = txtEmailId.Text;
            pl_BLFEUser.hashedPassword = Utilities.String.StringManipulation.GetMD5HashData(txtPassword.Text);
            pl_BLFEUser.Email_VerificationCode = GenerateVerificationCode();
            // RoleId is parsed from the selected radio value, which LoadRoles binds to the RoleId
            // column.
            pl_BLFEUser.RoleId = int.Parse(rdbtnMemberRole.SelectedItem.Value);
            pl_BLFEUser.FirstName = txtFirstName.Text;
            pl_BLFEUser.LastName = txtLastName.Text;
            pl_BLFEUser.RandomId = str.GeneratePassword(9);

            // A result of 0 is taken to mean the email is already registered.
            int intRowCount = _userBLObj.RegisterAccount(pl_BLFEUser);
            if (intRowCount > 0)
            {
                // The account is already stored when this runs. A failed send leaves it in place,
                // and the message asks the user to sign in to get the mail again.
                try
                {
                    _sendVerificationLinkInMail("info@elteza.example", pl_BLFEUser.Email, pl_BLFEUser.Email_VerificationCode, "Dear Customer, Please verify your mail account.", "welcome mail body text", true);
                }
                catch (Exception)
                {
                    registration_divMessage.Style.Add("display", "block");
                    registration_divMessage.InnerHtml = "The verification mail could not be sent. Sign in to have it sent again.";
                    return;
                }
                // The true argument ends the response after the redirect.
                Response.Redirect("UIMessage.aspx?reg=1&emailId=" + txtEmailId.Text, true);
            }
            else
            {
                registration_divMessage.Style.Add("display", "block");
                // The entered email is HTML-encoded before it goes into the message.
                registration_divMessage.InnerHtml = HttpUtility.HtmlEncode(txtEmailId.Text) + " already exists. Try another one.";
            }
        }
    }
}
