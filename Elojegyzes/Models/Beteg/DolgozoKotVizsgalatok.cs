/*
 * Unmapped holder for an examination row tied to an employee; jel defaults to false and all other
 * members are nullable.
 */
using LinqToDB;
using LinqToDB.Mapping;

namespace Elojegyzes.Models.Beteg {
    public class DolgozoKotVizsgalatok {
        public decimal? ID_KOT_VIZSG { get; set; }
        public bool jel { get; set; }
        public decimal? DolgozoVizsgJelleg { get; set; }
        public string? KOD { get; set; }
        public string? NEV { get; set; }
        public string? ERVENYES { get; set; }
        public string? Tipus { get; set; }
        /// <summary>
        /// Nap is nullable here, unlike in AlVizsgalatok and FoVizsgalatok, so a missing value
        /// stays null instead of zero.
        /// </summary>
        public decimal? Nap { get; set; }
        public string? Idegen_Kod { get; set; }
        public string? Seged { get; set; }
    }
}
