/*
 * Declares two plain data holders: an immutable positional record for one row of form settings,
 * and a mutable class whose constructor copies its four arguments into settable properties.
 */
using Newtonsoft.Json;
using System;


namespace Elojegyzes.Models
{
    /// <summary>
    /// Record equality compares all nineteen positional values; the nullable int members may be
    /// null.
    /// </summary>
    public record EgysegSelectFormsH(bool Jel, string Id_egyseg, string filenev, string szoveg, string tipusnev, int tipusid, int? mt, int? mb, int? ml, int? mr, int? paperW, int? paperH, string lathato, string tech, string oriont, DateTime ervenyes, string verzio, int? fi_header, int? fi_footer);

    public class NyomtatvanyTipus
    {
        /// <summary>
        /// Parameters share the property names, so this. is needed, or each assignment would write
        /// the parameter back to itself.
        /// </summary>
        public NyomtatvanyTipus(string Szoveg, string Tipus, string Szures, int Id)
        {
            this.Szoveg = Szoveg;
            this.Tipus = Tipus;
            this.Szures = Szures;
            this.Id = Id;
        }

        public string Szoveg { get; set; }
        public string Tipus { get; set; }
        public string Szures { get; set; }
        public int Id { get; set; }
    }

}
