/*
 * Positional record with value equality; both decimal identifiers may be null.
 */
namespace Elojegyzes.Models
{
    public record ECsaladiAnamnezisRec(decimal? ID_CSALADIANAMNEZIS, decimal? IF_BETEG, string RokonsagiFok, string EletkorTart, string BetegsegKod, string BnoKod);
}
