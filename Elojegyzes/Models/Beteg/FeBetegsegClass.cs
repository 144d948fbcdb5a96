/*
 * Holds betegseg data in several shapes: a mutable class, positional records for the item and its
 * BNO entries, a wrapper nesting one item with a BNO list, a slimmer record and a document holder.
 */
using System;
using System.Collections.Generic;

namespace Elojegyzes.Models.Beteg
{
    public class FeBetegsegClass
    {
        /// <summary>
        /// Assigns all eight arguments to the matching lowercase properties, so positional callers
        /// must follow this parameter order, which differs from the property order below.
        /// </summary>
        public FeBetegsegClass(decimal Id_betegseg, decimal Fi_munkavallalo, string Jelleg, byte[] Leiras, string Munkavallalo, string Jellegnev, string Crypt, string Szoveg)
        {
            this.id_betegseg = Id_betegseg;
            this.fi_munkavallalo = Fi_munkavallalo;
            this.jelleg= Jelleg;
            this.leiras = Leiras;
            this.munkavallalo= Munkavallalo;
            this.jellegnev=Jellegnev;
            this.crypt = Crypt;
            this.szoveg = Szoveg;
        }
        public decimal id_betegseg { get; set; }
        public decimal fi_munkavallalo { get; set; }
        public string jellegnev { get; set; }
        public byte[] leiras { get; set; }
        public string jelleg { get; set; }
        public string munkavallalo { get; set; }
        public string crypt { get; set; }
        public string szoveg { get; set; }
    }


    /// <summary>
    /// Record equality compares Leiras by array reference, so two instances whose Leiras arrays
    /// hold identical bytes are unequal.
    /// </summary>
    public record FeBetegseg(decimal Id_betegseg, decimal Fi_munkavallalo, string Jelleg, byte[] Leiras, string Munkavallalo, string Jellegnev);

    
    public record FeBetegsegBno(decimal Id_betegseg_bno, decimal Fi_betegseg, decimal Fi_bno, DateTime? Datum, string Bnokod, string Bnonev); 

    public class FeBetegsegekClass
    {
        public FeBetegsegek feBetegsegek { get; set; }

        public class FeBetegsegek
        {
            public FeBetegseg feBetegseg { get; set; }
            /// <summary>
            /// Has no initializer, so this list is null until assigned.
            /// </summary>
            public List<FeBetegsegBno> feBetegsegBnos { get; set; }
        }
    }

    /// <summary>
    /// Lerias is a string here, not a byte array.
    /// </summary>
    public record FeBetegsegRec(decimal Id_betegseg, decimal Fi_munkavallalo, string Jelleg, string Lerias);

    public class Doksik
    {
        public decimal Id_histdokumentum { get; set; }
        public byte[] Szoveg { get; set; }
        public string crypt { get; set; }
    }
}
