/*
 * Immutable record of a string key and its text; the blank line inside changes nothing.
 */
namespace Elojegyzes.Models
{
    public record FeAgazatRec(string ID_AGAZAT, string MEGNEV);

}
