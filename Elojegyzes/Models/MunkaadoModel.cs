/*
 * Mutable holder of contract and address fields; nullable annotations mark the strings that may be
 * absent, while Irsz, Varos and Cim are declared non-nullable.
 */
using System;

namespace Elojegyzes.Models
{
    public class MunkaadoModel
    {
        public string? MunkaadoNeve { get; set; }
        /// <summary>
        /// SzerzKezd and SzerzVege are not compared here; an unassigned one stays
        /// DateTime.MinValue.
        /// </summary>
        public DateTime SzerzKezd { get; set; }
        public DateTime SzerzVege { get; set; }
        public string Irsz { get; set; }
        public string Varos { get; set; }
        public string Cim { get; set; }
        public string? Adoszam { get; set; }
        public string? Cegjegyzek { get; set; }
        public string? Vezeto { get; set; }
        public string? Ugyint { get; set; }
        public string? Email { get; set; }
        public string? Archiv { get; set; }
    }
}
