/*
 * Immutable positional record holding one ID_JOGSI row; DataAnnotations attributes mark three
 * decimal keys required and cap string lengths, while Megnev and Eredmeny have no limits.
 */
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Models.Fesz
{
    /// <summary>
    /// Record equality compares all seventeen members by value, so two instances with identical
    /// fields are equal.
    /// </summary>
    public record class FeJogsiRec([Required] decimal ID_JOGSI,
           [Required] decimal FI_JTIPUS,
           [Required] decimal FI_MUNKAVALLALO,
           [StringLength(30)] string? ENG_SZAMA,
           [StringLength(1)] string? ENG_TIPUS,
           decimal? FI_MUNKAKOR,
           [StringLength(1)] string? ELVART,
           DateTime? ERVENYESSEGE,
           DateTime? MEGSZERZ_DATUM,
           [StringLength(20)] string? FOK,
           [StringLength(20)] string? CSOPORT,
           [StringLength(20)] string? KATEGORIA,
           decimal? OSSZEG,
           decimal? EV,
           DateTime? ROGZ_DATUM,
           string? Megnev,
           string? Eredmeny);
}
