/*
 * Drives the insurer-code, EESZT referral and prescription panels of an open occupational-health
 * visit through the workspace page's POST handlers, and checks the HTML and database rows that
 * result. Each test seeds its own unit, doctor and worker, plus an open visit with its JAROBETEG
 * row, before OpenAsync loads the page. The referral tests write referrals through the page and
 * rebuild its forms from the returned HTML with Form. They then sign in on the EESZT helper
 * console with EesztConsoleAsync and send through its queue handler with SendAsync, which encrypts
 * each id with a key fetched for that request.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using static Elojegyzes.Tests.FeszWorkspace;

namespace Elojegyzes.Tests;
/// <summary>
/// A factory type of its own, built with the "_oep" suffix, gives this class a class fixture
/// instance separate from the other workspace test classes.
/// </summary>
public class FeszEsemenyekOepFactory() : SuffixedWebFactory("_oep");

/// <summary>
/// The FESZ visit workspace's panels (FESZ/Esemenyek/FeszEsemenyek): insurer codes with the
/// referrers and the recall, EESZT referrals, earlier prescriptions and aids, EESZT prescriptions, as a
/// signed-in occupational doctor uses them through the page's handlers. Each test makes its own unit, doctor
/// and worker.
/// </summary>
[Collection("web")]
public class FeszEsemenyekOepTests(FeszEsemenyekOepFactory web) : IClassFixture<FeszEsemenyekOepFactory>
{
    /// <summary>
    /// Ids start at 40000 and step by 10, keeping clear of the 30000 range the Lapok tests use.
    /// </summary>
    static int nextId = 40000;
    static decimal NextId() => Interlocked.Add(ref nextId, 10);

    /// <summary>
    /// The rights given to the test doctor: the page plus every panel and the helper console these
    /// tests call.
    /// </summary>
    static readonly string[] Rights = ["FeszEsemenyekPage", "esemeny", "beteg", "OEPkódok", "bekorv", "bekuldo", "EESZTbeutalo", "receptek", "gyse", "EESZTsegedPage"];

    record Unit(decimal Id, decimal Kezelo);
    /// <summary>
    /// Only the open visit is kept; these panels need no earlier one.
    /// </summary>
    record Visit(decimal Beteg, decimal Dolgozo, decimal Hist);

    /// <summary>A unit with a doctor who may treat there and has the panels' rights (as in FeszEsemenyekLapokTests).</summary>
    async Task<Unit> UnitAsync(string user)
    {
        var (id, kezelo) = await web.DoctorAsync(user, Rights);
        return new Unit(id, kezelo);
    }

    /// <summary>A worker with an open visit at the unit and its outpatient row (JAROBETEG).</summary>
    Task<Visit> VisitAsync(Unit unit, string nev) => web.Db(async db =>
    {
        var beteg = new BETEG { TAJ = NextId().ToString("000000000"), BETEGNEV = nev, ANYJANEV = "Anyja " + nev, SZULDAT = new DateTime(1980, 5, 6), MODDATUM = DateTime.Now, ARCHIV = "N", PASSZIV = "N", MEGHALT = "N" };
        db.Add(beteg);
        await db.SaveChangesAsync();
        decimal dolgozo = NextId();
        db.Add(new FE_MUNKAVALLALO { ID_MUNKAVALLALO = dolgozo, FI_BETEG = beteg.ID_BETEG, TAJ = beteg.TAJ, NEV = nev, SZULDAT = beteg.SZULDAT });
        // The NAPLO value is the same one the insurer-code test posts back as OepKodok.Naploszam.
        var most = new HISTORY { FI_BETEG = beteg.ID_BETEG, FI_EGYSEG = unit.Id, FI_KEZELOORVOS = unit.Kezelo, FI_FELVIVO = unit.Kezelo, FI_KEZELO = unit.Kezelo, HISTTIPUS = "E", HISTLEZARVA = "N", ERKEZESIDO = DateTime.Now, MODDATUM = DateTime.Now, NAPLO = "2026/0042" };
        db.Add(most);
        // The history must be saved first, because JAROBETEG is keyed by the history's generated
        // id.
        await db.SaveChangesAsync();
        // FI_JARTERKAT "4" is the value OEPPontStart is expected to prefill into the form.
        db.Add(new JAROBETEG { IF_JAROBETEG = most.ID_HISTORY, FI_KEZELO = unit.Kezelo, MODDATUM = DateTime.Now, FI_JARTERKAT = "4" });
        await db.SaveChangesAsync();
        return new Visit(beteg.ID_BETEG, dolgozo, most.ID_HISTORY);
    });

    async Task<(HttpClient Browser, string Token)> OpenAsync(string user, Unit unit, Visit v)
    {
        var (browser, html) = await web.OpenWorkspaceAsync(user, unit.Id, v.Beteg);
        // The presence of lapokOep shows the panels rendered with the granted rights before any
        // handler is called.
        Assert.Contains("id=\"lapokOep\"", html);
        return (browser, WebSignInTests.Token(html));
    }

    /// <summary>Job 1: the visit's insurer codes — referring doctors and institutions listed (an archived doctor
    /// left out) and picked, two codes saved with them, their names preloaded; a recall saved, refused to be
    /// deleted while no card entry stands at its time, then deleted with its entry.</summary>
    [Fact]
    public async Task InsurerCodesAreSavedWithPickedReferrersAndTheRecallIsSetAndDeleted()
    {
        var unit = await UnitAsync("oepkod");
        var v = await VisitAsync(unit, "Kód Károly");
        // Three referring doctors, the third archived. Each BELEPOKOD is "7" plus the doctor's id,
        // so it is unique per run.
        decimal bela = NextId(), borbala = NextId(), archiv = NextId();
        // The institution's key is assigned on save, so the lambda saves and returns it.
        decimal varosi = await web.Db(async db =>
        {
            db.AddRange(new BEKORV { ID_BEKORV = bela, BELEPOKOD = "7" + bela, KEZELONEV = "Dr. Beküldő Béla", ARCHIV = "N" },
                new BEKORV { ID_BEKORV = borbala, BELEPOKOD = "7" + borbala, KEZELONEV = "Dr. Beküldő Borbála", ARCHIV = "N" },
                new BEKORV { ID_BEKORV = archiv, BELEPOKOD = "7" + archiv, KEZELONEV = "Dr. Beküldő Archív", ARCHIV = "I" });
            var b = new _BEKULDO { BEKULDOKOD = "H" + bela, BEKULDONEV = "Városi Rendelő " + bela, ARCHIV = "N" };
            db.Add(b);
            await db.SaveChangesAsync();
            return b.ID_BEKULDO;
        });
        var (browser, token) = await OpenAsync("oepkod", unit, v);

        string form = await Post(browser, token, "OEPPontStart", ("getNumberRec.Ertek", v.Hist.ToString()));
        Assert.Contains("name=\"OepKodok.Fi_Jarterkat\" value=\"4\"", form);
        // A name fragment common to all three doctors returns the two active ones; the archived
        // doctor never appears.
        string orvosok = await Post(browser, token, "BekuldoOrvosokList", ("Getstring.Ertek", "Beküldő"));
        Assert.Contains($"feszOep.orvosValaszt({bela},", orvosok);
        Assert.Contains($"feszOep.orvosValaszt({borbala},", orvosok);
        Assert.DoesNotContain("Archív", orvosok);
        // Adding Borbála's code and a name fragment narrows the list, so Béla's selection call is
        // gone.
        string egy = await Post(browser, token, "BekuldoOrvosokList1", ("getStringTwoRec.Ertek1", "7" + borbala), ("getStringTwoRec.Ertek2", "Borb"));
        Assert.DoesNotContain($"({bela},", egy);
        Assert.Contains($"feszOep.intezmenyValaszt({varosi},", await Post(browser, token, "BekuldoIntezmList", ("Getstring.Ertek", "Városi")));

        // An empty value means the save succeeded. The queries below show the picked doctor and
        // institution landed on HISTORY, and the two codes on JAROBETEG.
        Assert.Equal("", Value(await Post(browser, token, "SaveOepPontok", ("OepKodok.Id_History", v.Hist.ToString()), ("OepKodok.Fi_Egyseg", unit.Id.ToString()),
            ("OepKodok.Fi_Kezelo", unit.Kezelo.ToString()), ("OepKodok.Moddatum", DateTime.Now.ToString("s")), ("OepKodok.BekorvKod", borbala.ToString()),
            ("OepKodok.BekKod", varosi.ToString()), ("OepKodok.Naploszam", "2026/0042"), ("OepKodok.Fi_Jarterkat", "4"), ("OepKodok.Fi_Elljelleg", "1"), ("OepKodok.Fi_Jartovsors", "2"))));
        var (h, j) = await web.Db(async db => (await db.HISTORY.AsNoTracking().SingleAsync(x => x.ID_HISTORY == v.Hist), await db.JAROBETEG.AsNoTracking().SingleAsync(x => x.IF_JAROBETEG == v.Hist)));
        Assert.Equal((borbala, varosi), (h.FI_BEKORV, h.FI_BEKULDO));
        Assert.Equal(("1", "2"), (j.FI_ELLJELLEG, j.FI_JARTOVSORS));
        // The preload handlers answer with the stored name for an id.
        Assert.Equal("Dr. Beküldő Borbála", Value(await Post(browser, token, "BekorvPreLoad", ("getNumberRec.Ertek", borbala.ToString()))));
        Assert.Equal("Városi Rendelő " + bela, Value(await Post(browser, token, "BekuldIntPreLoad", ("getNumberRec.Ertek", varosi.ToString()))));

        // The recall is 30 days ahead at 09:30. It has no seconds or fractions, so the "s" format
        // round-trips exactly and the data-ido text compares equal.
        var ido = DateTime.Today.AddDays(30).AddHours(9).AddMinutes(30);
        Assert.Equal("", Value(await Post(browser, token, "SaveOepVisszrendido", ("GISDSRec.Ertek1", v.Hist.ToString()), ("GISDSRec.Ertek3", ido.ToString("s")))));
        form = await Post(browser, token, "OEPPontStart", ("getNumberRec.Ertek", v.Hist.ToString()));
        Assert.Contains($"data-ido=\"{ido:s}\"", form);
        (string, string)[] torles = [("GISDSRec.Ertek1", unit.Id.ToString()), ("GISDSRec.Ertek2", v.Beteg.ToString()), ("GISDSRec.Ertek3", ido.ToString("s")), ("GISDSRec.Ertek4", v.Hist.ToString())];
        // With no KARTONOZO row at the recall time, deletion is refused. After a TIPUS "V" entry
        // is seeded at that exact time it succeeds, clearing VISSZRENDIDO and changing that
        // entry's TIPUS to "T".
        Assert.Equal("Nem található az időpont!", Value(await Post(browser, token, "VisszarendelesDel", torles)));
        await web.Db(db => { db.Add(new KARTONOZO { id_kart = NextId(), IF_EGYSEG = unit.Id, IF_BETEG = v.Beteg, ID_KARTONOZVA = ido, FI_KEZELO = unit.Kezelo, TIPUS = "V" }); return db.SaveChangesAsync(); });
        Assert.Equal("", Value(await Post(browser, token, "VisszarendelesDel", torles)));
        Assert.Null(await web.Db(db => db.JAROBETEG.Where(x => x.IF_JAROBETEG == v.Hist).Select(x => x.VISSZRENDIDO).SingleAsync()));
        Assert.Equal("T", await web.Db(db => db.KARTONOZO.Where(x => x.IF_BETEG == v.Beteg).Select(x => x.TIPUS).SingleAsync()));
    }

    /// <summary>Job 3: the worker's two earlier prescriptions (newest first, "Új recept" open on an open visit) and
    /// his aid order's item; his EESZT prescriptions (as the EESZT agent's list leaves them) listed, then searched:
    /// active only, and by issue date.</summary>
    [Fact]
    public async Task EarlierPrescriptionsAidsAndEesztPrescriptionsAreListedAndSearched()
    {
        var unit = await UnitAsync("recept24");
        var v = await VisitAsync(unit, "Recept Rita");
        await web.Db(async db =>
        {
            var algopyrin = new PUPHA_GYOGYSZ { ID = NextId(), OEP_NEV = "Algopyrin 500 mg tabletta", OEP_KSZ = "20x" };
            var amlodipin = new PUPHA_GYOGYSZ { ID = NextId(), OEP_NEV = "Amlodipin 5 mg tabletta", OEP_KSZ = "30x" };
            var orthesis = new PUPHA_GYOGYSZ { ID = NextId(), OEP_NEV = "Csuklórögzítő ortézis", OEP_ISO = "060612" };
            db.AddRange(algopyrin, amlodipin, orthesis);
            // Saved before use, because the prescription rows reference ID_GYOGYSZ, which is
            // assigned on save rather than taken from the ID set here.
            await db.SaveChangesAsync();
            // The two prescriptions are a year apart, so the list must show Amlodipin before
            // Algopyrin.
            db.AddRange(new GYFEL_OEP { FI_GYOGYSZ = algopyrin.ID_GYOGYSZ, FI_BETEG = v.Beteg, FI_HISTORY = v.Hist, FI_KEZELO = unit.Kezelo, DBSZAM = 1, DOZIS = "3x1", FELIRVA = DateTime.Now.AddYears(-1), ADAG_NAPONTA = 3, bnokod = "M5450" },
                new GYFEL_OEP { FI_GYOGYSZ = amlodipin.ID_GYOGYSZ, FI_BETEG = v.Beteg, FI_HISTORY = v.Hist, FI_KEZELO = unit.Kezelo, DBSZAM = 2, DOZIS = "1x1", FELIRVA = DateTime.Now, ADAG_NAPONTA = 1, bnokod = "I1090" });
            var gyse = new GYFEL_GYSE { FI_GYOGYSZ = orthesis.ID_GYOGYSZ, FI_BETEG = v.Beteg, FI_HISTORY = v.Hist, FI_KEZELO = unit.Kezelo, DBSZAM = 1, DOZIS = "1", FELIRVA = DateTime.Now };
            db.Add(gyse);
            // The aid order is saved before its item, which references ID_GYFEL_GYSE.
            await db.SaveChangesAsync();
            db.Add(new GYFEL_GYSE_TETEL { FI_GYFEL_GYSE = gyse.ID_GYFEL_GYSE, FI_GYOGYSZ = orthesis.ID_GYOGYSZ, DBSZAM = 2, DOZIS = "1", FELIRVA = DateTime.Now, BNOKOD = "S6250" });
            // The two EESZT rows differ in status and issue date: one was issued earlier as
            // KIADOTT, the other is ROGZITETT and issued today. The searches below separate them
            // by these fields.
            db.AddRange(new EESZT_RECEPT_LISTA { FI_HISTORY = v.Hist, FI_BETEG = v.Beteg, FI_KEZELO = unit.Kezelo, RECEPTID = "240311000011", RECEPTSTATUS = "KIADOTT", TERMEKNEV = "Amlodipin 5 mg tabletta", KIALLITAS_DATUMA = new DateTime(2024, 3, 11) },
                new EESZT_RECEPT_LISTA { FI_HISTORY = v.Hist, FI_BETEG = v.Beteg, FI_KEZELO = unit.Kezelo, RECEPTID = "261215000101", RECEPTSTATUS = "ROGZITETT", TERMEKNEV = "Amlodipin 5 mg tabletta", KIALLITAS_DATUMA = DateTime.Today });
            return await db.SaveChangesAsync();
        });
        var (browser, token) = await OpenAsync("recept24", unit, v);
        (string, string)[] visit = [("getNumberTwoRec.Ertek1", v.Hist.ToString()), ("getNumberTwoRec.Ertek2", v.Beteg.ToString())];

        string receptek = await Post(browser, token, "Receptek", visit);
        // [\s\S]* spans line breaks, so the pattern only demands that Amlodipin comes somewhere
        // before Algopyrin.
        Assert.Matches("Amlodipin 5 mg tabletta[^<]*</td>[\\s\\S]*Algopyrin 500 mg tabletta", receptek);
        Assert.Contains("<td class=\"text-center\">M5450</td>", receptek);
        // The new-prescription button is present because the visit is open.
        Assert.Contains("onclick=\"receptKereses()\" class=\"app-btn app-btn-new\">", receptek);
        string gysek = await Post(browser, token, "GYSEk", visit);
        Assert.Contains("Csuklórögzítő ortézis", gysek);
        Assert.Contains("<td class=\"text-center\">S6250</td>", gysek);
        Assert.Contains("onclick=\"NewGyse()\" class=\"app-btn app-btn-new\">", gysek);

        (string, string)[] kie = [("getNumberTwoRec.Ertek1", v.Beteg.ToString()), ("getNumberTwoRec.Ertek2", unit.Kezelo.ToString())];
        string lista = await Post(browser, token, "EesztReceptek", kie);
        Assert.Contains("<td>240311000011</td>", lista);
        Assert.Contains("<td>261215000101</td>", lista);
        // "true" followed by "false" is what a checked checkbox posts alongside its hidden field.
        // The binder reads the first value, so only active prescriptions are searched and just
        // today's row remains.
        string aktiv = await Post(browser, token, "EesztReceptekKereses", [.. kie, ("eesztRecept.AktivReceptek", "true"), ("eesztRecept.AktivReceptek", "false")]);
        Assert.DoesNotContain("240311000011", aktiv);
        Assert.Contains("<td>261215000101</td>", aktiv);
        // With the active filter off, the date range covers only the earlier row's issue date.
        string ev2024 = await Post(browser, token, "EesztReceptekKereses", [.. kie, ("eesztRecept.AktivReceptek", "false"), ("eesztRecept.DatumTol", "2024-01-01"), ("eesztRecept.DatumIg", "2024-12-31")]);
        Assert.Contains("<td>240311000011</td>", ev2024);
        Assert.DoesNotContain("261215000101", ev2024);
    }

    /// <summary>The fields of a form as the browser posts it (hidden and text inputs, text areas), some changed.</summary>
    static (string, string)[] Form(string html, params (string, string)[] changes)
    {
        // A dictionary, so a repeated name keeps its last value and the changes override what the
        // page held.
        var f = new Dictionary<string, string>();
        // This reads only inputs whose type comes before name. A missing value attribute gives an
        // empty group and so "". Select elements are not read, so their fields are posted only
        // when given in changes.
        foreach (Match m in Regex.Matches(html, "<input type=\"[a-z-]+\" name=\"([^\"]+)\"(?: value=\"([^\"]*)\")?"))
            f[m.Groups[1].Value] = System.Net.WebUtility.HtmlDecode(m.Groups[2].Value);
        // Text areas are read from their content, which must hold no nested tags.
        foreach (Match m in Regex.Matches(html, "<textarea name=\"([^\"]+)\"[^>]*>([^<]*)</textarea>"))
            f[m.Groups[1].Value] = System.Net.WebUtility.HtmlDecode(m.Groups[2].Value);
        foreach (var (k, v) in changes) f[k] = v;
        return f.Select(x => (x.Key, x.Value)).ToArray();
    }

    /// <summary>The helper console of a staff member signed in there to EESZT (the agent stand-in's user).</summary>
    static async Task<string> EesztConsoleAsync(HttpClient browser)
    {
        // The console's HTML is the form source PostForm posts from, both here and later in
        // SendAsync.
        string console = await browser.GetStringAsync("/Admin/EesztSeged");
        var eeszt = await WebSignInTests.PostForm(browser, "/Admin/EesztSeged?handler=EesztTokenLogin", console, ("eesztLoginRec.User", "dr.kovacs.anna"), ("eesztLoginRec.Pwd", "Anna-Eeszt-24"));
        // Nothing may be sent until the login handler answers "I".
        Assert.Equal("I", Value(await eeszt.Content.ReadAsStringAsync()));
        // The console HTML is returned so SendAsync can post its forms.
        return console;
    }

    /// <summary>A BEU request of the visit through the helper console's queue handler, as the panel's script sends it; "" or the refusal.</summary>
    static async Task<string> SendAsync(HttpClient browser, string console, Unit unit, Visit v, string fuggveny, string keres)
    {
        // A fresh key is fetched from /IdKey on every send.
        var key = Value(await (await WebSignInTests.PostForm(browser, "/IdKey", console)).Content.ReadAsStringAsync());
        // Ids are encrypted with that key in CryptoJS-compatible form, as the panel's script sends
        // them.
        string E(decimal x) => AesCryptoJsCompat.EncryptToCryptoJs(x.ToString(), key);
        // ExtraParam carries the referral id for addReferral and is empty for searchReferral.
        // Il_vizsker is always 0 and Close always false here.
        var r = await WebSignInTests.PostForm(browser, "/Admin/EesztSeged?handler=EesztProcess", console, ("processH.Il_kezelo", E(unit.Kezelo)), ("processH.Modul", "BEU"),
            ("processH.Fuggveny", fuggveny), ("processH.Il_history", E(v.Hist)), ("processH.ExtraParam", keres), ("processH.Il_vizsker", E(0)),
            ("processH.Il_egyseg", E(unit.Id)), ("processH.Close", "false"), ("processH.Il_beteg", E(v.Beteg)));
        // The reply's value is "" on success or the refusal text.
        return Value(await r.Content.ReadAsStringAsync());
    }

    /// <summary>Job 2: two EESZT referrals written for the open visit (one without a target institution, to be
    /// chosen later), listed, one edited (another patient's is not opened), both sent to the EESZT agent stand-in
    /// from the helper console's queue as the panel's script does — the one without a BNO code refused, then sent
    /// with it — and their EESZT ids shown; the referrals found in the EESZT listed. Needs the agent stand-in.</summary>
    [Fact]
    public async Task EesztReferralsAreWrittenEditedListedAndSentThroughTheAgent()
    {
        var unit = await UnitAsync("beutalo24");
        var v = await VisitAsync(unit, "Beutaló Bence");
        var (browser, token) = await OpenAsync("beutalo24", unit, v);
        // Ertek1 "0" asks for a blank form; Ertek2 to Ertek4 are the history, the patient and the
        // doctor.
        string uj = await Post(browser, token, "EesztBeutaloCreate", ("Get4N.Ertek1", "0"), ("Get4N.Ertek2", v.Hist.ToString()), ("Get4N.Ertek3", v.Beteg.ToString()), ("Get4N.Ertek4", unit.Kezelo.ToString()));
        Assert.Contains("Új EESZT beutaló", uj);
        // A successful save answers with "*" followed by the new referral id, which is parsed from
        // elso[1..] below.
        string elso = Value(await Post(browser, token, "EesztBeutaloSave", Form(uj, ("eesztBeutaloRec.BNO", "M5450"), ("eesztBeutaloRec.ELLINTKOD", "H2002"),
            ("eesztBeutaloRec.ELLINTNEV", "Megyei Kórház"), ("eesztBeutaloRec.ELLEGYSNEV", "Reumatológia"), ("eesztBeutaloRec.BEUTALOSZOVEG", "Derékfájás, kivizsgálás."))));
        // The second referral comes from the same blank form with only a text. It has no target
        // institution and no BNO, which the send below refuses.
        string masodik = Value(await Post(browser, token, "EesztBeutaloSave", Form(uj, ("eesztBeutaloRec.BEUTALOSZOVEG", "Látásromlás, képernyős munka."))));
        Assert.StartsWith("*", elso);
        Assert.StartsWith("*", masodik);
        decimal id1 = decimal.Parse(elso[1..]), id2 = decimal.Parse(masodik[1..]);

        string lista = await Post(browser, token, "EesztBeutaloList", ("getNumberRec.Ertek", v.Beteg.ToString()));
        Assert.Contains($"<tr data-id=\"{id2}\" data-hist=\"{v.Hist}\">", lista);
        Assert.Contains("<td>Megyei Kórház</td>", lista);
        // The right referral id with the wrong patient (the patient id plus one) gets "Nincs ilyen
        // beutaló.".
        Assert.Contains("Nincs ilyen beutaló.", await Post(browser, token, "EesztBeutaloEdit", ("Get4N.Ertek1", id2.ToString()), ("Get4N.Ertek2", (v.Beteg + 1).ToString()), ("Get4N.Ertek3", v.Hist.ToString()), ("Get4N.Ertek4", unit.Kezelo.ToString())));
        string szerk = await Post(browser, token, "EesztBeutaloEdit", ("Get4N.Ertek1", id2.ToString()), ("Get4N.Ertek2", v.Beteg.ToString()), ("Get4N.Ertek3", v.Hist.ToString()), ("Get4N.Ertek4", unit.Kezelo.ToString()));
        Assert.Contains("Látásromlás, képernyős munka.</textarea>", szerk);

        // Signed in to EESZT on the helper console; the panel's script sends through its queue handler.
        string console = await EesztConsoleAsync(browser);
        // Each send goes through the console's queue with the current visit's encrypted ids.
        Task<string> Kuld(decimal id) => SendAsync(browser, console, unit, v, "addReferral", id.ToString());
        Assert.Equal("", await Kuld(id1));
        Assert.Equal("A beutalóról hiányzik a BNO kód!", await Kuld(id2));
        // Posting the edit form back saves over id2, the same referral, now with a BNO code and
        // new text, so the resend succeeds.
        Assert.StartsWith("*", Value(await Post(browser, token, "EesztBeutaloSave", Form(szerk, ("eesztBeutaloRec.BNO", "H5200"), ("eesztBeutaloRec.BEUTALOSZOVEG", "Látásromlás, szemészeti vizsgálat.")))));
        Assert.Equal("", await Kuld(id2));
        lista = await Post(browser, token, "EesztBeutaloList", ("getNumberRec.Ertek", v.Beteg.ToString()));
        // Ordering by id puts id2's row at sent[1].
        var sent = await web.Db(db => db.EESZT_BEUTALO.AsNoTracking().Where(b => b.FI_BETEG == v.Beteg).OrderBy(b => b.ID_EESZT_BEUTALO).ToListAsync());
        // After sending, each referral holds an EESZT_ID starting with "BEU" and the state
        // KIADOTT, and the list shows that id.
        Assert.All(sent, b => { Assert.StartsWith("BEU", b.EESZT_ID); Assert.Equal("KIADOTT", b.ALLAPOT); Assert.Contains($"<td>{b.EESZT_ID}</td>", lista); });
        Assert.Equal("Látásromlás, szemészeti vizsgálat.", sent[1].BEUTALOSZOVEG);

        await web.Db(db =>
        {
            // Search results are seeded straight into EESZT_BEUTALO_KERESES; the list handler only
            // reads that table.
            db.AddRange(new EESZT_BEUTALO_KERESES { FI_BETEG = v.Beteg, FI_HISTORY = v.Hist, BEUTALOAZONOSITO = "BEU77000001", ALLAPOT = "KIADOTT", BNO = "I1090", ELLINTNEV = "Megyei Kórház" },
                new EESZT_BEUTALO_KERESES { FI_BETEG = v.Beteg, FI_HISTORY = v.Hist, BEUTALOAZONOSITO = "BEU77000002", ALLAPOT = "FOGLALT", BNO = "M5450", ELLINTNEV = "Városi Szakrendelő" });
            return db.SaveChangesAsync();
        });
        string talalt = await Post(browser, token, "EesztBeutaloKeresesList", ("getNumberRec.Ertek", v.Beteg.ToString()));
        Assert.Contains("<td>BEU77000001</td>", talalt);
        Assert.Contains("<td>BEU77000002</td>", talalt);
    }

    /// <summary>A referral sent to the EESZT from a visit at one unit is found by the EESZT referral search
    /// (BEU searchReferral, sent from the helper console) of the same patient's visit at another unit.</summary>
    [Fact]
    public async Task AReferralSentFromOneVisitIsFoundByTheSearchOfAnother()
    {
        var unit = await UnitAsync("kuld41");
        var v = await VisitAsync(unit, "Keresett Kata");
        var (browser, token) = await OpenAsync("kuld41", unit, v);
        string uj = await Post(browser, token, "EesztBeutaloCreate", ("Get4N.Ertek1", "0"), ("Get4N.Ertek2", v.Hist.ToString()), ("Get4N.Ertek3", v.Beteg.ToString()), ("Get4N.Ertek4", unit.Kezelo.ToString()));
        // [1..] drops the leading "*" of the save answer, leaving the referral id.
        string id = Value(await Post(browser, token, "EesztBeutaloSave", Form(uj, ("eesztBeutaloRec.BNO", "M5450"), ("eesztBeutaloRec.ELLINTNEV", "Megyei Kórház"))))[1..];
        Assert.Equal("", await SendAsync(browser, await EesztConsoleAsync(browser), unit, v, "addReferral", id));
        // The EESZT id stored by the send is what the other unit's search must find.
        string eesztId = await web.Db(db => db.EESZT_BEUTALO.Where(b => b.ID_EESZT_BEUTALO == decimal.Parse(id)).Select(b => b.EESZT_ID).SingleAsync());

        var masik = await UnitAsync("keres41");
        // The with expression keeps the patient and worker and swaps in a new open visit at the
        // second unit.
        var v2 = v with { Hist = await web.Db(async db =>
        {
            var h = new HISTORY { FI_BETEG = v.Beteg, FI_EGYSEG = masik.Id, FI_KEZELOORVOS = masik.Kezelo, FI_FELVIVO = masik.Kezelo, FI_KEZELO = masik.Kezelo, HISTTIPUS = "E", HISTLEZARVA = "N", ERKEZESIDO = DateTime.Now, MODDATUM = DateTime.Now };
            db.Add(h);
            await db.SaveChangesAsync();
            return h.ID_HISTORY;
        }) };
        var (kereso, token2) = await OpenAsync("keres41", masik, v2);
        // Before its own search runs, the second unit finds nothing for the patient.
        Assert.Contains("Nincs talált beutaló.", await Post(kereso, token2, "EesztBeutaloKeresesList", ("getNumberRec.Ertek", v.Beteg.ToString())));
        // searchReferral is sent with an empty ExtraParam, from the second browser's own console
        // session.
        Assert.Equal("", await SendAsync(kereso, await EesztConsoleAsync(kereso), masik, v2, "searchReferral", ""));
        string talalt = await Post(kereso, token2, "EesztBeutaloKeresesList", ("getNumberRec.Ertek", v.Beteg.ToString()));
        Assert.Contains($"<td>{eesztId}</td>", talalt);
        // The sender cell names the first unit's doctor user, not the searching one.
        Assert.Contains("<td>Üzemorvos kuld41 ", talalt);   // the unit that sent it
    }
}
