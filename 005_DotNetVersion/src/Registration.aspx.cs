/*
 * Turns a submitted registration into two HTML emails and a marker cookie. The click handler
 * copies the controls into a RegistrationForm and merges the two course checkboxes into one text.
 * It then sends the admin alert, sends the registrant's confirmation and sets the cookie, in that
 * order. Each mail loads an HTML template and puts the built body in place of its
 * @REGISTER_FORM_DETAILS token. An admin-mail failure stops the handler, while a confirmation
 * failure is ignored.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using System.Net;
using WebLayout;
using System.IO;

namespace DotNetVersion
{
    public partial class Registration : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack) { }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            RegistrationForm FormObj = new RegistrationForm();
            FormObj.FirstName = txtFirstName.Text;
            FormObj.LastName = txtLastName.Text;
            FormObj.Gender = ddlGender.SelectedItem.Text;
            // Convert.ToInt32 throws FormatException for empty or non-numeric text and
            // OverflowException beyond the int range, either of which ends the handler before any
            // mail is sent.
            FormObj.DOBDay = Convert.ToInt32(txtDay.Text);
            FormObj.DOBMonth = Convert.ToInt32(txtMonth.Text);
            FormObj.DOBYear = Convert.ToInt32(txtYear.Text);
            FormObj.Qualification = txtQualification.Text;
            FormObj.CollegeName = txtCollegeName.Text;
            FormObj.Location = txtLocation.Text;
            FormObj.ContactNumber = txtContactNumber.Text;
            FormObj.EmailAddress = txtEmail.Text;

            string CCNA = string.Empty;
            string EMBEDDED = string.Empty;

            // Each checkbox yields either its course title or an empty string, and the next three
            // lines branch only on that emptiness.
            CCNA = chkCCNACourse.Checked == true ? "CCNA (CISCO CERTIFICATIONS)" : "";
            EMBEDDED = chkEmbeddedCourse.Checked == true ? "EMBEDDED SYSTEMS" : "";

            // Net result of the three assignments: CCNA alone gives the CCNA title, embedded alone
            // gives the embedded title, both give "CCNA (CISCO CERTIFICATIONS), EMBEDDED SYSTEMS",
            // and neither gives an empty string.
            FormObj.Courses = CCNA.Length > 0 ? CCNA : EMBEDDED;
            FormObj.Courses = EMBEDDED.Length > 0 ? EMBEDDED : CCNA;
            FormObj.Courses = (CCNA.Length > 0 && EMBEDDED.Length > 0) ? CCNA + ", " + EMBEDDED : FormObj.Courses;


            // The admin mail goes first and rethrows on failure, so if it fails the registrant's
            // mail, the cookie and the panel swap all do not happen.
            SendMailToAdmin(FormObj, true);
            SendMailToRegisteredPerson(FormObj,true);
            // The cookie is set only after both mail calls return; Default.aspx checks for it to
            // clear its popup.
            SetCookies();

            // The panels are switched with inline CSS, so both stay in the rendered markup and
            // only their display changes.
            divRegistration.Style.Add("display", "none");
            divThankyou.Style.Add("display", "block");
        }

        private void SetCookies()
        {
            // Cookie STP holds Registered for one year from server local time; each later
            // registration rewrites it and restarts the year.
            Response.Cookies["STP"].Value = "Registered";
            Response.Cookies["STP"].Expires = DateTime.Now.AddYears(1);
        }

        /// <summary>
        /// Carries the submitted values from the click handler to both mail builders; the
        /// date-of-birth parts are numbers and the courses are one joined string.
        /// </summary>
        public class RegistrationForm {
            public string FirstName;
            public string LastName;
            public string Gender;
            public int DOBDay;
            public int DOBMonth;
            public int DOBYear;
            public string Qualification;
            public string CollegeName;
            public string Location;
            public string ContactNumber;
            public string EmailAddress;
            public string Courses;
        }

        private void SendMailToAdmin(RegistrationForm FormObj,bool isHtml)
        {

            // The template path resolves from the site-root folder; ReadAllText throws if the file
            // is missing, and that happens outside the try, so it also ends the handler.
            string FilePath = Server.MapPath("/emailtemplates") + "/registrationadminalert.htm";

            string MailText = System.IO.File.ReadAllText(FilePath);

            string Receiver = "info@mailrelay.example";


            // User text is HTML-encoded on its way into the body; the date parts are ints and
            // print unpadded, e.g. day 5, month 3, year 2001 gives :5/3/2001.
            string BodyText = "Registration has been done by " + HttpUtility.HtmlEncode(FormObj.FirstName) + " " + HttpUtility.HtmlEncode(FormObj.LastName) + ". " +
                "Please go through below details." +
                 "<div>Contact Detail</div><div style='clear:both;height:1px;'></div>" +
                 "<div style='width:30%;float:left;'>Email</div>" +
                 "<div style='width:65%;float:left;'>:" + HttpUtility.HtmlEncode(FormObj.EmailAddress) + "</div>" +
                "<div style='clear:both;height:1px;'></div>" +
                "<div style='width:30%;float:left;'>Contact Number</div>" +
                 "<div style='width:65%;float:left;'>:" + HttpUtility.HtmlEncode(FormObj.ContactNumber) + "</div>" +
                "<div style='clear:both;height:1px;'></div>" +
                "<div  style='width:30%;float:left;'>Preferred Course(s)</div>" +
                "<div  style='width:65%;float:left;'>:" + HttpUtility.HtmlEncode(FormObj.Courses) + "</div>" +
                "<div style='clear:both;height:1px;'></div>" +
                "<p>Personal Detail</p>" +
                 "<div style='width:30%;float:left;'>Gender</div>" +
                 "<div  style='width:65%;float:left;'>:" + HttpUtility.HtmlEncode(FormObj.Gender) + "</div>" +
                "<div style='clear:both;height:1px;'></div>" +
                "<div style='width:30%;float:left;'>Date Of Birth</div>" +
                 "<div  style='width:65%;float:left;'>:" + FormObj.DOBDay + "/" + FormObj.DOBMonth + "/" + FormObj.DOBYear + "</div>" +
                "<div style='clear:both;height:1px;'></div>" +
                "<div style='width:30%;float:left;'>Qualification</div>" +
                 "<div  style='width:65%;float:left;'>:" + HttpUtility.HtmlEncode(FormObj.Qualification) + "</div>" +
                "<div style='clear:both;height:1px;'></div>" +
                "<div style='width:30%;float:left;'>College Name</div>" +
                 "<div  style='width:65%;float:left;'>:" + HttpUtility.HtmlEncode(FormObj.CollegeName) + "</div>" +
                "<div style='clear:both;height:1px;'></div>" +
                 "<div style='width:30%;float:left;'>Location</div>" +
                 "<div  style='width:65%;float:left;'>:" + HttpUtility.HtmlEncode(FormObj.Location) + "</div>" +
                 "<div style='clear:both;height:1px;'></div>" +
                "<p>&nbsp;</p>";

            // Replace swaps every occurrence of the token; if the template lacks it, the template
            // is sent unchanged without the details.
            MailText = MailText.Replace("@REGISTER_FORM_DETAILS", BodyText);
            try
            {
                SmtpClient smtp = new SmtpClient
                {
                    Credentials = new NetworkCredential( "info@mailrelay.example", "<smtp-password>"),
                    Port = 25,
                    Host = "mail.mailrelay.example",
                    EnableSsl = false
                };
                // The registrant's address is the sender, so replies reach them; the subject uses
                // raw names because it is plain text, not HTML.
                MailMessage message = new MailMessage(FormObj.EmailAddress, Receiver, FormObj.FirstName + " " + FormObj.LastName + " has sent message" , MailText);
                message.IsBodyHtml = isHtml;
                // Apply runs after the inline port, host and SSL settings, so anything it assigns
                // to the client replaces them.
                MailSettings.Apply(smtp);
                smtp.Send(message);

            }
            catch (Exception)
            {
                // Rethrows the same exception, so the click handler stops at the send failure.
                throw;
            }

        }

        /// <summary>
        /// Same template-and-token steps as the admin mail, but sent from the site account to the
        /// registrant, with a fixed thank-you body that uses only the names.
        /// </summary>
        private void SendMailToRegisteredPerson(RegistrationForm FormObj, bool isHtml)
        {

            string FilePath = Server.MapPath("/emailtemplates") + "/thankyouregistration.htm";

            string MailText = System.IO.File.ReadAllText(FilePath);


            string Sender = "info@mailrelay.example";


            string BodyText = "<p>Dear " + HttpUtility.HtmlEncode(FormObj.FirstName) + " " + HttpUtility.HtmlEncode(FormObj.LastName) +  "<p style='font-size:14px;'>Thank you for registration with Riverside Learning Centre</p>" +
                  "<p style='font-size:14px;'>We will process your registration and revert back to you.</p>" +
                 "<p style='font-size:18px;margin-top:150px;'>Thanks & Regards,</p>" +
                "<p>Riverside Learning Centre</p>" +
                 "<p>Administrator</p>" +
                "<p>&nbsp;</p>";

            MailText = MailText.Replace("@REGISTER_FORM_DETAILS", BodyText);
            // Any failure building or sending this mail, including a malformed registrant address,
            // is caught and discarded, so the thank-you panel and cookie still follow.
            try
            {
                SmtpClient smtp = new SmtpClient
                {
                    Credentials = new NetworkCredential("info@mailrelay.example", "<smtp-password>"),
                    Port = 25,
                    Host = "mail.mailrelay.example",
                    EnableSsl = false
                };
                MailMessage message = new MailMessage(Sender, FormObj.EmailAddress, "Thank you for registration with Riverside Learning Centre, Pondicherry", MailText);
                message.IsBodyHtml = isHtml;
                MailSettings.Apply(smtp);
                smtp.Send(message);

            }
            catch (Exception)
            {

            }

        }

        
    }
}
