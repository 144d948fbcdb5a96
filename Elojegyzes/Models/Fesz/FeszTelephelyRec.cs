/*
 * Describes one row as plain auto-properties with no constructor or checks. Only ID_TELEPHELY,
 * FI_MUNKAADO and db are non-nullable and start at 0, and everything else starts as null.
 */
using System;

namespace Elojegyzes.Models.Fesz
{
    public class FeszTelephelyRec
    {
        public decimal ID_TELEPHELY { get; set; }
        public decimal FI_MUNKAADO { get; set; }
        public decimal? FI_IRSZ { get; set; }
        public string VAROS { get; set; }
        public string UTCA { get; set; }
        public string JELLEG { get; set; }
        public string NEV { get; set; }
        /// <summary>
        /// The szerzodes_ and ervenyes_ date pairs are independent nullable values, and nothing
        /// enforces their order.
        /// </summary>
        public DateTime? szerzodes_e { get; set; }
        public DateTime? szerzodes_v { get; set; }
        public DateTime? ervenyes_e { get; set; }
        public DateTime? ervenyes_v { get; set; }
        public string sap_kostl { get; set; }
        public decimal? FI_KEZELO { get; set; }
        public DateTime? MODDATUM { get; set; }
        /// <summary>
        /// KAT_A to KAT_D and DIJ_A to DIJ_D form two groups of four nullable decimals, with no
        /// link enforced between matching letters.
        /// </summary>
        public decimal? KAT_A { get; set; }
        public decimal? KAT_B { get; set; }
        public decimal? KAT_C { get; set; }
        public decimal? KAT_D { get; set; }
        public decimal? DIJ_A { get; set; }
        public decimal? DIJ_B { get; set; }
        public decimal? DIJ_C { get; set; }
        public decimal? DIJ_D { get; set; }
        public decimal? LEZAR { get; set; }
        public string IDEGEN_KOD { get; set; }
        public int db { get; set; }
        public string Mod_sor { get; set; }
    }
}
