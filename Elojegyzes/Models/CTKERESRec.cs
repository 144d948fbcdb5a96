/*
 * Positional record holding two strings, a key and its text, with init-only properties.
 */
namespace Elojegyzes.Models
{
    public record CTKERESRec(string ID_CTKERES, string CTKERESNEV);
}
