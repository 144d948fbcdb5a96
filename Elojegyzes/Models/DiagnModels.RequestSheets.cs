namespace Elojegyzes.Models
{
    /// <summary>
    /// DiagnosticService.KorabbiVizskers fills the list rows with an object initializer under these
    /// names. Where a name means a positional member it writes that member (Id → Id_Vizsker,
    /// Mintavetel → MintaDatum, Egyseg / Egyseg_Id → the diagnostic unit, Kerelem_Allapot → Minta_Ok,
    /// Kezelo → KeroOrv, SampleId → K_sorsz); the others are kept here.
    /// </summary>
    public partial record KorabbiVizskerVizsgk
    {
        public KorabbiVizskerVizsgk() : this(0, null, null, null, null, null, null, null, null, null, null, null, null) { }

        public decimal Id { get => Id_Vizsker; init => Id_Vizsker = value; }
        public DateTime? Mintavetel { get => MintaDatum; init => MintaDatum = value; }
        public string Egyseg { get => DiagnOsztNev; init => DiagnOsztNev = value; }
        public decimal? Egyseg_Id { get => Id_Egyseg; init => Id_Egyseg = value; }
        public string Kerelem_Allapot { get => Minta_Ok; init => Minta_Ok = value; }
        public string Kezelo { get => KeroOrv; init => KeroOrv = value; }
        public decimal? SampleId { get => K_sorsz; init => K_sorsz = value; }

        public decimal? Id_Hist_Kert { get; init; }
        public DateTime? Keres_Datum { get; init; }
        /// <summary>Reporting code (JELENTOKOD) of the diagnostic unit.</summary>
        public string Intezet { get; init; }
        public string Fi_Jarterkat { get; init; }
        /// <summary>Status text of Minta_Ok ("Kérés", "Lelet", "Törölt").</summary>
        public string Kerelem_Allapot_Nev { get; init; }
        public decimal? Kezelo_Id { get; init; }
    }

    /// <summary>
    /// The laboratory request sheet head (KerLapFejlec) is built as LabKerVizsg by the sheet
    /// methods; the list items keep the positional Megnevezes / RovNev.
    /// </summary>
    public partial record LabKerVizsg : KerLapFejlec
    {
        public LabKerVizsg(string tb, string pazon, string nev, string elonev, string nem, DateTime szulDatum, string szulHely, string irsz, string varos, string utca, string hsz)
            : this((string)null, (string)null)
        {
            SetBeteg(tb, pazon, nev, elonev, nem, szulDatum, szulHely, irsz, varos, utca, hsz);
        }

        public LabKerVizsg(string erekvszam, decimal k_sorsz, DateTime kertIdo, string bekuldoTelep, string bekuldoOsztaly)
            : this((string)null, (string)null)
        {
            SetKeres(erekvszam, k_sorsz, kertIdo, bekuldoTelep, bekuldoOsztaly);
        }

        public LabKerVizsg(string tb, string pazon, string nev, string elonev, string nem, DateTime szulDatum, string szulHely, string irsz, string varos, string utca, string hsz,
            string erekvszam, decimal k_sorsz, DateTime kertIdo, string bekuldoTelep, string bekuldoOsztaly)
            : this((string)null, (string)null)
        {
            SetBeteg(tb, pazon, nev, elonev, nem, szulDatum, szulHely, irsz, varos, utca, hsz);
            SetKeres(erekvszam, k_sorsz, kertIdo, bekuldoTelep, bekuldoOsztaly);
        }
    }

    /// <summary>
    /// Laboratory request sheet from DiagnosticService: head, requested rows, diagnostic unit and
    /// requesting doctor. Each requested test name becomes one Vizsgalatok item (name, test group);
    /// repeated pairs are kept once.
    /// </summary>
    public partial class LabKerModel
    {
        public LabKerModel() { }

        public LabKerModel(LabKerVizsg kerlap, List<LabKerVizsgalatok> vizsgalatok, KodSzotarRec egysegnev, KodSzotarRec1 kezelonev)
        {
            Kerlap = kerlap;
            KertVizsgalatok = vizsgalatok;
            Beteg = new LabKerBeteg(kerlap.BetegNev, kerlap.Tb, kerlap.Lakcim, kerlap.SzulDatum, null);
            KerDatum = kerlap.Kert_Ido;
            Bekuldo = kerlap.Bekuldo;
            KerOrvos = kezelonev?.Ertek;
            Egyseg = egysegnev?.Ertek;
            Vizsgalatok = (vizsgalatok ?? new List<LabKerVizsgalatok>())
                .SelectMany(v => (v.Vizsgalat_I ?? new List<string>()).Select(n => new LabKerVizsg(n, v.Csoport)))
                .Distinct()
                .ToList();
        }

        /// <summary>Sheet head: patient, sample id, request time, referrer, gender text.</summary>
        public LabKerVizsg Kerlap { get; set; }
        /// <summary>The requested rows as read.</summary>
        public List<LabKerVizsgalatok> KertVizsgalatok { get; set; }
        /// <summary>Diagnostic (laboratory) unit of the request.</summary>
        public string Egyseg { get; set; }
    }

    /// <summary>
    /// One requested radiology row as DiagnosticService reads it: daily number, request and issue
    /// time, requested examination codes (KER_IDO rows), and for the 8-value form the requesting
    /// event with its specialty code and arrival. Egyedi carries the codes joined with ", ".
    /// </summary>
    public partial record RtgKertVizsg
    {
        public RtgKertVizsg(decimal k_sorsz, DateTime keres_Datum, DateTime? kiadas_Datum, List<string> vizsgalat_I, List<string> vizsgalat_I_1)
            : this(k_sorsz, keres_Datum, kiadas_Datum, vizsgalat_I, vizsgalat_I_1, null, "", "")
        {
        }

        public RtgKertVizsg(decimal k_sorsz, DateTime keres_Datum, DateTime? kiadas_Datum, List<string> vizsgalat_I, List<string> vizsgalat_I_1,
            decimal? id_History_Kert, string szak_Kod, string var_Erk)
            : this(string.Join(", ", vizsgalat_I ?? new List<string>()), (string)null)
        {
            K_sorsz = k_sorsz;
            Keres_Datum = keres_Datum;
            Kiadas_Datum = kiadas_Datum;
            Vizsgalat_I = vizsgalat_I ?? new List<string>();
            Vizsgalat_I_1 = vizsgalat_I_1 ?? new List<string>();
            Id_History_Kert = id_History_Kert;
            Szak_Kod = szak_Kod;
            Var_Erk = var_Erk;
        }

        public decimal K_sorsz { get; set; }
        public DateTime Keres_Datum { get; set; }
        public DateTime? Kiadas_Datum { get; set; }
        public List<string> Vizsgalat_I { get; set; }
        public List<string> Vizsgalat_I_1 { get; set; }
        /// <summary>Vizsgalat_I joined with ", ", set by the sheet methods.</summary>
        public string Vizsgalat_I_S { get; set; }
        public decimal? Id_History_Kert { get; set; }
        public string Szak_Kod { get; set; }
        public string Var_Erk { get; set; }
    }

    /// <summary>
    /// The sheet methods build the diagnosis as one text "name (code)"; it is split back into the
    /// two members at the last " (".
    /// </summary>
    public partial record RtgKerBnokVizsg
    {
        public RtgKerBnokVizsg(string kerPar)
            : this(BnoKodOf(kerPar), BnoNevOf(kerPar))
        {
        }

        private static int KodKezdet(string kerPar)
        {
            if (kerPar == null || !kerPar.EndsWith(")")) return -1;
            return kerPar.LastIndexOf(" (", StringComparison.Ordinal);
        }

        private static string BnoKodOf(string kerPar)
        {
            int i = KodKezdet(kerPar);
            return i < 0 ? "" : kerPar.Substring(i + 2, kerPar.Length - i - 3);
        }

        private static string BnoNevOf(string kerPar)
        {
            int i = KodKezdet(kerPar);
            return i < 0 ? kerPar : kerPar.Substring(0, i);
        }
    }

    /// <summary>
    /// Radiology request sheet from DiagnosticService: head, diagnoses, requested rows, diagnostic
    /// unit, request text and requesting doctor.
    /// </summary>
    public partial class RtgKerModel
    {
        public RtgKerModel() { }

        public RtgKerModel(RtgKerVizsg kerlap, List<RtgKerBnokVizsg> bnoKodok, List<RtgKertVizsg> vizsgalatok, KodSzotarRec egysegnev, string vizsgMegj, KodSzotarRec1 kezelonev)
        {
            Kerlap = kerlap;
            Beteg = new RtgKerBeteg(kerlap.BetegNev, kerlap.Tb, kerlap.Lakcim, kerlap.SzulDatum, null, null);
            KerDatum = kerlap.Kert_Ido;
            Bekuldo = kerlap.Bekuldo;
            KerOrvos = kezelonev?.Ertek;
            BnoKodok = bnoKodok;
            Vizsgalatok = vizsgalatok;
            Egyseg = egysegnev?.Ertek;
            VizsgMegj = vizsgMegj;
        }

        /// <summary>Sheet head: patient, sample id, request time, referrer, gender text.</summary>
        public RtgKerVizsg Kerlap { get; set; }
        /// <summary>Diagnostic (radiology) unit of the request.</summary>
        public string Egyseg { get; set; }
    }
}
