// Stand-in for the Dorlenix SOAP service: what the service keeps. Partners come as Base64 of
// UTF-8 XML rooted at <partner xmlns="https://dorlenix.hu/types">, pro-formas as <proforma> in the
// same namespace; they are checked, numbered and kept in memory for the life of the process. A
// pro-forma is NYITOTT (open) until it is cancelled (SZTORNO) or invoiced (SZAMLAZOTT); an invoice
// can be cancelled once, which issues a negative storno invoice. The reference lists (VAT rates,
// payment methods, bank accounts, service list) are the service's own settings in torzs.json.
using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Xml;
using System.Xml.Linq;

namespace Dorlenix.StandIn;

/// <summary>A refusal of the service: statusz 1 with this code and message.</summary>
public class DorlenixError(string kod, string message) : Exception(message)
{
    public string Kod { get; } = kod;
}

public record AfaRec(string Id, decimal Szazalek, string Kategoria, string Jelleg, string Zaradek);
public record FizmodRec(string Id, string Nev, string Idegennev, string Hataridotipus, int? Hatarido);
public record BankszamlaRec(int Id, string Kod, string Nev, string Szamlaszam, string Deviza, string Egysegkod);
public record SzolgaltatasRec(int Id, string KulsoAzonosito, string Kategoria, string Tetelszoveg, string IdegennyelvuSzoveg,
    string Afa, bool? Egysegaras, decimal? Egysegar, string Mee, string Szjkod, bool? Atharitott, string Kontir, string Megjegyzes);

public record Torzs(List<AfaRec> Afa, List<FizmodRec> Fizmod, List<BankszamlaRec> Bankszamla, List<SzolgaltatasRec> SzolgaltatasJegyzek)
{
    public static Torzs Load(string path) =>
        JsonSerializer.Deserialize<Torzs>(File.ReadAllText(path), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
}

public class PartnerRec
{
    public int Id;
    public string Azonosito;
    public XElement Xml;
    XElement E(string name) => Xml.Element(Store.D + name);
    public string Nev => ((string)E("nev"))?.Trim();
    public string Tipus => (string)E("tipus");
    public string Orszag => (string)E("orszag");
    public string Adoszam => (string)E("ceg")?.Element(Store.D + "adoszam");
    public string AdoszamTip => (string)E("ceg")?.Element(Store.D + "adoszam")?.Attribute("tipus");
    public string Email => E("elerhetosegek")?.Elements(Store.D + "elerhetoseg")
        .Where(x => (string)x.Element(Store.D + "tipus") == "E").Select(x => (string)x.Element(Store.D + "ertek"))
        .FirstOrDefault(x => !string.IsNullOrWhiteSpace(x));
    public string Ervenyes => (string)E("ervenyes") ?? "I";
    public bool Eszamla => (string)E("eszamla") == "I";
    public XElement SzamlazasiCim => E("cimek")?.Element(Store.D + "szamlazasi_cim");
    public string Pxml => "<?xml version=\"1.0\" encoding=\"utf-16\"?>\n" + Xml.ToString();
}

public class TetelRec
{
    public bool Illusztracio;
    public string Szoveg;
    public decimal? Mennyiseg;
    public string Mee;
    public decimal? Egysegar;
    public decimal Osszeg;
    public string Afakod;
    public decimal Afaosszeg;
}

public class ProformaRec
{
    public int Id;
    public string Azon;
    public string Statusz = "NYITOTT";
    public string Jelleg;
    public int? PartnerId;
    public string PartnerNev;
    public string VevoCim;
    public string VevoAdoszam;
    public string Deviza;
    public DateTime Szladatum, Teljdatum, Fizhatar;
    public string Fizmod;
    public string Bankszamla;
    public string Megjegyzes;
    public string Munkaszam;
    public List<TetelRec> Tetelek = new();
    public List<string> Zaradek = new();
    public decimal Netto => Tetelek.Where(t => !t.Illusztracio).Sum(t => t.Osszeg);
    public decimal Afa => Tetelek.Where(t => !t.Illusztracio).Sum(t => t.Afaosszeg);
    public decimal Brutto => Netto + Afa;
}

public class SzamlaRec
{
    public string Szamlaszam;
    public string Egyebazon;
    public bool Sztorno;
    public bool Sztornozva;
    public bool Nyomtatva;
    public bool Eszamla;
    public DateTime Kiallitas;
    public ProformaRec Proforma;
    public decimal Elojel => Sztorno ? -1 : 1;
    public decimal Egyenleg => Sztorno || Sztornozva ? 0 : Proforma.Brutto;
    public decimal Jovairhato => Sztorno || Sztornozva ? 0 : Proforma.Brutto;
}

public record NavCimRec(bool Szekhely, string Orszagkod, string Irsz, string Hely, string KozterNeve, string KozterJellege,
    string Hazszam, string Epulet, string Lepcsohaz, string Emelet, string Ajto, string Hrsz);
public record NavInfoRec(string Nev, string Adoszam, bool Ervenyes, string Rovidnev, string GazdasagiTipus, List<NavCimRec> Cimek);

public class Store(Torzs torzs)
{
    public const string Version = "Dorlenix stand-in ws_imx.v1 1.0";
    public static readonly XNamespace D = "https://dorlenix.hu/types";

    public Torzs Torzs { get; } = torzs;
    readonly object gate = new();
    readonly List<PartnerRec> partners = new();
    readonly List<ProformaRec> proformas = new();
    readonly List<SzamlaRec> szamlak = new();

    // ---------------- partners ----------------

    public PartnerRec CreatePartner(string partnerxml, string azonosito)
    {
        XElement x = Decode(partnerxml, "partner");
        var p = new PartnerRec { Xml = x, Azonosito = string.IsNullOrWhiteSpace(azonosito) ? null : azonosito.Trim() };
        if (string.IsNullOrWhiteSpace(p.Nev))
            throw new DorlenixError("P_NEV", "A partner neve kötelező.");
        if (p.Tipus != "M" && p.Tipus != "C")
            throw new DorlenixError("P_TIPUS", $"Ismeretlen partnertípus: '{p.Tipus}' (M = magánszemély, C = cég).");
        if (p.Tipus == "C" && string.IsNullOrWhiteSpace(p.Adoszam))
            throw new DorlenixError("P_ADOSZAM", "Cég partnernél az adószám kötelező.");
        lock (gate)
        {
            var same = p.Azonosito == null ? null : partners.FirstOrDefault(o => o.Azonosito == p.Azonosito);
            if (same != null)
                throw new DorlenixError("P_AZON", $"Ezzel az azonosítóval már van partner (id {same.Id}).");
            p.Id = partners.Count + 1;
            // The stored partner carries its id, as partner_get gives it back.
            x.Element(D + "id")?.Remove();
            x.AddFirst(new XElement(D + "id", p.Id));
            partners.Add(p);
            return p;
        }
    }

    public List<PartnerRec> PartnerByAzonosito(string azonosito)
    {
        lock (gate) return partners.Where(p => p.Azonosito != null && p.Azonosito == azonosito?.Trim()).ToList();
    }

    public List<PartnerRec> PartnerById(int? id)
    {
        lock (gate)
        {
            var p = partners.FirstOrDefault(p => p.Id == id)
                ?? throw new DorlenixError("P_NINCS", $"Nincs {id} azonosítójú partner.");
            return new List<PartnerRec> { p };
        }
    }

    public List<PartnerRec> PartnersByAdoszam(string tipus, string adoszam, string orszag)
    {
        string torzsszam = Torzsszam(adoszam);
        lock (gate)
            return partners.Where(p => p.Adoszam != null && Torzsszam(p.Adoszam) == torzsszam
                && (string.IsNullOrEmpty(tipus) || (p.AdoszamTip ?? "B") == tipus)
                && (string.IsNullOrEmpty(orszag) || string.IsNullOrEmpty(p.Orszag) || p.Orszag == orszag)).ToList();
    }

    /// <summary>Partners whose name contains the text, ignoring case; an empty text finds none.</summary>
    public List<PartnerRec> PartnersByNev(string nev)
    {
        if (string.IsNullOrWhiteSpace(nev))
            return new();
        lock (gate)
            return partners.Where(p => p.Nev.Contains(nev.Trim(), StringComparison.CurrentCultureIgnoreCase)).OrderBy(p => p.Nev).ToList();
    }

    public void SetEszamla(int? partnerid, string email)
    {
        if (string.IsNullOrWhiteSpace(email) || !email.Contains('@'))
            throw new DorlenixError("P_EMAIL", $"Hibás e-mail cím: '{email}'.");
        lock (gate)
        {
            var p = PartnerById(partnerid)[0];
            p.Xml.Element(D + "eszamla")?.Remove();
            var eszamla = new XElement(D + "eszamla", new XAttribute("tipus", "PDF"), new XAttribute("email", email.Trim()), "I");
            var after = p.Xml.Element(D + "azonositok") ?? p.Xml.Element(D + "elerhetosegek") ?? p.Xml.Element(D + "cimek");
            if (after != null) after.AddAfterSelf(eszamla); else p.Xml.Add(eszamla);
        }
    }

    /// <summary>
    /// A Hungarian tax number (8-digit base, optionally -VAT code-county code): the base's check
    /// digit must fit (weights 9,7,3,1,9,7,3). The name and seat come from a company partner of
    /// the same base kept here; the service has no other register.
    /// </summary>
    public NavInfoRec NavInfo(string adoszam)
    {
        string torzsszam = Torzsszam(adoszam);
        if (torzsszam == null || !CheckDigitOk(torzsszam))
            throw new DorlenixError("NAV_ADOSZAM", $"Hibás adószám: '{adoszam}'.");
        PartnerRec p;
        lock (gate) p = partners.LastOrDefault(o => o.Tipus == "C" && o.Adoszam != null && Torzsszam(o.Adoszam) == torzsszam);
        if (p == null)
            throw new DorlenixError("NAV_NINCS", $"A(z) {torzsszam} adószám nem szerepel a nyilvántartásban.");
        var cimek = new List<NavCimRec>();
        if (p.SzamlazasiCim is XElement c)
        {
            string S(string n) => (string)c.Element(D + n);
            cimek.Add(new NavCimRec(true, S("orszag"), S("iranyitoszam"), S("telepules"), S("kozterulet_neve"), S("kozterulet_jellege"),
                S("hazszam"), S("epulet"), S("lepcsohaz"), S("emelet"), S("ajto"), S("hrsz")));
        }
        string hivnev = (string)p.Xml.Element(D + "ceg")?.Element(D + "hivnev");
        return new NavInfoRec(string.IsNullOrWhiteSpace(hivnev) ? p.Nev : hivnev, p.Adoszam, p.Ervenyes == "I", p.Nev, "Gazdasági társaság", cimek);
    }

    static string Torzsszam(string adoszam)
    {
        string digits = new string((adoszam ?? "").Where(char.IsDigit).ToArray());
        return digits.Length == 8 || digits.Length == 11 ? digits[..8] : null;
    }

    static bool CheckDigitOk(string torzsszam)
    {
        int[] w = { 9, 7, 3, 1, 9, 7, 3 };
        int sum = 0;
        for (int i = 0; i < 7; i++) sum += (torzsszam[i] - '0') * w[i];
        return (10 - sum % 10) % 10 == torzsszam[7] - '0';
    }

    // ---------------- pro-formas ----------------

    public ProformaRec CreateProforma(string proformaXml)
    {
        XElement x = Decode(proformaXml, "proforma");
        string S(XElement e, string n) => ((string)e?.Element(D + n))?.Trim();
        decimal? N(XElement e, string n) => string.IsNullOrWhiteSpace(S(e, n)) ? null : XmlConvert.ToDecimal(S(e, n));
        DateTime? Dt(string n) => string.IsNullOrWhiteSpace(S(x, n)) ? null : XmlConvert.ToDateTime(S(x, n), XmlDateTimeSerializationMode.Unspecified);

        var p = new ProformaRec
        {
            Azon = S(x, "azon"),
            Jelleg = S(x, "jelleg") ?? "S",
            Deviza = S(x, "deviza") ?? "HUF",
            Szladatum = Dt("szladatum") ?? DateTime.Today,
            Teljdatum = Dt("teljdatum") ?? DateTime.Today,
            Fizhatar = Dt("fizhatar") ?? DateTime.Today,
            Fizmod = S(x, "fizmodnev"),
            Bankszamla = S(x, "bankszamlaszam"),
            Megjegyzes = S(x, "megjegyzes"),
            Munkaszam = S(x.Element(D + "egyeb"), "munkaszam"),
            Zaradek = x.Elements(D + "zaradek").Select(z => S(z, "szoveg")).Where(z => !string.IsNullOrEmpty(z)).ToList(),
        };
        if (string.IsNullOrEmpty(p.Azon))
            throw new DorlenixError("PF_AZON", "A proforma azonosítója (azon) kötelező.");
        if (p.Fizhatar < p.Szladatum.Date)
            throw new DorlenixError("PF_DATUM", "A fizetési határidő nem lehet a számla kelte előtt.");
        if (p.Fizmod != null && !Torzs.Fizmod.Any(f => f.Nev == p.Fizmod))
            throw new DorlenixError("PF_FIZMOD", $"Ismeretlen fizetési mód: '{p.Fizmod}'.");

        var vevo = x.Element(D + "vevo");
        p.PartnerNev = S(vevo, "nev");
        p.VevoAdoszam = S(vevo, "adoszam");
        p.VevoCim = Cim(vevo?.Element(D + "cim"));
        string vevoId = S(vevo, "id");
        if (!string.IsNullOrEmpty(vevoId))
        {
            PartnerRec partner;
            lock (gate) partner = int.TryParse(vevoId, out int id) ? partners.FirstOrDefault(o => o.Id == id) : null;
            if (partner == null)
                throw new DorlenixError("PF_VEVO", $"A vevő (partner {vevoId}) nem található.");
            p.PartnerId = partner.Id;
            if (string.IsNullOrEmpty(p.PartnerNev)) p.PartnerNev = partner.Nev;
            p.VevoCim ??= Cim(partner.SzamlazasiCim);
            p.VevoAdoszam ??= partner.Adoszam;
        }
        if (string.IsNullOrEmpty(p.PartnerNev))
            throw new DorlenixError("PF_VEVO", "A vevő neve kötelező.");

        foreach (var t in x.Element(D + "tetelek")?.Elements() ?? Enumerable.Empty<XElement>())
        {
            var tetel = new TetelRec
            {
                Illusztracio = t.Name == D + "illtetel",
                Szoveg = S(t, "szoveg"),
                Osszeg = N(t, "osszeg") ?? 0,
                Afakod = S(t, "afakod"),
                Afaosszeg = N(t, "afaosszeg") ?? 0,
                Mennyiseg = N(t, "mennyiseg"),
                Mee = S(t, "meegysnev"),
                Egysegar = N(t, "egysegar"),
            };
            if (!tetel.Illusztracio)
            {
                int sor = p.Tetelek.Count(o => !o.Illusztracio) + 1;
                if (string.IsNullOrEmpty(tetel.Szoveg))
                    throw new DorlenixError("PF_TETEL", $"A(z) {sor}. tétel szövege üres.");
                var afa = Torzs.Afa.FirstOrDefault(a => a.Id == tetel.Afakod)
                    ?? throw new DorlenixError("PF_AFAKOD", $"A(z) {sor}. tétel ÁFA-kódja ismeretlen: '{tetel.Afakod}'.");
                // The VAT sent must be the net amount times the rate, give or take one unit of rounding.
                if (Math.Abs(tetel.Osszeg * afa.Szazalek / 100m - tetel.Afaosszeg) > 1m)
                    throw new DorlenixError("PF_AFA", $"A(z) {sor}. tétel ÁFA-összege ({tetel.Afaosszeg}) nem a nettó {afa.Szazalek}%-a.");
            }
            p.Tetelek.Add(tetel);
        }
        if (!p.Tetelek.Any(t => !t.Illusztracio))
            throw new DorlenixError("PF_TETEL", "A proformának legalább egy tétele kell legyen.");

        lock (gate)
        {
            if (proformas.Any(o => o.Azon == p.Azon))
                throw new DorlenixError("PF_AZON", $"Már van proforma ezzel az azonosítóval: {p.Azon}.");
            p.Id = proformas.Count + 1;
            proformas.Add(p);
        }
        return p;
    }

    public ProformaRec ProformaByAzon(string azon)
    {
        lock (gate)
            return proformas.FirstOrDefault(p => p.Azon == azon?.Trim())
                ?? throw new DorlenixError("PF_NINCS", $"Nincs '{azon}' azonosítójú proforma.");
    }

    public byte[] ProformaPdf(string azon)
    {
        var p = ProformaByAzon(azon);
        return Pdf.Create(Lines("Díjbekérő (proforma)", p, $"Azonosító: {p.Azon}    Dorlenix sorszám: {p.Id}    Állapot: {p.Statusz}"));
    }

    public void StornoProforma(string azon)
    {
        lock (gate)
        {
            var p = ProformaByAzon(azon);
            if (p.Statusz != "NYITOTT")
                throw new DorlenixError("PF_ALLAPOT", $"A(z) {p.Azon} proforma nem nyitott ({p.Statusz}), nem sztornózható.");
            p.Statusz = "SZTORNO";
        }
    }

    public List<ProformaRec> OpenProformas(int? partnerid, DateTime? datumtol)
    {
        lock (gate)
            return proformas.Where(p => p.Statusz == "NYITOTT" && (partnerid == null || p.PartnerId == partnerid)
                && (datumtol == null || p.Szladatum >= datumtol.Value.Date)).ToList();
    }

    // ---------------- invoices ----------------

    public SzamlaRec InvoiceProforma(string azon)
    {
        lock (gate)
        {
            var p = ProformaByAzon(azon);
            if (p.Statusz != "NYITOTT")
                throw new DorlenixError("PF_ALLAPOT", $"A(z) {p.Azon} proforma nem nyitott ({p.Statusz}), nem számlázható.");
            bool eszamla = p.PartnerId != null && partners.First(o => o.Id == p.PartnerId).Eszamla;
            var s = new SzamlaRec { Szamlaszam = NextSzamlaszam(), Egyebazon = p.Azon, Kiallitas = DateTime.Now, Proforma = p, Eszamla = eszamla };
            szamlak.Add(s);
            p.Statusz = "SZAMLAZOTT";
            return s;
        }
    }

    public SzamlaRec StornoInvoice(string szamlaszam)
    {
        lock (gate)
        {
            var s = InvoiceBySzam(szamlaszam);
            if (s.Sztorno || s.Sztornozva)
                throw new DorlenixError("SZ_ALLAPOT", $"A(z) {s.Szamlaszam} számla már sztornó vagy sztornózott.");
            s.Sztornozva = true;
            var storno = new SzamlaRec { Szamlaszam = NextSzamlaszam(), Egyebazon = s.Szamlaszam, Sztorno = true, Kiallitas = DateTime.Now, Proforma = s.Proforma, Eszamla = s.Eszamla };
            szamlak.Add(storno);
            return storno;
        }
    }

    /// <summary>
    /// The invoice as PDF. A paper copy printed before says so (MÁSOLAT); the e-invoice is given
    /// only for partners that asked for one (partner_set_eszamla).
    /// </summary>
    public byte[] InvoicePdf(string szamlaszam, bool setNyomtatva, bool eszamla)
    {
        lock (gate)
        {
            var s = InvoiceBySzam(szamlaszam);
            if (eszamla && !s.Eszamla)
                throw new DorlenixError("SZ_ESZAMLA", $"A(z) {s.Szamlaszam} számla nem e-számla (a partner nem kért e-számlát).");
            string cim = s.Sztorno ? "Sztornó számla" : eszamla ? "Elektronikus számla" : s.Nyomtatva ? "Számla - MÁSOLAT" : "Számla";
            var lines = Lines(cim, s.Proforma, $"Számlaszám: {s.Szamlaszam}    Hivatkozás: {s.Egyebazon}" + (s.Sztornozva ? "    (sztornózva)" : ""), s.Elojel);
            if (setNyomtatva) s.Nyomtatva = true;
            return Pdf.Create(lines);
        }
    }

    public (List<SzamlaRec>, List<ProformaRec>) ByMunkaszam(string munkaszam)
    {
        if (string.IsNullOrWhiteSpace(munkaszam))
            throw new DorlenixError("MUNKASZAM", "A munkaszám kötelező.");
        lock (gate)
            return (szamlak.Where(s => s.Proforma.Munkaszam == munkaszam.Trim()).ToList(),
                proformas.Where(p => p.Munkaszam == munkaszam.Trim()).ToList());
    }

    SzamlaRec InvoiceBySzam(string szamlaszam) =>
        szamlak.FirstOrDefault(s => s.Szamlaszam == szamlaszam?.Trim())
            ?? throw new DorlenixError("SZ_NINCS", $"Nincs '{szamlaszam}' számú számla.");

    string NextSzamlaszam() => $"SZ-{DateTime.Today.Year}-{szamlak.Count + 1:00000}";

    // ---------------- helpers ----------------

    /// <summary>Base64 of UTF-8 XML (its declaration may say utf-16) rooted at the given element.</summary>
    static XElement Decode(string base64, string root)
    {
        XElement x;
        try
        {
            string xml = Encoding.UTF8.GetString(Convert.FromBase64String(base64 ?? ""));
            x = XDocument.Parse(xml).Root;
        }
        catch (Exception e) when (e is FormatException or XmlException)
        {
            throw new DorlenixError("XML", $"A(z) {root} XML nem olvasható: {e.Message}");
        }
        if (x?.Name != D + root)
            throw new DorlenixError("XML", $"Az XML gyökere nem <{root} xmlns=\"{D}\">.");
        return x;
    }

    static string Cim(XElement c)
    {
        if (c == null) return null;
        string S(string n) => ((string)c.Element(D + n))?.Trim();
        string cim = S("osszetettcim");
        if (string.IsNullOrEmpty(cim))
            cim = string.Join(" ", new[] { S("kozterulet_neve"), S("kozterulet_jellege"), S("hazszam") }.Where(v => !string.IsNullOrEmpty(v)));
        string r = string.Join(" ", new[] { S("iranyitoszam"), S("telepules") }.Where(v => !string.IsNullOrEmpty(v)));
        r = string.Join(", ", new[] { r, cim }.Where(v => !string.IsNullOrEmpty(v)));
        return r.Length == 0 ? null : r;
    }

    static string Money(decimal d) =>
        d.ToString("#,##0.00", CultureInfo.InvariantCulture).Replace(",", " ").Replace(".", ",");

    static string Cut(string s, int n) => s == null ? "" : s.Length <= n ? s : s[..(n - 1)] + "…";

    static List<string> Lines(string title, ProformaRec p, string azonSor, decimal elojel = 1)
    {
        var l = new List<string>
        {
            title,
            "",
            azonSor,
            $"Kelt: {p.Szladatum:yyyy.MM.dd}    Teljesítés: {p.Teljdatum:yyyy.MM.dd}    Fizetési határidő: {p.Fizhatar:yyyy.MM.dd}",
            $"Fizetési mód: {p.Fizmod ?? "-"}" + (string.IsNullOrEmpty(p.Bankszamla) ? "" : $"    Bankszámla: {p.Bankszamla}"),
            "",
            $"Vevő: {p.PartnerNev}" + (p.PartnerId == null ? "" : $"  (partner {p.PartnerId})"),
        };
        if (p.VevoCim != null) l.Add($"      {p.VevoCim}");
        if (p.VevoAdoszam != null) l.Add($"      Adószám: {p.VevoAdoszam}");
        l.Add("");
        l.Add($"{"Megnevezés",-32} {"Menny.",7} {"Me.",-4} {"Egységár",13} {"Nettó",13} {"ÁFA",-4} {"ÁFA összeg",12}");
        l.Add(new string('-', 91));
        foreach (var t in p.Tetelek)
        {
            if (t.Illusztracio)
            {
                l.Add("  " + Cut(t.Szoveg, 88));
                continue;
            }
            l.Add($"{Cut(t.Szoveg, 32),-32} {t.Mennyiseg?.ToString("0.##", CultureInfo.InvariantCulture),7} {Cut(t.Mee, 4),-4} " +
                  $"{(t.Egysegar == null ? "" : Money(elojel * t.Egysegar.Value)),13} {Money(elojel * t.Osszeg),13} {Cut(t.Afakod, 4),-4} {Money(elojel * t.Afaosszeg),12}");
        }
        l.Add(new string('-', 91));
        l.Add($"{"Nettó összesen:",-20} {Money(elojel * p.Netto),20} {p.Deviza}");
        l.Add($"{"ÁFA összesen:",-20} {Money(elojel * p.Afa),20} {p.Deviza}");
        l.Add($"{"Bruttó összesen:",-20} {Money(elojel * p.Brutto),20} {p.Deviza}");
        if (!string.IsNullOrEmpty(p.Megjegyzes)) { l.Add(""); l.Add("Megjegyzés: " + p.Megjegyzes); }
        if (p.Zaradek.Count > 0) { l.Add(""); l.AddRange(p.Zaradek); }
        return l;
    }
}
