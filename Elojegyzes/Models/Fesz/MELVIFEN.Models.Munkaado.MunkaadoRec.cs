/*
 * Plain mutable data holder for one row: a decimal key, many nullable text fields, a few nullable
 * dates, a nullable decimal and an int count. It has no behavior. Every property has a public
 * getter and setter and starts at its type's default.
 */
using System;

namespace Elojegyzes.Models.Fesz
{
    public class MunkaadoRec
    {
        /// <summary>
        /// This is the only non-nullable key. A new instance holds 0 until it is assigned, so 0
        /// cannot be told apart from an id that was never set.
        /// </summary>
        public decimal ID_MUNKAADO { get; set; }
        public string? MUNKAADO_NEVE { get; set; }
        public string? kAPCSOLATTARTO { get; set; }
        public string? TELEFON1 { get; set; }
        public string? TELEFON2 { get; set; }
        public string? EMAIL1 { get; set; }
        public string? EMAIL2 { get; set; }
        public string? FI_KOD { get; set; }
        /// <summary>
        /// Both dates of this pair are nullable, and nothing here checks that szerzodes_e comes
        /// before szerzodes_v.
        /// </summary>
        public DateTime? szerzodes_e { get; set; }
        public DateTime? szerzodes_v { get; set; }
        public string? IRSZ { get; set; }
        public string? CIM { get; set; }
        public string? VAROS { get; set; }
        public string? ADOSZAM { get; set; }
        public string? EMAIL { get; set; }
        public string? KAP_BEOSZT { get; set; }
        public string? KAP_TEL { get; set; }
        public string? KAP_EMAIL { get; set; }
        public string? AGAZAT { get; set; }
        public string? fe_azonosito { get; set; }
        public string? FI_AGAZAT { get; set; }
        public string? archiv { get; set; }
        public decimal? FI_KEZELO { get; set; }
        /// <summary>
        /// Nothing in this class updates MODDATUM, so callers must set it themselves when they
        /// change a row.
        /// </summary>
        public DateTime? MODDATUM { get; set; }
        public string? LEV_NEV { get; set; }
        public string? LEV_CIM { get; set; }
        public string? LEV_EMAIL { get; set; }
        public string? VEZETO { get; set; }
        public string? VEZETO_EMAIL { get; set; }
        public string? VEZETO_TEL { get; set; }
        public string? UGYINT { get; set; }
        public string? UGYINT_EMAIL { get; set; }
        public string? UGYINT_TEL { get; set; }
        public string? BANK { get; set; }
        public string? BANK_SZ { get; set; }
        public string? CEGJEGYZEK { get; set; }
        public string? MEGJ { get; set; }
        public string? FIZETI { get; set; }
        public string? BUKRS { get; set; }
        public string? IDEGENKOD { get; set; }
        /// <summary>
        /// This is a plain int with no null state, so a count that was never set reads as 0.
        /// </summary>
        public int db { get; set; }

    }

}
