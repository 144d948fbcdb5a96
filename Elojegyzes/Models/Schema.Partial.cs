/*
 * Declares KulsoAllomanyok as a positional record, so each parameter becomes an init-only property
 * and equality compares values.
 */
namespace Elojegyzes.Models
{
    /// <summary>
    /// Record equality compares szoveg by array reference, so two records with equal bytes in
    /// separate arrays are unequal.
    /// </summary>
    public record KulsoAllomanyok(decimal ID,decimal? FI_EGYSEG,decimal? FI_BETEG,decimal? FI_KEZELO,decimal? FI_HISTORY,decimal? FI_VIZSKER,
        string MEGNEV,DateTime DATUM,string TIPUS,decimal? FI_KEZELO_TOROL,DateTime? DATUM_TORLES,string ARCHIV,string KULSO_FILE,
        string IDEGEN,string PUBLIKALHATO,string PUBLIKALT,DateTime? PUBLIKALAS_KEZD_DATUMA,DateTime? PUBLIKALAS_VEGE_DATUMA,
        string MIME_TYPE,decimal? MERET,string MEGJEGYZES,decimal? FI_KEZELO_MEGJ,decimal? FI_KULSO_ALLOMANYOK_FEJ,DateTime? MEGJ_DATUM,Guid ID_FILE,byte[] szoveg,string JELZES,string speci);

}
