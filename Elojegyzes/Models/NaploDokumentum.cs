/*
 * Declares record and class shapes for one set of values. DoksikRec carries ten fields, and
 * DoksikClass holds the same fields minus Leirasnev as settable properties. DoksikClassH holds
 * those nine with every value, IDs included, as a string, and DoksiNaploRec is a separate
 * three-field record.
 */
namespace Elojegyzes.Models;

/// <summary>
/// Id is nullable, and Datum is text rather than a DateTime.
/// </summary>
public record DoksiNaploRec(decimal? Id, string Datum, string Kezelonev);
public record DoksikRec(decimal id_leiras, decimal id_history, string szoveg, string oldtext, string formatum, decimal id_hist, decimal? id_naplo, string datum, string kezelonev, string Leirasnev);

public class DoksikClass
{
    /// <summary>
    /// Copies each argument unchanged into its like-named property; nothing is validated, so null
    /// and empty strings are stored as given.
    /// </summary>
    public DoksikClass(decimal id_leiras, decimal id_history, string szoveg, string oldtext, string formatum, decimal id_hist, decimal? id_naplo, string datum, string kezelonev)
    {
        Id_leiras = id_leiras;
        Id_history = id_history;
        Szoveg = szoveg;
        Oldtext = oldtext;
        Formatum = formatum;
        Id_hist = id_hist;
        Id_naplo = id_naplo;
        Datum = datum;
        Kezelonev = kezelonev;
    }
    public decimal Id_leiras { get; set; }
    public decimal Id_history { get; set; }
    public string Szoveg { get; set; }
    public string Oldtext { get; set; }
    public string Formatum { get; set; }
    public decimal Id_hist { get; set; }
    public decimal? Id_naplo { get; set; }
    public string Datum { get; set; }
    public string Kezelonev { get; set; }
}

public class DoksikClassH
{
    /// <summary>
    /// Stores IDs exactly as passed, so null, empty or non-numeric text is kept; nothing here
    /// converts to or from DoksikClass.
    /// </summary>
    public DoksikClassH(string id_leiras, string id_history, string szoveg, string oldtext, string formatum, string id_hist, string id_naplo,string datum, string kezelonev)
    {
        Id_leiras = id_leiras;
        Id_history = id_history;
        Szoveg = szoveg;
        Oldtext = oldtext;
        Formatum = formatum; 
        Id_hist = id_hist;
        Id_naplo = id_naplo;
        Datum = datum;
        Kezelonev = kezelonev;
    }
    public string Id_leiras { get; set; }
    public string Id_history { get; set; }
    public string Szoveg { get; set; }
    public string Oldtext { get; set; }
    public string Formatum { get; set; }
    public string Id_hist { get; set; }
    public string Id_naplo { get; set; }
    public string Datum { get; set; }
    public string Kezelonev { get; set; }
}
