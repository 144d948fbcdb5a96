/*
 * Declares two shapes for the same twenty-six fields: an immutable positional record and a mutable
 * class with settable properties. Member names and order match, so values can be copied across one
 * by one. The main type difference is ID_JOGSI, which is a required decimal in the record but
 * nullable in the class.
 */
using System;

namespace Elojegyzes.Bll
{
    /// <summary>
    /// As a record, two instances with equal values in every position compare equal.
    /// </summary>
    public record JogsiNyomtRec(decimal ID_JOGSI, decimal? FI_JTIPUS, decimal? FI_MUNKAVALLALO, string ENG_SZAMA, string EREDMENY,
                                    decimal? FI_MUNKAKOR, string KORLATOZAS, DateTime? ERVENYESSEGE, DateTime? MEGSZERZ_DATUM, string FOK,
                                    string CSOPORT, string KATEGORIA, string KAT, decimal? OSSZEG, decimal? EV, decimal? ID, decimal? FI_KORL_TIPUS,
                                    decimal? FI_JOGSI, decimal? ID_JTIPUS, string JOGSI_NEV, string ERVENYES, decimal? ID_KORL_TIPUS, string KAT_1,
                                    string KOD, string NEV, string ERVENYES2);
    /// <summary>
    /// Properties start unset, so an ID_JOGSI that is never assigned stays null here.
    /// </summary>
    public class JogsiNyomtClass
    {
        public decimal? ID_JOGSI { get; set; }
        public decimal? FI_JTIPUS { get; set; }
        public decimal? FI_MUNKAVALLALO { get; set; }
        /// <summary>
        /// ENG_SZAMA, EREDMENY and KORLATOZAS are the only strings annotated as nullable.
        /// </summary>
        public string? ENG_SZAMA { get; set; }
        public string? EREDMENY { get; set; }
        public decimal? FI_MUNKAKOR { get; set; }
        public string? KORLATOZAS { get; set; }
        public DateTime? ERVENYESSEGE { get; set; }
        public DateTime? MEGSZERZ_DATUM { get; set; }
        public string FOK { get; set; }
        public string CSOPORT { get; set; }
        public string KATEGORIA { get; set; }
        public string KAT { get; set; }
        public decimal? OSSZEG { get; set; }
        public decimal? EV { get; set; }
        public decimal? ID { get; set; }
        public decimal? FI_KORL_TIPUS { get; set; }
        public decimal? FI_JOGSI { get; set; }
        public decimal? ID_JTIPUS { get; set; }
        public string JOGSI_NEV { get; set; }
        public string ERVENYES { get; set; }
        public decimal? ID_KORL_TIPUS { get; set; }
        public string KAT_1 { get; set; }
        public string KOD { get; set; }
        public string NEV { get; set; }
        public string ERVENYES2 { get; set; }
    }
}
