/*
 * Holds a ForgalmiTipus list and a ForgalmiJelleg list, both starting empty rather than null.
 */
namespace Elojegyzes.Models.Lists
{
    public class ForgaliJeletes
    {
        public List<ForgalmiTipus> forgalmiTipus { get; set; } = new List<ForgalmiTipus>();
        public List<ForgalmiJelleg> forgalmiJelleg { get; set; } = new List<ForgalmiJelleg>();
    }
}
