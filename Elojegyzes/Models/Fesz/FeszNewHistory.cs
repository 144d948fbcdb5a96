/*
 * Of its twelve properties, only FI_KEZELOORVOS, FI_NOVER and the two strings can be null. The
 * rest default to 0 or DateTime.MinValue until they are set.
 */
using System;

namespace Elojegyzes.Models.Fesz
{
    public class FeszNewHistory
    {
        public decimal Id_history { get; set; }
        public decimal FI_BETEG { get; set; }
        public decimal FI_EGYSEG { get; set; }
        public decimal? FI_KEZELOORVOS { get; set; }
        public decimal FI_FELVIVO { get; set; }
        public string HISTTIPUS { get; set; }
        public string HISTLEZARVA { get; set; }
        public decimal FI_KEZELO { get; set; }
        public DateTime MODDATUM { get; set; }
        public DateTime ERKEZESIDO { get; set; }
        public decimal FI_MODOSITO { get; set; }
        public decimal? FI_NOVER { get; set; }
    }
}
