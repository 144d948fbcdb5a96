/*
 * Positional record with FeJogsiRec's first fourteen members in the same order, dropping
 * ROGZ_DATUM, Megnev, Eredmeny and all validation attributes.
 */
namespace Elojegyzes.Models.Fesz;

/// <summary>
/// String members here are declared non-nullable.
/// </summary>
public record class FeJogsiSaveRec(decimal ID_JOGSI,
       decimal FI_JTIPUS,
       decimal FI_MUNKAVALLALO,
       string ENG_SZAMA,
       string ENG_TIPUS,
       decimal? FI_MUNKAKOR,
       string ELVART,
       DateTime? ERVENYESSEGE,
       DateTime? MEGSZERZ_DATUM,
       string FOK,
       string CSOPORT,
       string KATEGORIA,
       decimal? OSSZEG,
       decimal? EV);
