/*
 * Describes one row as 20 public auto-properties with no constructor or validation. In an instance
 * made with new, the two non-nullable decimals start at 0 and every other property starts as null.
 */
using System;

namespace Elojegyzes.Models.Fesz
{
        public class FeszMunkakorRec
        {
            public decimal ID_MUNKAKOR { get; set; }
            public string FI_FEOR { get; set; }
            public decimal FI_MUNKAADO { get; set; }
            public string NEV { get; set; }
            public string LEIRAS { get; set; }
            public string FEU_OSZTALY { get; set; }
            public string TEAOR { get; set; }
            public decimal? ALKALMASSAG { get; set; }
            public decimal? FI_UZEM { get; set; }
            /// <summary>
            /// ERVENYES_E and ERVENYES_V are independent nullable dates, and nothing here requires
            /// one to precede the other.
            /// </summary>
            public DateTime? ERVENYES_E { get; set; }
            public DateTime? ERVENYES_V { get; set; }
            /// <summary>
            /// PROTOKOLL holds raw bytes and stays null unless it is assigned.
            /// </summary>
            public byte[] PROTOKOLL { get; set; }
            public string KATEGORIA { get; set; }
            public string FI_MUNKAIDO { get; set; }
            public string FI_MUSZAK { get; set; }
            public string FI_TULORA { get; set; }
            public string FI_PSZICH { get; set; }
            public string FI_VGZES_MODJA { get; set; }
            public string FI_FIZIKAI { get; set; }
            public decimal? SAP_STELL { get; set; }
        }
}
