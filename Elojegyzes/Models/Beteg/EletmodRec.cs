/*
 * Flat read model that repeats the BetegjellRec fields except AKTIV, KORABBI_HASZN and MIOTA_ABBA,
 * and adds group and characteristic identifiers and names plus the KEZELONEV and EGYSEGNEV
 * strings.
 */
using System;

namespace Elojegyzes.Models.Beteg
{
    /// <summary>
    /// Haszn_T-hez kapcsolt JELLEMZO és JELCSOP adatokat visszaadó rekord (ELETMOD táblára építve, de ugyanilyen serviceben bárme betegjellemzőhöz).
    /// </summary>
    public class EletmodRec
    {
        public decimal IF_BETEG { get; set; }

        public decimal IF_JELLEMZO { get; set; }

        /// <summary>
        /// Not nullable here, unlike in BetegjellRec, so an entry with no date cannot be held and
        /// an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime JELLEMDATUM { get; set; }

        public string JELLEMMEGJ { get; set; }

        public decimal FI_KEZELO { get; set; }

        public DateTime MODDATUM { get; set; }

        public decimal ID_BETEGJELL { get; set; }

        public string BIZALMAS { get; set; }

        public decimal? FI_KEZELO_BIZ { get; set; }

        public decimal? FI_EGYSEG_BIZ { get; set; }

        /// <summary>
        /// Both ID_JELCSOP and ID_JELLEMZO are nullable while IF_JELLEMZO is not, so either may be
        /// null even when IF_JELLEMZO is set.
        /// </summary>
        public decimal? ID_JELCSOP { get; set; }

        public decimal? ID_JELLEMZO { get; set; }

        public string JELCSOPNEV { get; set; }

        public string JELLEMZONEV { get; set; }
        public string KEZELONEV { get; set; }

        public string EGYSEGNEV { get; set; }
    }

}
