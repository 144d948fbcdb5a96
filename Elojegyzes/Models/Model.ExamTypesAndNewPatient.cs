/*
 * Declares data shapes for the partial Model class: two positional records whose properties
 * LinqToDB maps to table columns via Column attributes, plus a holder class that pairs a list of
 * exam-type records with a fixed list of numeric dropdown options. Mapping goes by the attribute's
 * Name, not the property name, so a property can differ from its column (Megnev_En reads
 * "MEgnev_En", Csalal reads "Csalad"). Both records are immutable positional records, so a changed
 * row is produced with a `with` expression rather than by setting properties.
 */
using System.ComponentModel.DataAnnotations;
using LinqToDB.Mapping;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Elojegyzes.Models;

/// <summary>
/// Dedikált osztály az adatbázis tábláival megegyező eredményű lekérdezésekhez, attribútumozott neveouszlopbeazonosítláásokkal, és a rekordok tárolására, módosítására alkalmas tartománynevekkel, ahol szükséges.
/// </summary>
public partial class Model
{
    /// <summary>
    /// Vizsgálat típusokat (T_VIZSGTIP) szóló rekord
    /// </summary>
    public record VizsgTipusokRec(
        [property: Column(Name = "Fi_Vizsg")]
        decimal Id,
        
        [property: Column(Name = "Megnev")]
        string Megnev,
        
        [property: Column(Name = "Archiv")]
        string Archiv,
        
        [property: Column(Name = "Perc")]
        decimal? Perc,
        
        [property: Column(Name = "Tiltott_Napok")]
        decimal? TiltottNapok,
        
        [property: Column(Name = "Megnev_De")]
        string Megnev_De,
        
        [property: Column(Name = "MEgnev_En")]
        string Megnev_En,
        
        [property: Column(Name = "MegbizottFoglalhat")]
        string MegbizottFoglalhat,
        
        [property: Column(Name = "Fi_Egyseg")]
        decimal? Fi_Egyseg,
        
        [property: Column(Name = "Comment")]
        string Comment,
        
        [property: Column(Name = "Comment_De")]
        string? Comment_De,
        
        [property: Column(Name = "Comment_En")]
        string? Comment_En,
        
        [property: Column(Name = "Link")]
        string? Link,
        
        [property: Column(Name = "Link_De")]
        string? Link_De,
        
        [property: Column(Name = "Link_En")]
        string? Link_En);

    /// <summary>
    /// Groups the exam-type rows with the choices offered by Lepes, so that a single object carries
    /// both the data and the option list.
    /// </summary>
    public class VizsgTipSzotar
    {
        /// <summary>
        /// No initializer, so this is null until the caller assigns it; code that reads it must set
        /// it first or check for null.
        /// </summary>
        public List<VizsgTipusokRec> VizsgTipusok { get; set; }
        /// <summary>
        /// Read-only computed property with no backing field; the options list is fixed in code and
        /// does not come from the database.
        /// </summary>
        public List<SelectListItem> Lepes
        {
            // The getter builds a fresh list on every read, so marking an item Selected on one
            // returned list does not carry over to the next read of Lepes.
            get
            {
                // Yields 24 items from 5 to 120 in steps of 5, since (120 − 5) / 5 + 1 = 24. Value
                // and Text are the same string, so a posted value such as "35" parses back to the
                // number the user saw.
                return new List<SelectListItem>
                {
                    new SelectListItem{Value = "5", Text = "5"},
                    new SelectListItem{Value = "10", Text = "10"},
                    new SelectListItem{Value = "15", Text = "15"},
                    new SelectListItem{Value = "20", Text = "20"},
                    new SelectListItem{Value = "25", Text = "25"},
                    new SelectListItem{Value = "30", Text = "30"},
                    new SelectListItem{Value = "35", Text = "35"},
                    new SelectListItem{Value = "40", Text = "40"},
                    new SelectListItem{Value = "45", Text = "45"},
                    new SelectListItem{Value = "50", Text = "50"},
                    new SelectListItem{Value = "55", Text = "55"},
                    new SelectListItem{Value = "60", Text = "60"},
                    new SelectListItem{Value = "65", Text = "65"},
                    new SelectListItem{Value = "70", Text = "70"},
                    new SelectListItem{Value = "75", Text = "75"},
                    new SelectListItem{Value = "80", Text = "80"},
                    new SelectListItem{Value = "85", Text = "85"},
                    new SelectListItem{Value = "90", Text = "90"},
                    new SelectListItem{Value = "95", Text = "95"},
                    new SelectListItem{Value = "100", Text = "100"},
                    new SelectListItem{Value = "105", Text = "105"},
                    new SelectListItem{Value = "110", Text = "110"},
                    new SelectListItem{Value = "115", Text = "115"},
                    new SelectListItem{Value = "120", Text = "120"}
                };
            }
        }
    }
    
    /// <summary>
    /// Column mapping for a patient row; the parameter order is also the constructor order, so
    /// building one needs all 25 values in this sequence. Only Fi_Irsz and Csalal are nullable
    /// decimals; Id, Fi_Felvivo and Fi_Kezelo always need a number. The Display attribute on Id
    /// sets the label that MVC helpers show for that field, and Moddatum maps to the lowercase
    /// "moddatum" column.
    /// </summary>
    public record UjBetegFelvRec(
        [property: Column(Name = "Fi_Beteg")]
        [Display(Name = "Id")]
        decimal Id,
        
        [property: Column(Name = "SzulNev")]
        string SzulNev,
        
        [property: Column(Name = "Nev")]
        string Nev,
        
        [property: Column(Name = "AnyjaNeve")]
        string AnyjaNeve,
        
        [property: Column(Name = "SzulDat")]
        DateTime SzulDat,
        
        [property: Column(Name = "Taj")]
        string Taj,
        
        [property: Column(Name = "Lakcim")]
        string Lakcim,
        
        [property: Column(Name = "Tel")]
        string Tel,
        
        [property: Column(Name = "EMail")]
        string Email,
        
        [property: Column(Name = "Fi_Irsz")]
        decimal? Fi_Irsz,
        
        [property: Column(Name = "Cim")]
        string Cim,
            
        [property: Column(Name = "SzulHely")]
        string SzulHely,
        
        [property: Column(Name = "Fi_Allamp")]
        string Fi_Allamp,
        
        [property: Column(Name = "LakcimTip")]
        string LakcimTip,
        
        [property: Column(Name = "Fi_Vercsop")]
        string Fi_Vercsop,
        
        [property: Column(Name = "HozzaTart")]
        string HozzaTart,
        
        [property: Column(Name = "HozzaTartCim")]
        string HozzaTartCim,
        
        [property: Column(Name = "Mas_Taj")]
        string Mas_Taj,
        
        [property: Column(Name = "Irsz")]
        string Irsz,
        
        [property: Column(Name = "Csalad")]
        decimal? Csalal,
        
        [property: Column(Name = "BetegNeme")]
        string BetegNeme,
        
        [property: Column(Name = "Fi_Felvivo")]
        decimal Fi_Felvivo,
        
        [property: Column(Name = "Fi_Kezelo")]
        decimal Fi_Kezelo,
        
        [property: Column(Name = "moddatum")]
        DateTime Moddatum,
        
        [property: Column(Name = "Az_Kod")]
        string Az_Kod);
    
};
