/*
 * Emails a contact enquiry to the site administrator. The first request shows the form panel,
 * hides the thank-you panel and writes "contact" into the master page's current-page marker. On
 * submit, mail is sent only when email, subject, requirement, phone and first name are all filled.
 * sendUsername then builds an HTML table of the visitor's fields and swaps the panels only after
 * the send succeeds.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using System.Net;
using WebLayout;

namespace DotNetVersion
{
    public partial class contact : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                divContactForm.Visible = true;
                divContactFormThankyou.Visible = false;

                HtmlGenericControl divPageRefer = (HtmlGenericControl)Master.FindControl("divCurrentPage");
                divPageRefer.InnerText = "contact";
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // All four fields must be non-empty, and then the first name too; if any is empty the
            // click does nothing and the form stays as it was, with no message.
            if (txtEmailAddress.Text != string.Empty && 
                txtSubject.Text != string.Empty && 
                txtRequirement.Text != string.Empty && 
                txtPhoneNo.Text != string.Empty)
            {
                //Sending Email to Admin
                if (txtFirstName.Text != string.Empty)
                {
                    sendUsername();
                }
            }
        }
        private void sendUsername()
        { 
            string FROM = "info@learningcentre.example";
            string TO = "admin@learningcentre.example";
            MailMessage objMailMessage = new MailMessage();
            objMailMessage.To.Add(TO);
            objMailMessage.Bcc.Add("webdev@learningcentre.example");
            objMailMessage.CC.Add("info@learningcentre.example");
            // The visitor's address and name become the sender, so replies go to the visitor;
            // MailAddress throws FormatException on a malformed address, and this runs before the
            // try, so that error leaves the click handler.
            objMailMessage.From = new MailAddress(txtEmailAddress.Text, txtFirstName.Text + " " + txtLastName.Text, System.Text.Encoding.UTF8);/*Email which you are getting  
            from contact us page */
            objMailMessage.Subject = txtSubject.Text;
            objMailMessage.SubjectEncoding = System.Text.Encoding.UTF8;/*Set encoding for the mail subject;*/
            // Each visitor value is HTML-encoded before going into the table, so markup typed into
            // a box shows as text in the mail.
            objMailMessage.Body = "<html><body><form><table cellspacing=\"0\" cellpadding=\"0\" style=\"background-color:#fcfcfc;color:black;font-size:10pt;font-family:Arial, Helvetica, sans-serif;border:1px solid #CAC19A;padding:15px;\">"+
            "<tr><td colspan=\"2\"><pre>Hello Administrator,</pre></td></tr>"+
            "<tr><td  colspan=\"2\" style=\"height:30px;padding-top:15px;padding-bottom:15px;\">New Enquiry from "+ HttpUtility.HtmlEncode(txtFirstName.Text) + " " + HttpUtility.HtmlEncode(txtLastName.Text) + " and his/her contact information:-</td></tr>" +
            "<tr><td> First Name:</td><td>" + HttpUtility.HtmlEncode(txtFirstName.Text) + "</td></tr>" +
            "<tr><td> Last Name:</td><td>" + HttpUtility.HtmlEncode(txtLastName.Text) + "</td></tr>" +
            "<tr><td>City : </td><td>" + HttpUtility.HtmlEncode(txtCity.Text) + "</td></tr>" +
            "<tr><td>State : </td><td>" + HttpUtility.HtmlEncode(txtState.Text) + "</td></tr>" +
            "<tr><td>Country : </td><td> " + HttpUtility.HtmlEncode(txtCountry.Text) + "</td></tr>" +
            "<tr><td>Email : </td><td> " + HttpUtility.HtmlEncode(txtEmailAddress.Text) + "</td></tr>" +
            "<tr><td>Zip Code : </td><td> " + HttpUtility.HtmlEncode(txtZipCode.Text) + "</td></tr>" +
            "<tr><td>Mobile/Landline : </td><td> " + HttpUtility.HtmlEncode(txtPhoneNo.Text) + "</td></tr>" +
            "<tr><td>Graduation Year : </td><td> " + HttpUtility.HtmlEncode(txtGraduationYear.Text) + "</td></tr>" +
            "</table></form></body></html>";
            objMailMessage.BodyEncoding = System.Text.Encoding.UTF8;
            objMailMessage.IsBodyHtml = true;/*If you are using html email this must be true else it takes false */
            objMailMessage.Priority = MailPriority.Normal; /*Priority of email are set as normal priority */
            // The client logs in with the FROM account, while the message's From stays the
            // visitor's address.
            SmtpClient objSmptClient = new SmtpClient();
            /*Pass Email and Password you are using for sending email*/
            objSmptClient.Credentials = new NetworkCredential(FROM, "<smtp-password>");
            objSmptClient.Port = 25;
            /*Assigning which host are you using*/
            objSmptClient.Host = "mail.learningcentre.example";
            objSmptClient.EnableSsl = false;
            // Apply runs after the port, host and SSL flag are set, so any value it assigns takes
            // their place.
            MailSettings.Apply(objSmptClient);
            try
            {
                // The panel swap follows Send inside the try, so a thrown send skips it and the
                // empty catch leaves the visitor on the form without an error.
                objSmptClient.Send(objMailMessage);/*Method to send email*/
                divContactForm.Visible = false;
                divContactFormThankyou.Visible = true;
            }
            catch (Exception ex)
            {
            }
        }

    }
}
