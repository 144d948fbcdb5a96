/*
 * Holds five values in settable auto-properties. All five are filled by a single constructor that
 * takes them in property order, and there is no parameterless constructor.
 */
using System;

namespace Elojegyzes.Models
{
    public class FeKepzettsegClass
    {
        public FeKepzettsegClass(decimal Id_kepzettseg, decimal Fi_munkavallalo, string Jelleg, string Nev, DateTime datum)
        {
            this.Id_kepzettseg = Id_kepzettseg;
            this.Fi_munkavallalo = Fi_munkavallalo;
            this.Jelleg = Jelleg;
            this.Nev = Nev;
            // The parameter is named datum, which differs from the property Datum, so no this
            // qualifier is needed here, unlike the lines above.
            Datum = datum;
        }
        
        
        public decimal Id_kepzettseg { get; set; }
        public decimal Fi_munkavallalo { get; set; }
        public string Jelleg { get; set; }
        public string Nev { get; set; }
        public DateTime Datum { get; set; }
    }
}
