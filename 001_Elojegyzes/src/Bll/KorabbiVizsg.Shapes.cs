namespace Elojegyzes.Bll;

/// <summary>
/// The worker row of the previous-exam list as FESZService.GetKorabbiVizsgTextList builds it:
/// worker id (kept in Id_Vizsgalat), name, workplace and its kind, lot number (or the "not known"
/// value of the linked sheet), postcode, town and carding area.
/// </summary>
public partial record KorabbiVizsgTRec
{
    public KorabbiVizsgTRec(decimal Id_munkavallalo, string Nev, string Munkahely, string Munkahely_tipus, string Hrsz,
        string Irsz, string Varos, string Terul_kartonoz)
        : this(Id_munkavallalo, null, null, null)
    {
        this.Nev = Nev;
        this.Munkahely = Munkahely;
        this.Munkahely_tipus = Munkahely_tipus;
        this.Hrsz = Hrsz;
        this.Irsz = Irsz;
        this.Varos = Varos;
        this.Terul_kartonoz = Terul_kartonoz;
    }

    public string Nev { get; init; }
    public string Munkahely { get; init; }
    public string Munkahely_tipus { get; init; }
    public string Hrsz { get; init; }
    public string Irsz { get; init; }
    public string Varos { get; init; }
    public string Terul_kartonoz { get; init; }
}

/// <summary>
/// The previous-exam header as FESZService.GetKorabbiVizsgText reads it from the unit's BNO link
/// row: patient, diagnosis and the user's report; the exam text fields stay empty.
/// </summary>
public partial record KorabbiVizsgText
{
    public KorabbiVizsgText(decimal? Fi_beteg, decimal? Fi_diagnozis, string Felh_bejelent)
        : this(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
            null, null, null, null, null)
    {
        this.Fi_beteg = Fi_beteg;
        this.Fi_diagnozis = Fi_diagnozis;
        this.Felh_bejelent = Felh_bejelent;
    }

    public decimal? Fi_beteg { get; init; }
    public decimal? Fi_diagnozis { get; init; }
    public string Felh_bejelent { get; init; }
}
