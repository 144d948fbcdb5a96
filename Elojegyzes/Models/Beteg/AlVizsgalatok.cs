/*
 * Plain data holder for one examination row, with no LinqToDB mapping attributes; every member is
 * nullable except Nap, which stays zero when unset.
 */
using LinqToDB;
using LinqToDB.Mapping;

namespace Elojegyzes.Models.Beteg {
    public class AlVizsgalatok {
        public decimal? ID_KOT_VIZSG { get; set; }
        public string? KOD { get; set; }
        public string? KOD1 { get; set; }
        public string? NEV { get; set; }
        public string? ERVENYES { get; set; }
        public string? Tipus { get; set; }
        public decimal Nap { get; set; }
        public string? Idegen_Kod { get; set; }
        public string? Seged { get; set; }
    }
}
