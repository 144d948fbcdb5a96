/*
 * Record bundling a BetegRec with four entity lists; each member is nullable and starts null.
 * Equality compares list references, not contents.
 */
using Elojegyzes.Data.Entities;

namespace Elojegyzes.Models
{
    public record PrevEsemenyClass
    {
        public List<PrevEsemHistDokRec>? histDok { get; set; }
        public List<PrevEsemDiagRec>? bnoList { get; set; }
        public List<PrevEsemBeavRec>? oenoList { get; set; }
        public BetegRec? betegRec { get; set; }
        public List<RecetToEsemneny>? recptek { get; set; }
    }
}
