/*
 * Positional record of two required decimals, one string and three nullable ints.
 */
namespace Elojegyzes.Models
{
    public record EloVizsgSablon(decimal Idvizsg,
    string Megnev,
    int? Bno,
    int? Beav,
    int? Leiras,
    decimal EgysegId)
    {
    }
}
