/*
 * Int ID and Pontszam read 0 when unset; the text fields and TamogatasMerteke are nullable and
 * stay null until assigned.
 */
namespace Elojegyzes.Models
{
    public class Puphax_EUPontokDto
    {
        public int ID { get; set; }
        public int Pontszam { get; set; }
        public string? Perjelzes { get; set; }
        public string? Feliras { get; set; }
        public string? Megjegyzes { get; set; }
        public string? EuIndikacio_Leiras { get; set; }
        public int? TamogatasMerteke { get; set; }
    }
}
