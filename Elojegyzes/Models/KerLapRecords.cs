namespace Elojegyzes.Models
{
    /// <summary>
    /// Head of a laboratory or radiology request sheet as DiagnosticService reads it: the patient
    /// (PATIENT row: TAJ, patient id, name, name prefix, gender, birth, address) and the request
    /// (arrival number, daily sample number K_SORSZ, request time, referrer site and department).
    /// The sheet methods read the two halves separately or together (11, 5 or 16 values) and then
    /// set Sid, Kert_Ido and the gender texts Nem_Ne / Nem_Fi.
    /// </summary>
    public abstract record KerLapFejlec
    {
        public string Tb { get; set; }
        public string Pazon { get; set; }
        public string Nev { get; set; }
        public string Elonev { get; set; }
        /// <summary>Gender code of the patient (_NEMEK.ID_NEM).</summary>
        public string Nem { get; set; }
        public DateTime SzulDatum { get; set; }
        public string SzulHely { get; set; }
        public string Irsz { get; set; }
        public string Varos { get; set; }
        public string Utca { get; set; }
        public string Hsz { get; set; }

        public string Erekvszam { get; set; }
        /// <summary>Sample id: the request's daily number K_SORSZ as text.</summary>
        public string Sid { get; set; }
        public DateTime Kert_Ido { get; set; }
        public string BekuldoTelep { get; set; }
        public string BekuldoOsztaly { get; set; }

        /// <summary>Gender name from _NEMEK.</summary>
        public string Nem_Ne { get; set; }
        public string Nem_Fi { get; set; }

        /// <summary>Name prefix and name, for example "Dr. Kiss Anna".</summary>
        public string BetegNev => string.Join(" ", new[] { Elonev, Nev }.Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => s.Trim()));

        /// <summary>"postcode town, street number", leaving out the empty parts.</summary>
        public string Lakcim
        {
            get
            {
                string hely = string.Join(" ", new[] { Irsz, Varos }.Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => s.Trim()));
                string utca = string.Join(" ", new[] { Utca, Hsz }.Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => s.Trim()));
                return string.Join(", ", new[] { hely, utca }.Where(s => s != ""));
            }
        }

        /// <summary>Referrer site and department, for example "Kórház - Belgyógyászat".</summary>
        public string Bekuldo => string.Join(" - ", new[] { BekuldoTelep, BekuldoOsztaly }.Where(s => !string.IsNullOrWhiteSpace(s)));

        protected void SetBeteg(string tb, string pazon, string nev, string elonev, string nem, DateTime szulDatum, string szulHely, string irsz, string varos, string utca, string hsz)
        {
            Tb = tb; Pazon = pazon; Nev = nev; Elonev = elonev; Nem = nem; SzulDatum = szulDatum; SzulHely = szulHely;
            Irsz = irsz; Varos = varos; Utca = utca; Hsz = hsz;
        }

        protected void SetKeres(string erekvszam, decimal k_sorsz, DateTime kertIdo, string bekuldoTelep, string bekuldoOsztaly)
        {
            Erekvszam = erekvszam; Sid = k_sorsz.ToString(); Kert_Ido = kertIdo; BekuldoTelep = bekuldoTelep; BekuldoOsztaly = bekuldoOsztaly;
        }
    }

    /// <summary>
    /// Head of the radiology request sheet (see KerLapFejlec).
    /// </summary>
    public record RtgKerVizsg : KerLapFejlec
    {
        public RtgKerVizsg(string tb, string pazon, string nev, string elonev, string nem, DateTime szulDatum, string szulHely, string irsz, string varos, string utca, string hsz)
        {
            SetBeteg(tb, pazon, nev, elonev, nem, szulDatum, szulHely, irsz, varos, utca, hsz);
        }

        public RtgKerVizsg(string erekvszam, decimal k_sorsz, DateTime kertIdo, string kerte, string osztaly)
        {
            SetKeres(erekvszam, k_sorsz, kertIdo, kerte, osztaly);
        }

        public RtgKerVizsg(string tb, string pazon, string nev, string elonev, string nem, DateTime szulDatum, string szulHely, string irsz, string varos, string utca, string hsz,
            string erekvszam, decimal k_sorsz, DateTime kertIdo, string kerte, string osztaly)
        {
            SetBeteg(tb, pazon, nev, elonev, nem, szulDatum, szulHely, irsz, varos, utca, hsz);
            SetKeres(erekvszam, k_sorsz, kertIdo, kerte, osztaly);
        }
    }

    /// <summary>
    /// One requested laboratory row: daily number, request time, the names of the requested tests
    /// (REQUEST rows: test or test group name), and the test group of the request (name, and its
    /// id or name). Vizsgalat_I_S is the names joined with ", ", set by the sheet methods.
    /// </summary>
    public record LabKerVizsgalatok(
        decimal K_sorsz,
        DateTime Keres_Datum,
        List<string> Vizsgalat_I,
        string Csoport,
        string CsoportKod
    )
    {
        public string Vizsgalat_I_S { get; set; }
    }

    /// <summary>
    /// Code-list value as the sheet methods read it: code, value and row type (the gender and the
    /// unit name put the same text in all three).
    /// </summary>
    public record KodSzotarRec(string Kod, string Ertek, string Sortyp);

    /// <summary>
    /// A single looked-up text, for example the requesting doctor's name.
    /// </summary>
    public record KodSzotarRec1(string Ertek);
}
