/*
 * Builds the rows of the referral reports and the data of the specialist-opinion printout.
 * KulsoBeutList and KulsoBeutListFESZ share KulsoBeutSorok and only project its rows into their
 * own record types. KulsoBeutSorok queries the requests once, then loads each related table in one
 * batch keyed by the collected ids, and joins everything in memory through dictionaries. This
 * keeps the number of database round trips fixed however many requests match. SzakvelemenyNyomtat
 * reads one opinion and each related row with separate single-row queries. Every public method
 * catches exceptions, passes the message to As.LogTableInsert and returns an empty list or null.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes;

/// <summary>
/// The reports the PDF and Excel controllers print: referrals sent out of the chosen units
/// (examination requests, VIZSKER) in a period, in a general and an occupational-health (FESZ)
/// form, and the printout of a specialist opinion on a drug (SZAKVELEMENY).
/// </summary>
public partial class KimutatasService
{
    /// <summary>
    /// Requests made by the given units (requesting unit EGY_ID_EGYSEG, or the requesting
    /// event's unit) with a request date in [kezd, vege] (whole days), deleted ones (MINTA_OK "T")
    /// left out: one row per request with the target unit (system type, name, internal code),
    /// the requested examinations (KER_IDO rows, or the laboratory tests of the request) joined
    /// with ", ", the patient, the worker's register and applicant numbers, and the journal
    /// number. Ordered by target unit and request time.
    /// </summary>
    public List<KulsoBeuRec> KulsoBeutList(int[] egysegids, DateTime kezd, DateTime vege)
    {
        try
        {
            return KulsoBeutSorok(egysegids, kezd, vege, false)
                .Select(s => new KulsoBeuRec(s.Tipus, s.EgysegNev, s.EgysegKod, s.EgyediNev, s.KerDat, s.BetegNev, s.Torzsszam, s.Palyazoszam, s.Naploszam, s.VizskerId))
                .ToList();
        }
        catch (Exception ex)
        {
            As.LogTableInsert("KulsoBeutList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return new List<KulsoBeuRec>();
        }
    }

    /// <summary>
    /// As KulsoBeutList, for requests made at occupational-health visits (the requesting event
    /// has a FESZ visit type): also the visit type (FI_FE_V_JELLEG_TIPKOD and its name) and the
    /// examination's character (FE_VIZSGALAT.JELLEG_KOD and its name).
    /// </summary>
    public List<KulsoBeuFeszRec> KulsoBeutListFESZ(int[] egysegids, DateTime kezd, DateTime vege)
    {
        try
        {
            return KulsoBeutSorok(egysegids, kezd, vege, true)
                .Select(s => new KulsoBeuFeszRec(s.Tipus, s.EgysegNev, s.EgysegKod, s.VizsgTipKod, s.JellegKod, s.VizsgTipNev, s.Jelleg, s.EgyediNev, s.KerDat, s.BetegNev, s.Torzsszam, s.Palyazoszam, s.Naploszam, s.VizskerId))
                .ToList();
        }
        catch (Exception ex)
        {
            As.LogTableInsert("KulsoBeutListFESZ", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return new List<KulsoBeuFeszRec>();
        }
    }

    /// <summary>
    /// Holds the fields of both report shapes; the general report does not read VizsgTipKod,
    /// JellegKod, VizsgTipNev or Jelleg.
    /// </summary>
    private sealed record KulsoBeutSor(string Tipus, string EgysegNev, string EgysegKod, string VizsgTipKod, string JellegKod, string VizsgTipNev, string Jelleg,
        string EgyediNev, DateTime KerDat, string BetegNev, string Torzsszam, string Palyazoszam, string Naploszam, decimal VizskerId);

    /// <summary>
    /// fesz narrows the requests to those at occupational-health visits; all other steps are the
    /// same for both reports. Returns an empty list as soon as no request is left, without running
    /// the later queries.
    /// </summary>
    private List<KulsoBeutSor> KulsoBeutSorok(int[] egysegids, DateTime kezd, DateTime vege, bool fesz)
    {
        // A null unit array is treated as empty, which matches no request and gives an empty list.
        // The ids are converted to decimal so that Contains compares them with the decimal unit
        // columns.
        var egysegek = (egysegids ?? Array.Empty<int>()).Select(e => (decimal)e).ToList();
        // The period is the half-open range [tol, ig) of whole days: a kezd of 15:00 on day 5 and
        // a vege of 08:00 on day 7 give midnight of day 5 up to midnight of day 8, so the whole of
        // day 7 is included.
        DateTime tol = kezd.Date;
        DateTime ig = vege.Date.AddDays(1);

        // The left join keeps requests that have no visit. The unit test uses the request's own
        // EGY_ID_EGYSEG when it is set, and the visit's unit only when it is null. A request with
        // its own unit outside the list is not brought in by its visit's unit.
        var kerek = (from v in db.VIZSKER
                     join h in db.HISTORY on v.ID_HISTORY equals (decimal?)h.ID_HISTORY into hj
                     from h in hj.DefaultIfEmpty()
                     where v.KERES_DATUM >= tol && v.KERES_DATUM < ig
                        && (v.MINTA_OK == null || v.MINTA_OK != "T")
                        && ((v.EGY_ID_EGYSEG != null && egysegek.Contains(v.EGY_ID_EGYSEG.Value))
                            || (v.EGY_ID_EGYSEG == null && h != null && egysegek.Contains(h.FI_EGYSEG)))
                     select new
                     {
                         // Only the needed columns are kept. HistNaplo and TipKod come from the
                         // visit and are null for requests without one.
                         v.ID_VIZSKER,
                         v.ID_EGYSEG,
                         v.ID_BETEG,
                         v.ID_HISTORY,
                         v.KERES_DATUM,
                         v.NAPLO,
                         HistNaplo = h != null ? h.NAPLO : null,
                         TipKod = h != null ? h.FI_FE_V_JELLEG_TIPKOD : null
                     }).AsNoTracking().ToList();

        // The distinct visit ids become the Contains list for the batched FE_VIZSGALAT query.
        var histIds = kerek.Where(k => k.ID_HISTORY != null).Select(k => k.ID_HISTORY.Value).Distinct().ToList();
        // A visit may have several examination rows; after loading, each visit keeps only the one
        // with the highest ID_VIZSGALAT.
        var vizsgalatok = db.FE_VIZSGALAT
            .Where(f => f.FI_HISTORY != null && histIds.Contains(f.FI_HISTORY.Value))
            .Select(f => new { f.FI_HISTORY, f.JELLEG_KOD, f.TORZSSZAM, f.PALYAZOSZAM, f.ID_VIZSGALAT })
            .AsNoTracking().ToList()
            .GroupBy(f => f.FI_HISTORY.Value)
            .ToDictionary(g => g.Key, g => g.OrderByDescending(f => f.ID_VIZSGALAT).First());

        // In FESZ mode a request stays if its visit has a visit type code, or if the visit has an
        // FE_VIZSGALAT row. For example, a visit with no type code but with an examination still
        // counts.
        if (fesz)
            kerek = kerek.Where(k => !string.IsNullOrEmpty(k.TipKod) || (k.ID_HISTORY != null && vizsgalatok.ContainsKey(k.ID_HISTORY.Value))).ToList();
        if (kerek.Count == 0)
            return new List<KulsoBeutSor>();

        var vizskerIds = kerek.Select(k => k.ID_VIZSKER).ToList();
        // A target unit id with no EGYSEG row leaves cel null below, so its type, name and code
        // are null in the row.
        var celEgysegIds = kerek.Select(k => k.ID_EGYSEG).Distinct().ToList();
        var celEgysegek = db.EGYSEG.Where(e => celEgysegIds.Contains(e.ID_EGYSEG))
            .Select(e => new { e.ID_EGYSEG, e.EGYSEGNEV, e.BELSOKOD, e.RENDSZERTIPUS }).AsNoTracking().ToList()
            .ToDictionary(e => e.ID_EGYSEG);

        // Requested examinations: KER_IDO rows (radiology and other device examinations) and the
        // laboratory tests of the request (NAPIBETEG → REQUEST → test or test group).
        var egyediNevek = (from k in db.KER_IDO
                           join e in db._EGYEDI on k.FI_EGYEDI equals e.ID_EGYEDI into ej
                           from e in ej.DefaultIfEmpty()
                           where vizskerIds.Contains(k.FI_VIZSKER)
                           orderby k.ID_KERIDO
                           select new { k.FI_VIZSKER, Nev = e != null && e.EGYEDI_NEV != null ? e.EGYEDI_NEV : k.EGYEDI })
                          .AsNoTracking().ToList();
        // NAPIBETEG.HREQUID holds the request id. Each REQUEST.TESTID is looked up both as a
        // single test and as a test group. A test name wins over a group name, and when neither
        // matches the name is null and is dropped next.
        var tesztNevek = (from nb in db.NAPIBETEG
                          join r in db.REQUEST on (decimal?)nb.NBID equals r.NBID
                          join t in db.TEST0 on r.TESTID equals (decimal?)t.TESTID into tj
                          from t in tj.DefaultIfEmpty()
                          join c in db.TEST_CSOPORT on r.TESTID equals (decimal?)c.ID_CSOPORT into cj
                          from c in cj.DefaultIfEmpty()
                          where vizskerIds.Contains(nb.HREQUID)
                          orderby r.RQID
                          select new { FI_VIZSKER = nb.HREQUID, Nev = t != null ? t.MEGNEVEZES : (c != null ? c.MEGNEV : null) })
                         .AsNoTracking().ToList();
        // Joins the two name sources per request, drops blank names, trims the rest and removes
        // repeats. For example, "CT", " CT " and "Lab A" give "CT, Lab A", with KER_IDO names
        // listed before test names.
        var vizsgNevek = egyediNevek.Concat(tesztNevek)
            .Where(n => !string.IsNullOrWhiteSpace(n.Nev))
            .GroupBy(n => n.FI_VIZSKER)
            .ToDictionary(g => g.Key, g => string.Join(", ", g.Select(n => n.Nev.Trim()).Distinct()));

        // Only requests that have a patient take part in the patient and worker lookups.
        var betegIds = kerek.Where(k => k.ID_BETEG != null).Select(k => k.ID_BETEG.Value).Distinct().ToList();
        var betegek = db.BETEG.Where(b => betegIds.Contains(b.ID_BETEG))
            .Select(b => new { b.ID_BETEG, b.BETEGNEV, b.TORZSSZAM }).AsNoTracking().ToList()
            .ToDictionary(b => b.ID_BETEG);
        // As in Munkas, a patient with several worker rows uses the row with the highest
        // ID_MUNKAVALLALO.
        var munkavallalok = db.FE_MUNKAVALLALO.Where(m => m.FI_BETEG != null && betegIds.Contains(m.FI_BETEG.Value))
            .Select(m => new { m.FI_BETEG, m.torzsszam, m.PALYAZOSZAM, m.ID_MUNKAVALLALO }).AsNoTracking().ToList()
            .GroupBy(m => m.FI_BETEG.Value)
            .ToDictionary(g => g.Key, g => g.OrderByDescending(m => m.ID_MUNKAVALLALO).First());

        // Both name tables are loaded whole. When a code repeats, the first loaded row's name is
        // used; there is no ordering, so which row comes first is not fixed.
        var tipNevek = db.FE_V_JELLEG_TIP.Select(t => new { t.KOD, t.NEV }).AsNoTracking().ToList()
            .GroupBy(t => t.KOD).ToDictionary(g => g.Key, g => g.First().NEV);
        var jellegNevek = db.FE_V_JELLEG.Select(j => new { j.JELLEG_KOD, j.NEV }).AsNoTracking().ToList()
            .GroupBy(j => j.JELLEG_KOD).ToDictionary(g => g.Key, g => g.First().NEV);

        var sorok = new List<KulsoBeutSor>();
        foreach (var k in kerek)
        {
            // TryGetValue leaves cel null when the target unit was not found.
            celEgysegek.TryGetValue(k.ID_EGYSEG, out var cel);
            var beteg = k.ID_BETEG != null && betegek.TryGetValue(k.ID_BETEG.Value, out var b) ? b : null;
            var mv = k.ID_BETEG != null && munkavallalok.TryGetValue(k.ID_BETEG.Value, out var m) ? m : null;
            var fv = k.ID_HISTORY != null && vizsgalatok.TryGetValue(k.ID_HISTORY.Value, out var f) ? f : null;

            // The register number is the first non-blank, trimmed value from the examination, then
            // the worker, then the patient. For example, an examination value " " and a worker
            // value "A12 " give "A12".
            string torzsszam = Elso(fv?.TORZSSZAM, mv?.torzsszam, beteg?.TORZSSZAM);
            // The applicant number has no patient-level fallback, so it is null when neither the
            // examination nor the worker has one.
            string palyazoszam = Elso(fv?.PALYAZOSZAM, mv?.PALYAZOSZAM);
            string jellegKod = fv?.JELLEG_KOD;

            // The examinations become "" when none were found. The journal number uses the
            // request's NAPLO, then the visit's, and becomes "" when both are blank.
            sorok.Add(new KulsoBeutSor(
                cel?.RENDSZERTIPUS,
                cel?.EGYSEGNEV,
                cel?.BELSOKOD,
                k.TipKod,
                jellegKod,
                k.TipKod != null && tipNevek.TryGetValue(k.TipKod, out var tn) ? tn : null,
                jellegKod != null && jellegNevek.TryGetValue(jellegKod, out var jn) ? jn : null,
                vizsgNevek.TryGetValue(k.ID_VIZSKER, out var vn) ? vn : "",
                k.KERES_DATUM,
                beteg?.BETEGNEV,
                torzsszam,
                palyazoszam,
                Elso(k.NAPLO, k.HistNaplo) ?? "",
                k.ID_VIZSKER));
        }
        // Sorted by target unit name, then request time; with the default string comparer, rows
        // whose unit name is null come first.
        return sorok.OrderBy(s => s.EgysegNev).ThenBy(s => s.KerDat).ToList();
    }

    /// <summary>
    /// Returns the first argument that is not null or whitespace, trimmed, or null when every
    /// argument is blank.
    /// </summary>
    private static string Elso(params string[] ertekek)
    {
        return ertekek.FirstOrDefault(e => !string.IsNullOrWhiteSpace(e))?.Trim();
    }

    /// <summary>
    /// Printout of a specialist opinion: the issuing unit with its contact data (EGYSEG,
    /// EGYSEG_PLUSZ), the patient (BETEG, EU card), and the opinion itself with the drug's PUPHAX
    /// data, the diagnosis, the EU point with its indications and the subsidy it belongs to
    /// (entitlement 5/35: EÜ kiemelt, 6/36: EÜ emelt), the event's journal number. The doctor's
    /// name and post are set by the caller. Null when the opinion does not exist.
    /// </summary>
    public SzakvelPrintClass SzakvelemenyNyomtat(decimal szakvelId)
    {
        try
        {
            // Only a missing opinion gives null. Every other missing row below only leaves its
            // printed fields empty or at their defaults.
            var sz = db.SZAKVELEMENY.AsNoTracking().FirstOrDefault(s => s.ID_SZAKVELEMENY == szakvelId);
            if (sz == null)
                return null;

            var egyseg = db.EGYSEG.AsNoTracking().FirstOrDefault(e => e.ID_EGYSEG == sz.FI_EGYSEG);
            var plusz = db.EGYSEG_PLUSZ.AsNoTracking().FirstOrDefault(e => e.IF_EGYSEG == sz.FI_EGYSEG);
            var b = db.BETEG.AsNoTracking().FirstOrDefault(x => x.ID_BETEG == sz.FI_BETEG);
            // The postal code is looked up only when the patient has FI_IRSZ; its value is cast to
            // int to match the _IRSZ key.
            string irsz = b?.FI_IRSZ == null ? null : db._IRSZ.Where(i => i.ID_IRSZ == (int)b.FI_IRSZ.Value).Select(i => i.IRSZ).FirstOrDefault();
            // A patient with several EU cards gets the one with the highest ID_EUCARD.
            string euKartya = db.EU_CARD.Where(e => e.FI_BETEG == sz.FI_BETEG).OrderByDescending(e => e.ID_EUCARD).Select(e => e.KARTYA).FirstOrDefault();
            var p = db.PUPHA_GYOGYSZ.AsNoTracking().FirstOrDefault(x => x.ID_GYOGYSZ == sz.FI_PUPHA_GYOGYSZ);
            var bno = db._BNO.Where(x => x.ID_BNO == sz.FI_BNO).Select(x => new { x.BNOKOD, x.BNONEV }).FirstOrDefault();

            // The PUPHAX EU-point keys are strings, so the numeric FI_EUPONTOK is compared through
            // its string form. When FI_EUPONTOK is null there is no point and no list of
            // indications.
            string euPontId = sz.FI_EUPONTOK?.ToString();
            var euPont = euPontId == null ? null : db.PUPHAX_EUPONTOK.AsNoTracking().FirstOrDefault(e => e.ID == euPontId);
            // NDX is sorted as a number after loading, so "10" comes after "9"; a non-numeric NDX
            // sorts last. Blank descriptions are dropped.
            var indikaciok = euPontId == null ? new List<string>() : db.PUPHAX_EUINDIKACIOK
                .Where(i => i.EUPONT_ID == euPontId)
                .Select(i => new { i.NDX, i.LEIRAS }).AsNoTracking().ToList()
                .OrderBy(i => int.TryParse(i.NDX, out var n) ? n : int.MaxValue)
                .Select(i => i.LEIRAS).Where(l => !string.IsNullOrWhiteSpace(l)).ToList();

            // The subsidy kind: by the opinion's entitlement, otherwise by the list of the drug's
            // EU points that holds this point.
            bool kiemelt = sz.JOGCIM == "5" || sz.JOGCIM == "35"
                || (sz.JOGCIM != "6" && sz.JOGCIM != "36" && euPont?.PONTSZAM != null
                    && (p?.EUKIEM_PONTOK ?? "").Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries).Contains(euPont.PONTSZAM.Trim()));

            // The journal number is looked up only when the opinion has a visit; otherwise h stays
            // null and NaploSzam becomes 0.
            var h = sz.FI_HISTORY == null ? null : db.HISTORY.Where(x => x.ID_HISTORY == sz.FI_HISTORY.Value).Select(x => new { x.NAPLO }).FirstOrDefault();

            // EuTip, Tam_Szaz and Tam_Nev follow kiemelt. For example, JOGCIM "1" with point
            // number "12" and an EUKIEM_PONTOK of "3; 12" gives "EUKIEM" and the EUKIEM_SZAZ
            // percent. Missing numbers become 0, missing dates become DateTime.MinValue, and a
            // non-numeric journal number becomes 0.
            return new SzakvelPrintClass
            {
                Egyseg = new EgysegNyomtAdatokClass
                {
                    JelentoKod = egyseg?.JELENTOKOD,
                    EgyegNev = egyseg?.EGYSEGNEV,
                    Tel1 = plusz?.TELEFON1,
                    Tel2 = plusz?.TELEFON2,
                    Fax = plusz?.FAX,
                    Email = plusz?.EMAIL,
                    Oszt_Vez = plusz?.OSZT_VEZ,
                    Titulus = plusz?.TITULUS,
                    Engedely = plusz?.ENGEDELY
                },
                Beteg = new BetegNyomtAdatokClass
                {
                    Taj = b?.TAJ,
                    BetegNem = b?.BETEGNEME,
                    BetegNev = b?.BETEGNEV,
                    AnyjaNev = b?.ANYJANEV,
                    SzuletesiDat = b?.SZULDAT ?? DateTime.MinValue,
                    Varos = b?.VAROS,
                    Cim = b?.CIM,
                    Irsz = irsz,
                    Vercsop = b?.FI_VERCSOP,
                    Munnev = b?.MUNNEV,
                    MunCim = b?.MUNCIM,
                    Hozzatart = b?.HOZZATART,
                    HozzatartCim = b?.HOZZATARTCIM,
                    LeanyNev = b?.LEANYNEV,
                    SzulSuly = b?.SZULSULY,
                    EuCard = euKartya,
                    Kozgyogy = b?.KOZGY_SZAM,
                    KozgyErvVege = b?.KOZGYOGY_ERV ?? DateTime.MinValue
                },
                Recept = new ReceptNyomtAdatokClass
                {
                    BnoKod = bno?.BNOKOD,
                    BnoNev = bno?.BNONEV,
                    Sorszam = sz.SORSZAM,
                    Datum_Tol = sz.DATUM_TOL,
                    Datum_Ig = sz.DATUM_IG,
                    Dozis = sz.DOZIS,
                    Oep_TTT = p?.OEP_TTT,
                    Oep_Nev = p?.OEP_NEV,
                    Oep_Ksz = p?.OEP_KSZ,
                    Oep_Atc = p?.OEP_ATC,
                    Hatoanyag = p?.HATOANYAG,
                    Gyforma = p?.GYFORMA,
                    Adagmod = p?.ADAGMOD,
                    Kodszam = p?.KODSZAM ?? 0,
                    Perjel = p?.PERJEL,
                    Euem_Pontok = p?.EUEM_PONTOK,
                    Euem_Szaz = p?.EUEM_SZAZ ?? 0,
                    Eukiem_Pontok = p?.EUKIEM_PONTOK,
                    Eukiem_Szaz = p?.EUKIEM_SZAZ ?? 0,
                    Hato_Meny = p?.HATO_MENNY ?? 0,
                    Hato_Egys = p?.HATO_EGYS,
                    Oep_Kodszam = decimal.TryParse(euPont?.PONTSZAM, out var pontszam) ? pontszam : 0,
                    Oep_Perjel = euPont?.PERJELZES,
                    Leiras = indikaciok.Count > 0 ? string.Join(" ", indikaciok) : euPont?.FELIRAS,
                    EuTip = kiemelt ? "EUKIEM" : "EUEM",
                    Tam_Szaz = (kiemelt ? p?.EUKIEM_SZAZ : p?.EUEM_SZAZ) ?? 0,
                    Tam_Nev = kiemelt ? "EÜ kiemelt" : "EÜ emelt",
                    NaploSzam = int.TryParse(h?.NAPLO, out var naplo) ? naplo : 0,
                    Torzsszam = b?.TORZSSZAM,
                    Kotet = egyseg?.KOTET
                }
            };
        }
        catch (Exception ex)
        {
            As.LogTableInsert("SzakvelemenyNyomtat", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            // Null on error, the same answer as for an opinion that does not exist.
            return null;
        }
    }
}
