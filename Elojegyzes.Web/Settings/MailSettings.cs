/*
 * Holds the SMTP host, port and account values that the mail sender reads through options.
 */
namespace Elojegyzes.Web.Settings
{
    public class MailSettings
    {
        public string? Mail { get; set; }
        public string? DisplayName { get; set; }
        public string? Password { get; set; }
        public string? Host { get; set; }
        public int Port { get; set; }
    }
}
