/*
 * Holds one row with an int Id and text labels; Min_Age, Max_Age, Order, Nem and Oldalisag are
 * nullable, so an absent value stays distinct from zero.
 */
namespace Elojegyzes.Models
{
    public class LifespanAgeDto
    {
        public int Id { get; set; }
        public string Lifespan { get; set; }
        public int? Min_Age { get; set; }
        public int? Max_Age { get; set; }
        public string Category { get; set; }
        public int? Order{ get; set; }
        public int? Nem { get; set; }
        public int? Oldalisag { get; set; }
        public string ISO { get; set; }
        public string ISOName { get; set; }

    }
}
