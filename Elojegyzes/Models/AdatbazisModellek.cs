// Rekordok, amik kimennek a tárolt eljárásokból

namespace Elojegyzes.Models
{
    /// <summary>
    /// Every member is nullable, so an absent value travels as null rather than a default.
    /// </summary>
    public record GetSNDDSS(
        string? Ertek1,
        decimal? Ertek2,
        DateTime? Ertek3,
        DateTime? Ertek4,
        string? Ertek5,
        string? Ertek6
    );

    /// <summary>
    /// These dates cannot be null, unlike the other records, and record equality compares the int
    /// array by reference, not element by element.
    /// </summary>
    public record GetDtDtIaRec(
            DateTime ErtekDt1Kezd,
            DateTime ErtekDt2Vege,
            int[] ErtekIa1
        );
    public record GetDDDtRec(
         decimal? Ertek1,
         decimal? Ertek2,
         DateTime? Ertek3
     );
    public record GetDDDDtRec(
         decimal? Ertek1,
         decimal? Ertek2,
         decimal? Ertek3,
         DateTime? Ertek4
     );
    /// <summary>
    /// Positional order is four strings, then one date.
    /// </summary>
    public record GetSSSDtDRec(
            string? ErtekS1,
            string? ErtekS2,
            string? ErtekS3,
            string? ErtekS4,
            DateTime? ErtekDt1
        );
}
