/*
 * Sends HTML mail over SMTP using the mail settings bound from configuration. Each call builds its
 * own client with SSL enabled and signs in with the configured account.
 */
using Elojegyzes.Web.Settings;
using Microsoft.AspNetCore.Identity.UI.Services;
using Microsoft.Extensions.Options;
using System.Net;
using System.Net.Mail;

namespace Elojegyzes.Web.Services
{
    public class EmailSender : IEmailSender
    {
        public readonly MailSettings MailSettings;

        public EmailSender(IOptions<MailSettings> mailSettings) : base()
        {
            MailSettings = mailSettings.Value;
        }

        public async Task SendEmailAsync(string email, string subject, string htmlMessage)
        {
            var client = new SmtpClient(MailSettings.Host, MailSettings.Port)
            {
                Credentials = new NetworkCredential(MailSettings.Mail, MailSettings.Password),
                EnableSsl = true
            };
            // The configured account is also the From address, and the body is flagged as HTML.
            await client.SendMailAsync(new MailMessage(MailSettings.Mail, email, subject, htmlMessage) { IsBodyHtml = true });
        }
    }
}
