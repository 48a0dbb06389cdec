using System.Configuration;
using System.Net.Configuration;
using System.Net.Mail;

namespace DotNetVersion
{
    // Mono's SmtpClient does not take the delivery method and pickup folder from
    // <system.net><mailSettings><smtp> in Web.config; this applies them to a client.
    public static class MailSettings
    {
        public static void Apply(SmtpClient client)
        {
            SmtpSection smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            if (smtp != null && smtp.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
            {
                client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                client.PickupDirectoryLocation = smtp.SpecifiedPickupDirectory.PickupDirectoryLocation;
            }
        }
    }
}
