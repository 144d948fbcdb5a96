/*
 * Positional record of two strings and five nullable decimals, compared by value.
 */
namespace Elojegyzes.Models
{
    public record EloVizsRovatTetel
        (decimal? Id,
        decimal? Firovat,
        decimal? FiLeiras,
        string Szoveg,
        string Rovat,
        decimal? Idvizsg,
        decimal? EgysgId)
    {
    }
}
