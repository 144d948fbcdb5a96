
/*
 * Groups a KulsoAllomanyok list with one BetegId; the empty constructor leaves klist null.
 */
namespace Elojegyzes.Models
{
    public class KAllomany
    {
        public List<KulsoAllomanyok> klist { get; set; }
        public decimal BetegId { get; set; }
        public KAllomany()
        {

        }
    }
}
