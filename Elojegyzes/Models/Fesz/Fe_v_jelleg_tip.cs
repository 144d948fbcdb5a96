/*
 * Holds three string properties; the empty constructor lets callers create an instance, then set
 * each property.
 */
namespace Elojegyzes.Models.Fesz
{
    public class Fe_v_jelleg_tip
    {
        public string KOD { get; set; }
        public string NEV { get; set; }
        public string ERVENYES { get; set; }
        public Fe_v_jelleg_tip()
        {
        }
    }
}
