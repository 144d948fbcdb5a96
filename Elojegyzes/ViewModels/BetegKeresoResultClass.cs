/*
 * Defines data holders with no behaviour: a positional record for one search result row, and three
 * classes that bundle such lists with labels or a message.
 */
using Elojegyzes.Models;

namespace Elojegyzes.ViewModels
{
    /// <summary>
    /// The record's positional parameters become init-only properties with value equality. Among
    /// its value-typed fields, only FI_IRSZ, FI_CSALALL and HALAL_IDEJE accept null.
    /// </summary>
    public record BetegKeresoResultRec(
        decimal ID_BETEG, 
        decimal? FI_IRSZ, 
        decimal? FI_CSALALL,
        string FI_ORSZAG,
        string FI_FEOR, 
        string FI_VERCSOP, 
        string TAJ,
        string AZ_KOD,
        string BETEGNEME,
        string BETEGNEV,
        string LEANYNEV,
        string VAROS,
        string CIM, 
        string ANYJANEV,
        DateTime SZULDAT,
        string MUNNEV,
        string MUNCIM,
        string HOZZATART,
        string SZULSULY,
        decimal FI_FELVIVO,
        decimal FI_KEZELO,
        DateTime MODDATUM,
        string PASSZIV,
        string TELEFON2,
        string TEMP_BETEG,
        string IRSZ,
        string TELEFON1,
        DateTime? HALAL_IDEJE,
        string MUNKAVALLALO_TORZSSZAM, 
        string OKTATASISZAM,
        string TORZSSZAM, 
        string VIP, 
        string ARCHIV, 
        string MEGHALT, 
        string PALYAZOSZAM
        );

    public class BetegKeresoResultClass
    {
         public string SearchType { get; set; } 
        /// <summary>
        /// This list starts as null, so callers must check it before iterating.
        /// </summary>
        public List<BetegKeresoResultRec>? BetegList { get; set; }
    }

    public class EgysParClass
    {
        public string Title { get; set; }
        public string ActionName { get; set; }
        public List<EgysegKarbListRecJel>? List { get; set; }
    }

    public class SmsSetupClass
    {
        /// <summary>
        /// Unlike the other lists, this is a public field, not a property, and it starts as an
        /// empty list rather than null.
        /// </summary>
        public List<SmsSetupRec>? SmsSetupList = [];   
        public string? SmsUzenet { get; set; }

    }
}
