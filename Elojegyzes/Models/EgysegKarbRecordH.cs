/*
 * Declares an immutable positional record that carries one flat set of named text fields and two
 * optional decimal fields, with no behaviour of its own.
 */
namespace Elojegyzes.Models
{
    /// <summary>
    /// Being a positional record, it compares equal by value across all listed fields and
    /// deconstructs in this parameter order; AGYSZAM and SULYSZAM_SZORZO may be null.
    /// </summary>
    public record EgysegKarbRecordH(string ID_EGYSEG, string FI_EGYSEGTIP, string FI_PAVILON, string FI_HISTMINTA, string BELSOKOD, string EGYSEGNEV, string AKTIVEGYSEG, string RENDSZERTIPUS, string JELENTHETO, string MENU_TIP, string JELENTOKOD, string KOTET, string OTIP, string DISZPECSER, decimal? AGYSZAM, string FI_AP_HISTMINTA, string FI_AP_HISTMINTA2, string SP_TIP, string LEHET_KONZI, string TOBB, string FI_JELLEG, decimal? SULYSZAM_SZORZO, string UGYELETI, string UGY_KEZD, string UGY_VEG, string ALAP_JELENTO, string MAGAN_RENDELO, string EGYNAPOS, string SZARNY, string SZARNY_TILTAS, string JAROLEGYUJTES_ALAPJA, string KOLTSEGHELY, string NEW_TIP);
}
