using Microsoft.Data.SqlClient;

namespace Elojegyzes.Models
{
    /// <summary>
    /// Vizsgálati típus tábla - Vendégbeteg funkciókhoz
    /// </summary>
    public record VEN_VIZSGALATTIPUSRec(decimal ID_VEN_VIZSGALATTIPUS, string MEGNEVEZES);

    /// <summary>
    /// Vizsgálati eredmény tábla - Vendégbeteg funkciókhoz
    /// </summary>
    public record VEN_VIZSGALATEREDMENYERec(decimal ID_VEN_VIZSGALATEREDMENYE, string MEGNEVEZES);

    /// <summary>
    /// Vizsgálati cél tábla - Vendégbeteg funkciókhoz
    /// </summary>
    public record VEN_VIZSGALATCELJARec(decimal ID_VEN_VIZSGALATCELJA, string MEGNEVEZES);

    /// <summary>
    /// Beutaló típus
    /// </summary>
    public record EESZTINTTIPRec(string ID, string MEGNEVEZES);

    /// <summary>
    /// Korlátozás kategória típus
    /// </summary>
    public record KorlKatTipRec(string KAT, string NEV);

    /// <summary>
    /// Vércsoport
    /// </summary>
    public record VERCSOPRec(string ID_VERCSOP, string VERCSOPNEV);

    /// <summary>
    /// Biztosítók
    /// </summary>
    public record BIZTOSITOKRec(decimal ID_BIZTOSITOK, string MEGNEV);

    /// <summary>
    /// Lakcím típusok
    /// </summary>
    public record LAKCIM_TIPUSRec(string ID_LAKCIM_TIPUS, string MEGNEV);

    /// <summary>
    /// Okmány típusok
    /// </summary>
    public record OKMANYTIPUSRec(decimal ID_OKMANYTIPUS, string MEGNEVEZES);
}
