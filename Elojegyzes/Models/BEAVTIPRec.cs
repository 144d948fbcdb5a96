/*
 * Immutable record of a string code and text; two instances are equal when both strings match.
 */
namespace Elojegyzes.Models
{
    public record BeavtipRec(string KOD, string MEGNEV);
}
