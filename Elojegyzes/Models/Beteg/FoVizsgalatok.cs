/*
 * Unmapped holder for a top-level examination row; jel defaults to false and Nap to zero, the only
 * members that are not nullable.
 */
using LinqToDB;
using LinqToDB.Mapping;

namespace Elojegyzes.Models.Beteg {
    public class FoVizsgalatok {
        public string? KOD { get; set; }
        public string? NEV { get; set; }
        public string? ERVENYES { get; set; }
        public string? Tipus { get; set; }
        public decimal Nap { get; set; }
        public string? Idegen_Kod { get; set; }
        public string? Seged { get; set; }
        public bool jel { get; set; }
    }
}
