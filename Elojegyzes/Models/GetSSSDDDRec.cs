/*
 * Record pairing three strings with three decimals that may each be null.
 */
namespace Elojegyzes.Models
{
    public record GetSSSDDDRec(string Ertek1, string Ertek2, string Ertek3, decimal? ErtekN1, decimal? ErtekN2, decimal? ErtekN3);
}
