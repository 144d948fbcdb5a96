/*
 * Narrower shape for saving a betegjell entry, which drops IF_BETEG, FI_KEZELO, MODDATUM and both
 * _BIZ fields and adds ID_DOLGOZO.
 */
using System;

namespace Elojegyzes.Models.Beteg
{
    public class BetegjellSaveRec
    {
        public decimal? ID_DOLGOZO { get; set; }

        public decimal? IF_JELLEMZO { get; set; }

        public DateTime? JELLEMDATUM { get; set; }

        public string JELLEMMEGJ { get; set; }

        public string BIZALMAS { get; set; }

        /// <summary>
        /// Typed int here but decimal in BetegjellRec, so copying between the two needs a
        /// conversion.
        /// </summary>
        public int ID_BETEGJELL { get; set; }

        public string AKTIV { get; set; }
        public string KORABBI_HASZN { get; set; }
        public string MIOTA_ABBA { get; set; }
    }
}
