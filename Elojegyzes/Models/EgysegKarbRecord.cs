/*
 * Defines an immutable data carrier of 33 positional values, with numbers held as decimal and the
 * rest as strings.
 */
namespace Elojegyzes.Models
{
    /// <summary>
    /// As a positional record it gets value equality across all members, deconstruction and `with`
    /// copies. ID_EGYSEG is the only non-nullable decimal, while the other numeric members accept
    /// null.
    /// </summary>
    public record EgysegKarbRecord(decimal ID_EGYSEG, string FI_EGYSEGTIP, decimal? FI_PAVILON, decimal? FI_HISTMINTA, string BELSOKOD, string EGYSEGNEV, string AKTIVEGYSEG,
        string RENDSZERTIPUS, string JELENTHETO, string MENU_TIP, string JELENTOKOD, string KOTET, string OTIP, string DISZPECSER, decimal? AGYSZAM, decimal? FI_AP_HISTMINTA,
        decimal? FI_AP_HISTMINTA2, string SP_TIP, string LEHET_KONZI, string TOBB, string FI_JELLEG, decimal? SULYSZAM_SZORZO, string UGYELETI, string UGY_KEZD, string UGY_VEG,
        string ALAP_JELENTO, string MAGAN_RENDELO, string EGYNAPOS, string SZARNY, string SZARNY_TILTAS, string JAROLEGYUJTES_ALAPJA, string KOLTSEGHELY, string NEW_TIP);
}
