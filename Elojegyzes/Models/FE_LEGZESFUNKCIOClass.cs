/*
 * Holds one record: a decimal identifier and three string properties, all publicly settable
 * without validation.
 */
namespace Elojegyzes.Models
{
    public class FE_LEGZESFUNKCIOClass
    {
        public decimal ID_LEGZESFUNKCIO { get; set; }
        public string MEGNEV { get; set; }
        public string KOD { get; set; }
        public string ARCHIV { get; set; }
    }
}
