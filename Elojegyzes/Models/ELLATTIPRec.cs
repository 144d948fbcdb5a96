/*
 * Immutable positional record of a string key and text; equality compares the two values.
 */
namespace Elojegyzes.Models
{
    public record ELLATTIPRec(string ID_ELATTIP, string ELLATTIPNEV);
}
