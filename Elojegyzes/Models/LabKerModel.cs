/*
 * Mutable holder combining a LabKerBeteg record, a KerDatum timestamp, several strings and a list
 * of LabKerVizsg records; the class is partial, so members can also be declared in other partial
 * parts.
 */
namespace Elojegyzes.Models
{
    public partial class LabKerModel
    {
        public LabKerBeteg Beteg { get; set; }
        public string KerBno { get; set; }
        public DateTime KerDatum { get; set; }
        public string Bekuldo { get; set; }
        public string KerOrvos { get; set; }
        /// <summary>
        /// Not initialized here, so it stays null until a caller assigns a list.
        /// </summary>
        public List<LabKerVizsg> Vizsgalatok { get; set; }
        public string VizsgMegj { get; set; }
        public string JarterKat { get; set; }
        public string BekNaplo { get; set; }
        public string MintaTipus { get; set; }
        public string MintaDatum { get; set; }
    }
}
