using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net.Configuration;
using System.Net.Mail;
using System.Web;
using BLWelbefen.classes;
using ZennoRio.classes;

namespace TaldaNex
{
    /// <summary>
    /// Site services the pages share: the site address, the mail templates under
    /// /emailtemplates, sending mail through the system.net mailSettings of Web.config, and
    /// enrolling the signed-in user in the courses of the cart after a paid checkout.
    /// </summary>
    public class flikndataservices
    {
        /// <summary>
        /// Scheme and host of the current request, e.g. "http://127.0.0.1:8084".
        /// </summary>
        public string urlpath()
        {
            return HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority);
        }

        /// <summary>
        /// The mail layout holding @templateheader, @templatebody and @templatefooter.
        /// </summary>
        public string MailHtmlConent()
        {
            return ReadTemplate("mailtemplate.htm");
        }

        public string mailtemplateheader()
        {
            return ReadTemplate("mailheader.htm").Replace("@urlpath", urlpath());
        }

        /// <summary>
        /// Puts the given HTML into the body template at @body.
        /// </summary>
        public string mailtemplatebody(string innerHtml)
        {
            return ReadTemplate("mailbody.htm").Replace("@body", innerHtml);
        }

        public string mailtemplatefooter()
        {
            return ReadTemplate("mailfooter.htm").Replace("@urlpath", urlpath());
        }

        /// <summary>
        /// Sends one mail. from and to are plain addresses or "Name&lt;address&gt;".
        /// </summary>
        public void SendMail(string from, string to, string subject, string body, bool isHtml)
        {
            using (MailMessage message = new MailMessage())
            {
                message.From = new MailAddress(from);
                message.To.Add(new MailAddress(to));
                message.Subject = subject;
                message.Body = body;
                message.IsBodyHtml = isHtml;
                using (SmtpClient client = new SmtpClient())
                {
                    // Mono's SmtpClient does not read mailSettings, so its pickup folder is set here.
                    SmtpSection smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                    if (smtp != null && smtp.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                    {
                        client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                        client.PickupDirectoryLocation = smtp.SpecifiedPickupDirectory.PickupDirectoryLocation;
                    }
                    client.Send(message);
                }
            }
        }

        /// <summary>
        /// Enrols the signed-in user in every course of Session["CartData"] once the payment
        /// with this reference code has been approved.
        /// </summary>
        public void InsertCheckoutCourses(string referenceCode)
        {
            HttpContext context = HttpContext.Current;
            LoggedUserAccount account = context.Session["LoggedUserAccount"] as LoggedUserAccount;
            List<string> cart = context.Session["CartData"] as List<string>;
            if (account == null || cart == null || cart.Count == 0)
                return;
            new BLCourse().InsertLearnings(account.User_Id, string.Join(",", cart));
        }

        private string ReadTemplate(string fileName)
        {
            return File.ReadAllText(HttpContext.Current.Server.MapPath("~/emailtemplates/" + fileName));
        }
    }
}
