/*
 * Contact form page. The first load shows the form, hides the thank-you panel, sets the page title
 * and appends keyword and description meta tags to the master page's literal. Submit needs five
 * fields filled, then builds an HTML mail from the HTML-encoded entries with the visitor's address
 * as sender and sends it over SMTP. Only a successful send swaps the form for the thank-you panel.
 */
using System;
using System.Web.UI.WebControls;

namespace WebLayout
{
    public partial class contactus : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                divContactForm.Visible = true;
                divContactFormThankyou.Visible = false;
                DefaultData();
            }
        }

        private void DefaultData()
        {
            // If the master page has no control with this id, neither the title nor the meta tags
            // are set.
            Literal ltMetaKeywords = (Literal)this.Page.Master.FindControl("ltctrlMetaTags");
            if (ltMetaKeywords != null)
            {
                this.Page.Master.Page.Title = "www.directory-portal.example - contact us";

                // Uses += so the tags are added after anything the literal already holds.
                ltMetaKeywords.Text += "<meta name ='keywords' content='www.directory-portal.example, directory, portal, contact, directory portal, pondicherry, online directory, supplier directory, suppliers, advertise, marketing, consultancy' />";
                ltMetaKeywords.Text += "<meta name ='description' content='We do marketing in all aspects, professional training by real time experienced professionals, provide valuable market strategy by experienced consultant, and encourage finance on innovative ideas.' />";
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Email, first name, subject, requirement and phone must not be empty; the other
            // fields are optional. If any of the five is empty, the click does nothing.
            if (txtEmailAddress.Text != string.Empty && txtFirstName.Text != string.Empty && txtSubject.Text != string.Empty && txtRequirement.Text != string.Empty && txtPhoneNo.Text != string.Empty)
            {
                sendUsername();
            }
        }

        private void sendUsername()
        {
            string UserName = "info@directory-portal.example";
            string recipientEmailId = "consultant@directory-portal.example";
            System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage();
            // To, Bcc and CC are fixed addresses; the visitor is only the sender.
            message.To.Add(recipientEmailId);
            message.Bcc.Add("admin@directory-portal.example");
            message.CC.Add("info@directory-portal.example");
            try
            {
                // The MailAddress constructor throws FormatException for a malformed address; the
                // page then shows a browser alert and returns before anything is sent, leaving the
                // form visible.
                message.From = new System.Net.Mail.MailAddress(txtEmailAddress.Text, txtFirstName.Text + " " + txtLastName.Text, System.Text.Encoding.UTF8);
            }
            catch (FormatException)
            {
                ClientScript.RegisterStartupScript(GetType(), "invalidEmail", "alert('Please enter a valid email address.');", true);
                return;
            }
            message.Subject = "DirectoryPortal - " + txtSubject.Text;
            message.SubjectEncoding = System.Text.Encoding.UTF8;
            // Each entered value goes through Server.HtmlEncode, so typed markup appears in the
            // mail as text; "<b>" arrives as "&lt;b&gt;".
            string body = @"<html><body><form><table cellspacing=""0"" cellpadding=""0"" style=""background-color:#fcfcfc;" +
                        @"color:black;font-size:10pt;font-family:Arial, Helvetica, sans-serif;border:1px solid #CAC19A;" +
                        @"padding:15px;""><tr><td colspan=""2""><pre>Hello Administrator,</pre></td></tr>" +
                        @"<tr><td  colspan=""2"" style=""height:30px;padding-top:15px;padding-bottom:15px;"">New Enquiry from " + Server.HtmlEncode(txtFirstName.Text) + " "
                        + Server.HtmlEncode(txtLastName.Text) + " and his/her contact information:-</td></tr>" +
                        @"<tr><td> First Name:</td><td>" + Server.HtmlEncode(txtFirstName.Text) + "</td></tr>" +
                        @"<tr><td> Last Name:</td><td>" + Server.HtmlEncode(txtLastName.Text) + "</td></tr>" +
                        @"<tr><td>City : </td><td>" + Server.HtmlEncode(txtCity.Text) + "</td></tr>" +
                        @"<tr><td>State : </td><td>" + Server.HtmlEncode(txtState.Text) + "</td></tr>" +
                        @"<tr><td>Country : </td><td> " + Server.HtmlEncode(txtCountry.Text) + "</td></tr>" +
                        @"<tr><td>Email : </td><td> " + Server.HtmlEncode(txtEmailAddress.Text) + "</td></tr>" +
                        @"<tr><td>Zip Code : </td><td> " + Server.HtmlEncode(txtZipCode.Text) + "</td></tr>" +
                        @"<tr><td>Mobile/Landline : </td><td> " + Server.HtmlEncode(txtPhoneNo.Text) + "</td></tr>" +
                        @"<tr><td>Graduation Year : </td><td> " + Server.HtmlEncode(txtGraduationYear.Text) + "</td></tr>" +
                        @"<tr><td>Requirement : </td><td> " + Server.HtmlEncode(txtRequirement.Text) + "</td></tr>" +
            @"</table></form></body></html>";

            message.Body = body;
            message.BodyEncoding = System.Text.Encoding.UTF8;
            message.IsBodyHtml = true;
            message.Priority = System.Net.Mail.MailPriority.Normal;
            System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient();

            client.Credentials = new System.Net.NetworkCredential(UserName, "<smtp-password>");
            client.Port = 25;
            client.Host = "mail.directory-portal.example";
            client.EnableSsl = false;
            // Called after the explicit host, port, SSL and credentials are set, so anything it
            // sets on the client replaces those values.
            MailSettings.Apply(client);

            try
            {
                // The panels swap only after Send returns; if it throws, the form stays visible.
                client.Send(message);
                divContactForm.Visible = false;
                divContactFormThankyou.Visible = true;
            }
            catch (Exception ex)
            {
            }
        }
    }
}
