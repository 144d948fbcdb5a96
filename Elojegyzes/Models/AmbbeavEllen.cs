/*
 * Positional record compared by value; only IF_HISTORY and MODDATUM are non-nullable.
 */
namespace Elojegyzes.Models
{
    public record AmbbeavEllen(decimal IF_HISTORY, decimal? IF_BEAV, string? BEAVKOD,  decimal? BEAVMENNY, decimal? FI_KEZELO, DateTime MODDATUM, string? BEAVNEV, decimal? NEMETPONT, decimal? ID_AMBBEAV, string? FI_BEAV_JELLEG);
}
