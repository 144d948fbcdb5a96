/*
 * Two shapes for sablon texts: full byte content by ID, and a content-free list entry.
 */
namespace Elojegyzes.Models.Beteg
{
    public class SablonSzovegClass
    {
        public decimal ID_SZOVEG { get; set; }
        public byte[] SZOVEG { get; set; }
    }

    public record SablonListRec(decimal ID_SZOVEG, decimal? FI_EGYSEG, string MEGNEV, string S_TIPUS);
}
