/*
 * Declares two partial data types with no logic: a record of two strings, and a mutable class
 * bundling a RtgKerBeteg, a date, two lists and several strings.
 */
namespace Elojegyzes.Models;

public partial record RtgKerBnokVizsg(string BnoKod, string BnoNev);

public partial class RtgKerModel
{
    public RtgKerBeteg Beteg { get; set; }
    public DateTime KerDatum { get; set; }
    public string Bekuldo { get; set; }
    public string KerOrvos { get; set; }

    /// <summary>
    /// These lists are not initialized here, so each stays null until a caller assigns it.
    /// </summary>
    public List<RtgKerBnokVizsg> BnoKodok { get; set; }
    public List<RtgKertVizsg> Vizsgalatok { get; set; }

    public string VizsgMegj { get; set; }
    public string JarterKat { get; set; }
    public string BekNaplo { get; set; }

    public string MunkaadoNev { get; set; }

    public decimal Id_vizsker { get; set; }
    public string Kero_kod { get; set; }
    public string Torzsszam { get; set; }
}
