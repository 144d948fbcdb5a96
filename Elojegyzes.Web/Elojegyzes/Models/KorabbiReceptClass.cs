/*
 * Plain data holder grouping a nullable id, two decimals, a flag and a list of KorabbiReceptekRec
 * records.
 */
namespace Elojegyzes.Models
{
    public class KorabbiReceptClass
    {
        public int? esemeny_id { get; set; }
        public decimal history { get; set; }
        public decimal beteg { get; set; }
        public bool LezartEsemeny { get; set; }
        /// <summary>
        /// Starts empty rather than null, so callers can add items without creating the list first.
        /// </summary>
        public List<KorabbiReceptekRec> korabbiReceptekRecs { get; set; } = [];
    }
}
