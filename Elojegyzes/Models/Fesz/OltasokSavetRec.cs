
/*
 * Immutable positional record whose two required decimal keys are ID_OLTASOK and FI_BETEG.
 */
namespace Elojegyzes.Models.Fesz
{
    /// <summary>
    /// Only ID_OLTASOK, FI_BETEG and munkakor are non-nullable; equality compares every field by
    /// value.
    /// </summary>
    public record class OltasokSavetRec(decimal ID_OLTASOK, decimal FI_BETEG, decimal? FI_ELLEN, decimal? FI_BEADO, decimal? FI_GYOGYSZ, DateTime? DATUM, string? OLTOANYAG, string? HATOANYAG, decimal? SOR, string? GYSZAM, DateTime? KOVDATUM, DateTime? ELOJEGYZDATUM, string? LEIRAS, string? UTICEL, DateTime? UTAZASIDEJE, decimal? UTAZASHOSSZA, decimal? fi_egyseg, decimal? fe_vizsgalat, decimal? FI_KEZELO, bool munkakor, decimal? FI_MUNKAKOR);

}
