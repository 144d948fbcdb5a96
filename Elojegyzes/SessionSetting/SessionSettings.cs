/*
 * Three timeouts in minutes, each 20 unless set otherwise.
 */
namespace Elojegyzes.SessionSetting;

public class SessionSettings
{
    public int TimeoutMinutes { get; set; } = 20;
    public int IdleTimeoutMinutes { get; set; } = 20;
    public int CookieTimeoutMinutes { get; set; } = 20;
}
