/*
 * Holds eight non-nullable values and two strings with no constructor. Unset numeric fields are
 * therefore 0, Datum_e is DateTime.MinValue and the strings are null.
 */
using System;

namespace Elojegyzes.Models.Fesz
{
    public class FeszNewHistVizsgalat
    {
        public decimal Id_vizsgalat { get; set; }
        public decimal Fi_munkavallalo { get; set; }
        public decimal Fi_kezelo { get; set; }
        public decimal Fi_history { get; set; }
        public DateTime Datum_e { get; set; }
        public decimal Fi_beosztas { get; set; }
        public decimal Fi_munkakor { get; set; }
        public decimal Fi_uzem { get; set; }
        public string jogsi_temp { get; set; }
        public string Kulsos { get; set; }
    }
}
