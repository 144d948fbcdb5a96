/*
 * Declares plain data shapes with no behaviour: an immutable positional record for one
 * communication row, a mutable pair of request and response XML strings, and the same search
 * criteria held in two forms. The mutable search class adds Sorrend and starts every string at
 * empty.
 */
namespace Elojegyzes.Models;

/// <summary>
/// Positional record, so value equality compares all 25 members, Eeszt_Pass and Eeszt_Token
/// included.
/// </summary>
public record EesztKommListaRec(
    decimal Id_Eeszt_Komm,
    decimal? Fi_Kezelo,
    decimal? Fi_History,
    decimal? Fi_Vizsker,
    string Komm_Id,
    decimal? Probalkozas,
    string BelepoKod,
    string KezeloNev,
    string BelsoKod,
    string EgysegNev,
    string Eeszt_User,
    string Eeszt_Pass,
    string Eeszt_Token,
    string Komm_Tip,
    string Modul,
    string Fuggveny,
    DateTime? Keres_Datum,
    string Keres,
    DateTime? Valasz_Datum,
    int? ValaszIdo,
    string Valasz,
    string Hiba_Kod,
    string Hiba_Leiras,
    string Kuldendo,
    bool jel
);

/// <summary>
/// Both properties start as null until assigned.
/// </summary>
public class XmlViewerRec
{
    public string KeresXML { get; set; }
    public string ValaszXML { get; set; }
}

/// <summary>
/// Unlike the class form, it has no Sorrend, and its strings can be null.
/// </summary>
public record EesztKatEllenorSearchRec(
    DateTime? Kezd,
    DateTime? Vege,
    string TajTip,
    string Taj,
    string BelsoKod,
    string BetegNev,
    string HistLezarva,
    string HistTipus,
    string Kuldheto,
    string CsakHibas
);

public class EesztKatEllenorSearchClass
{
    public DateTime? Kezd { get; set; }
    public DateTime? Vege { get; set; }
    /// <summary>
    /// The empty-string defaults mean unset text filters read as "" rather than null.
    /// </summary>
    public string TajTip { get; set; } = "";
    public string Taj { get; set; } = "";
    public string BelsoKod { get; set; } = "";
    public string BetegNev { get; set; } = "";
    public string HistLezarva { get; set; } = "";
    public string HistTipus { get; set; } = "";
    public string Kuldheto { get; set; } = "";
    public string CsakHibas { get; set; } = "";
    public string Sorrend { get; set; } = "";
}
