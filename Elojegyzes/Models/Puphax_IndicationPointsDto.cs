/*
 * Holds one row; KODSZAM and JIDOKORLAT are non-nullable decimals here but decimal? in
 * Puphax_PrescriptionDrugDto, so copying from there needs a choice for null.
 */
namespace Elojegyzes.Models
{
    public class Puphax_IndicationPointsDto
    {
        public string EUTIP { get; set; }
        public decimal KODSZAM { get; set; }
        public string? PER { get; set; }
        public string? PREJEL { get; set; }
        public string LEIRAS { get; set; }
        public decimal JIDOKORLAT { get; set; }
        public int ID { get; set; }
        public decimal ID_EUPONTOK { get; set; }
    }
}
