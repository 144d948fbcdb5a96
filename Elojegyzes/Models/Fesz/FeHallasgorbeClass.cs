namespace Elojegyzes.Models.Fesz;

/// <summary>
/// One audiogram (FE_HALLASGORBE row): hearing loss of the right (J) and left (B) ear in dB at
/// each frequency from 125 Hz to 8000 Hz.
/// </summary>
public record FeHallasgorbeClass(
    decimal ID_HALLAS,
    decimal? FI_BETEG,
    DateTime? DATUM,
    decimal? J125, decimal? J250, decimal? J500, decimal? J1000, decimal? J1500,
    decimal? J2000, decimal? J3000, decimal? J4000, decimal? J6000, decimal? J8000,
    decimal? B125, decimal? B250, decimal? B500, decimal? B1000, decimal? B1500,
    decimal? B2000, decimal? B3000, decimal? B4000, decimal? B6000, decimal? B8000);
