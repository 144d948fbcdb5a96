/*
 * Mutable class holding kezeloKarb, EgysegId and Kezelonev through settable properties.
 */
namespace Elojegyzes.Bll
{
    public class Kezelo_C
    {
        public KezeloKarbCRec kezeloKarb { get; set; }

        public decimal EgysegId { get; set; }

        public string Kezelonev { get; set; }
    }
}
