/*
 * Record of fourteen positional values; its generated equality compares the three array members by
 * reference, not by contents.
 */
namespace Elojegyzes.Models
{
    public record GetDDDISSSSRec(decimal ErtekD1, int? ErtekD2, decimal? ErtekD3, int ErtekI1, string ErtekS1, string ErtekS2, string ErtekS3, string ErtekS4, string ErtekS5, string?[]? ErtekSA1, string?[]? ErtekSA2, int[]? ErtekIA1, DateTime? ErtekDt1, DateTime? ErtekDt2);
}
