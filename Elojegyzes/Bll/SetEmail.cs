/*
 * Positional record grouping sender mailbox settings; Port is held as a string.
 */
namespace Elojegyzes.Bll
{
    public record SetEmail(string Mail, string DisplayName, string Password, string Host, string Port);

    
}
