/*
 * Constructor-filled holder pairing a decimal Id_egyseg and an Egysegnev string with an optional
 * Idopont date and time.
 */
using System;

namespace Elojegyzes.Models
{
    public class SzabadIdopomtClass
    {

        public SzabadIdopomtClass(decimal Id_egyseg, string Egysegnev, DateTime? Idopont)
        {
            this.Id_egyseg = Id_egyseg;
            this.Egysegnev = Egysegnev;
            this.Idopont = Idopont;
        }

        public decimal Id_egyseg { get; set; }
        public string Egysegnev { get; set; }
        /// <summary>
        /// Nullable, so an instance can exist without a time value.
        /// </summary>
        public DateTime? Idopont { get; set; }
    }
}
