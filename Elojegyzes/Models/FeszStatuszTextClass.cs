/*
 * Describes one set of thirteen values keyed by IF_VIZSGALAT twice: as a positional record with
 * init-only properties, and as a class with settable properties that can be filled one at a time.
 */
namespace Elojegyzes.Models
{
    public record FeszStatuszTextRec(decimal IF_VIZSGALAT, string Panasz, string Bor, string Mirigy, string Csont, string Szaj, string Fogazat, string Tudo,
        string Sziv, string Errendszer, string Has, string Ideg, string Kieg);

    /// <summary>
    /// This class has only the implicit parameterless constructor, so each string stays null until
    /// it is assigned.
    /// </summary>
    public class FeszStatuszTextClass
    {
        public decimal IF_VIZSGALAT { get; set; }
        public string Panasz { get; set; }
        public string Bor { get; set; }
        public string Mirigy { get; set; }
        public string Csont { get; set; }
        public string Szaj { get; set; }
        public string Fogazat { get; set; }
        public string Tudo { get; set; }
        public string Sziv { get; set; }
        public string Errendszer { get; set; }
        public string Has { get; set; }
        public string Ideg { get; set; }
        public string Kieg { get; set; }
    }
}
