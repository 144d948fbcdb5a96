/*
 * Plain holder for mail address, display name, password, host and port values.
 */
namespace Elojegyzes.Bll;

public class MailSettings
{
    public string Mail { get; set; }
    public string DisplayName { get; set; }
    public string Password { get; set; }
    public string Host { get; set; }
    public int Port { get; set; }
}
