/*
 * Same fourteen-value shape as GetDDDISSSSRec, except ErtekD1 holds a string instead of a decimal.
 */
namespace Elojegyzes.Models
{
    public record GetDDDISSSSRecH(string ErtekD1, int? ErtekD2, decimal? ErtekD3, int ErtekI1, string ErtekS1, string ErtekS2, string ErtekS3, string ErtekS4, string ErtekS5, string?[]? ErtekSA1, string?[]? ErtekSA2, int[]? ErtekIA1, DateTime? ErtekDt1, DateTime? ErtekDt2);
}
