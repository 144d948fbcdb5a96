/*
 * Pairs a decimal idTanita with a string eredmeny.
 */
namespace Elojegyzes.Models
{
    public class TanitaResultDto
    {
        public decimal idTanita { get; set; }
        public string eredmeny { get; set; }
    }
}
