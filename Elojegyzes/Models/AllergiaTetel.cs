/*
 * Mutable item holding decimal If_beteg, If_allergia and FiKezelo values, a Moddatum timestamp and
 * an Allergia string, all filled by the constructor and writable afterwards.
 */
using System;

namespace Elojegyzes.Models
{
    public class AllergiaTetel
    {
        public AllergiaTetel(decimal If_beteg, decimal If_allergia, decimal FiKezelo, DateTime Moddatum, string Allergia)
        {
            this.If_beteg = If_beteg;
            this.If_allergia = If_allergia;
            this.FiKezelo = FiKezelo;
            this.Moddatum = Moddatum;
            this.Allergia = Allergia;
        }

        public decimal If_beteg { get; set; }
        public decimal If_allergia { get; set; }
        public decimal FiKezelo { get; set; }
        /// <summary>
        /// DateTime is a value type, so Moddatum cannot be null and always holds some date.
        /// </summary>
        public DateTime Moddatum { get; set; }
        public string Allergia { get; set; }
    }
}
