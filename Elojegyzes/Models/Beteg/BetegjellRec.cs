/*
 * Property-only model for one betegjell entry, holding key values, a date, note text,
 * confidentiality fields and status strings, with no logic of its own.
 */
using System;

namespace Elojegyzes.Models.Beteg
{
    public class BetegjellRec
    {
        public decimal IF_BETEG { get; set; }

        public decimal IF_JELLEMZO { get; set; }

        /// <summary>
        /// Nullable, so a missing date stays null, while MODDATUM falls back to DateTime.MinValue
        /// when never assigned.
        /// </summary>
        public DateTime? JELLEMDATUM { get; set; }

        public string JELLEMMEGJ { get; set; }

        public decimal FI_KEZELO { get; set; }

        public DateTime MODDATUM { get; set; }

        public decimal ID_BETEGJELL { get; set; }

        public string BIZALMAS { get; set; }

        public decimal? FI_KEZELO_BIZ { get; set; }

        public decimal? FI_EGYSEG_BIZ { get; set; }

        public string AKTIV { get; set; }
        public string KORABBI_HASZN { get; set; }
        public string MIOTA_ABBA { get; set; }

    }
}
