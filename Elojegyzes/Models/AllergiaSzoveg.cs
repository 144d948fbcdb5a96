/*
 * Mutable holder for a decimal If_beteg, the byte arrays Szoveg and SzovegNew, and the strings
 * Tipus and CRYPT, all filled by the constructor.
 */
namespace Elojegyzes.Models
{
    public class AllergiaSzoveg
    {
        public AllergiaSzoveg(decimal If_beteg, byte[] Szoveg, byte[] SzovegNew, string Tipus, string CRYPT)
        {
            this.If_beteg = If_beteg;
            // The arrays are stored by reference, so changes made through the caller's array also
            // show here.
            this.Szoveg = Szoveg;
            this.SzovegNew = SzovegNew;
            this.Tipus = Tipus;
            this.CRYPT = CRYPT;
        }

        public decimal If_beteg { get; set; }
        public byte[] Szoveg { get; set; }
        public byte[] SzovegNew { get; set; }
        public string Tipus { get; set; }
        public string CRYPT { get; set; }
    }
}
