namespace Elojegyzes.Models.Fesz;

/// <summary>
/// The family history of a worker as stored on FE_MUNKAVALLALO: one seven-character I/N flag
/// string per relative (father, mother, siblings, wider family) and one I/N death flag each.
/// </summary>
public record FeCsaladiAnamnezis(
    string Apa,
    string Anya,
    string Testver,
    string ApaHalott,
    string AnyaHalott,
    string TestverHalott,
    string AnamnMegj,
    string Csalad,
    string CsaladHalott,
    decimal Id_munkavallalo,
    decimal Fi_beteg,
    string Nev);

/// <summary>
/// One relative's row of the family history form: seven disease flags (Value1..Value7) and the
/// death flag (Value8). The worker id and the remark are read from the first row.
/// </summary>
public class CsaladiAnamnezisProperties
{
    public decimal id_munkavallalo { get; set; }
    public bool Value1 { get; set; }
    public bool Value2 { get; set; }
    public bool Value3 { get; set; }
    public bool Value4 { get; set; }
    public bool Value5 { get; set; }
    public bool Value6 { get; set; }
    public bool Value7 { get; set; }
    public bool Value8 { get; set; }
    public string AnamnMegj { get; set; }
}
