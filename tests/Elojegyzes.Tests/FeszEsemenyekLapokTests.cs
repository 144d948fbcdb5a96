/*
 * Drives the restriction, diagnosis and procedure panels of one occupational-health visit through
 * the workspace page's POST handlers, and checks both the HTML they return and the rows left in
 * the database. Each test follows the same order. UnitAsync creates a unit and a doctor.
 * VisitAsync creates a worker with a closed earlier visit and an open current one. web.Db seeds
 * the lookup rows the panel reads. Only then does OpenAsync load the page, giving the browser and
 * token that every Post reuses. Ids come from one shared static counter, so the keys seeded by
 * different tests never coincide.
 */
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.PostgresStandIn;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using static Elojegyzes.Tests.FeszWorkspace;

namespace Elojegyzes.Tests;
/// <summary>
/// A factory type of its own, built with the "_lapok" suffix, gives this class a class fixture
/// instance separate from the other workspace test classes.
/// </summary>
public class FeszEsemenyekLapokFactory() : SuffixedWebFactory("_lapok");

/// <summary>
/// The FESZ visit workspace's panels of one visit (FESZ/Esemenyek/FeszEsemenyek): work
/// restrictions, diagnoses, procedures, as a signed-in occupational doctor uses them through the page's
/// handlers. Each test makes its own unit, doctor and worker.
/// </summary>
[Collection("web")]
public class FeszEsemenyekLapokTests(FeszEsemenyekLapokFactory web) : IClassFixture<FeszEsemenyekLapokFactory>
{
    /// <summary>
    /// Each NextId call adds 10, so the first id handed out is 30010. The sibling Oep class starts
    /// at 40000, so the two ranges only meet after this class has used 1000 ids.
    /// </summary>
    static int nextId = 30000;
    /// <summary>
    /// Interlocked.Add makes the step atomic, so concurrent callers still get distinct ids. The int
    /// result is widened to decimal because the entity keys set from it are decimal.
    /// </summary>
    static decimal NextId() => Interlocked.Add(ref nextId, 10);

    /// <summary>
    /// The rights given to the test doctor through DoctorAsync: the page itself plus each panel the
    /// tests below post to.
    /// </summary>
    static readonly string[] Rights = ["FeszEsemenyekPage", "esemeny", "beteg", "Korlatozasok", "Diagnozis", "beavatkozas", "H2"];

    record Unit(decimal Id, decimal Kezelo);
    /// <summary>
    /// Hist and Vizsg are the open visit's history and examination ids. KorabbiHist and
    /// KorabbiVizsg belong to the closed earlier visit, on which the tests seed the "earlier" rows
    /// a panel must offer.
    /// </summary>
    record Visit(decimal Beteg, decimal Dolgozo, decimal Hist, decimal Vizsg, decimal KorabbiHist, decimal KorabbiVizsg);

    /// <summary>A unit with a doctor who may treat there and has the workspace's rights (as in FeszEsemenyekTests).</summary>
    async Task<Unit> UnitAsync(string user)
    {
        // DoctorAsync returns the unit id and the doctor's kezelo id, which later become the
        // FI_KEZELO and FI_KEZELOORVOS values of every seeded row.
        var (id, kezelo) = await web.DoctorAsync(user, Rights);
        return new Unit(id, kezelo);
    }

    /// <summary>A worker with an earlier visit and an open one at the unit, each with its examination.</summary>
    Task<Visit> VisitAsync(Unit unit, string nev) => web.Db(async db =>
    {
        // The TAJ is the counter padded to nine digits, so an id of 30010 becomes "000030010" and
        // every worker gets a distinct value.
        var beteg = new BETEG { TAJ = NextId().ToString("000000000"), BETEGNEV = nev, ANYJANEV = "Anyja " + nev, SZULDAT = new DateTime(1980, 5, 6), MODDATUM = DateTime.Now, ARCHIV = "N", PASSZIV = "N", MEGHALT = "N" };
        db.Add(beteg);
        // Saved on its own first, because ID_BETEG is assigned on save and the worker and
        // histories below reference it.
        await db.SaveChangesAsync();
        // The worker's key is set by hand from the counter, unlike the patient's key.
        decimal dolgozo = NextId();
        db.Add(new FE_MUNKAVALLALO { ID_MUNKAVALLALO = dolgozo, FI_BETEG = beteg.ID_BETEG, TAJ = beteg.TAJ, NEV = nev, SZULDAT = beteg.SZULDAT });
        // The two histories differ only in arrival time and in HISTLEZARVA: "I" for the earlier
        // visit a year back, "N" for the current one.
        var korabbi = new HISTORY { FI_BETEG = beteg.ID_BETEG, FI_EGYSEG = unit.Id, FI_KEZELOORVOS = unit.Kezelo, FI_FELVIVO = unit.Kezelo, FI_KEZELO = unit.Kezelo, HISTTIPUS = "E", HISTLEZARVA = "I", ERKEZESIDO = DateTime.Today.AddYears(-1), MODDATUM = DateTime.Now };
        var most = new HISTORY { FI_BETEG = beteg.ID_BETEG, FI_EGYSEG = unit.Id, FI_KEZELOORVOS = unit.Kezelo, FI_FELVIVO = unit.Kezelo, FI_KEZELO = unit.Kezelo, HISTTIPUS = "E", HISTLEZARVA = "N", ERKEZESIDO = DateTime.Now, MODDATUM = DateTime.Now };
        db.AddRange(korabbi, most);
        // The second save assigns both ID_HISTORY values before the examinations point at them.
        await db.SaveChangesAsync();
        decimal kv = NextId(), v = NextId();
        db.Add(new FE_VIZSGALAT { ID_VIZSGALAT = kv, FI_HISTORY = korabbi.ID_HISTORY, FI_MUNKAVALLALO = dolgozo });
        db.Add(new FE_VIZSGALAT { ID_VIZSGALAT = v, FI_HISTORY = most.ID_HISTORY, FI_MUNKAVALLALO = dolgozo });
        await db.SaveChangesAsync();
        // The returned record carries only the ids the tests post or filter on later.
        return new Visit(beteg.ID_BETEG, dolgozo, most.ID_HISTORY, v, korabbi.ID_HISTORY, kv);
    });

    async Task<(HttpClient Browser, string Token)> OpenAsync(string user, Unit unit, Visit v)
    {
        var (browser, html) = await web.OpenWorkspaceAsync(user, unit.Id, v.Beteg);
        // The restriction button's presence shows the page rendered with the rights granted above
        // before any panel is called.
        Assert.Contains("id=\"korlGomb\"", html);
        // The token read from the page is sent with every later Post from this browser.
        return (browser, WebSignInTests.Token(html));
    }

    /// <summary>Job 1: the restrictions of a visit's examination — the earlier ones offered, two added from the
    /// helper list (the same type twice is stored once), one deleted.</summary>
    [Fact]
    public async Task RestrictionsAreAddedFromTheHelperListOnceEachShownWithTheEarlierOnesAndDeleted()
    {
        var unit = await UnitAsync("korlat");
        var v = await VisitAsync(unit, "Korlát Kata");
        decimal emeles = NextId(), magas = NextId(), ejszaka = NextId();
        await web.Db(async db =>
        {
            // The categories are shared by all tests. They are added only when "F" is missing, so
            // a database that already holds them is left as it is.
            if (!await db.FE_KORLATOZAS_TIPUS_KAT.AnyAsync(k => k.KAT == "F"))
                db.AddRange(new FE_KORLATOZAS_TIPUS_KAT { KAT = "F", NEV = "Fizikai", ERVENYES = "I" },
                    new FE_KORLATOZAS_TIPUS_KAT { KAT = "M", NEV = "Munkaidő", ERVENYES = "I" });
            // Two types are added in category F and one in M. The night-shift restriction on the
            // earlier examination is the row the panel must offer as an earlier one.
            db.AddRange(new FE_KORLATOZAS_TIPUS { ID_KORL_TIPUS = emeles, KAT = "F", NEV = "Emelés 10 kg felett", ERVENYES = "I" },
                new FE_KORLATOZAS_TIPUS { ID_KORL_TIPUS = magas, KAT = "F", NEV = "Magasban végzett munka", ERVENYES = "I" },
                new FE_KORLATOZAS_TIPUS { ID_KORL_TIPUS = ejszaka, KAT = "M", NEV = "Éjszakai műszak", ERVENYES = "I" },
                new FE_KORLATOZAS { ID_KORLATOZAS = NextId(), FI_KORL_TIPUS = ejszaka, FI_VIZSGALAT = v.KorabbiVizsg, JELLEG = "I" });
            return await db.SaveChangesAsync();
        });
        var (browser, token) = await OpenAsync("korlat", unit, v);
        (string, string)[] start = [("getNumberTwoRec.Ertek1", v.Dolgozo.ToString()), ("getNumberTwoRec.Ertek2", v.Vizsg.ToString())];

        // The current examination has no restriction yet, so the panel shows "Nincs korlátozás"
        // and lists the earlier night-shift row with a button that calls feszKorl.felvesz with its
        // type id.
        string panel = await Post(browser, token, "Korlatozasstart", start);
        Assert.Contains("Korlát Kata", panel);
        Assert.Contains("Nincs korlátozás", panel);
        Assert.Matches($"<td>Éjszakai műszak</td>\\s*<td>M</td>\\s*<td><button type=\"button\" onclick=\"feszKorl.felvesz\\({ejszaka}\\)\">", panel);

        // The helper answers with one button per category, each with its data-kat code.
        string kategoriak = await Post(browser, token, "Korlatozashelper");
        Assert.Contains("data-kat=\"F\"", kategoriak);
        Assert.Contains(">Munkaidő</button>", kategoriak);
        // Rows for category F hold only the two F types; the M night shift is left out.
        string tipusok = await Post(browser, token, "Korlatozashelperrows", ("GetString.Ertek", "F"));
        Assert.Contains($"<tr data-tipus=\"{emeles}\">", tipusok);
        Assert.Contains($"<tr data-tipus=\"{magas}\">", tipusok);
        Assert.DoesNotContain("Éjszakai", tipusok);

        // Each new type is added against the current examination; Ertek1 is the type id and Ertek2
        // the examination id.
        foreach (decimal t in new[] { emeles, magas })
            Assert.Equal("Siker", Value(await Post(browser, token, "Korlatozasnew", ("getNumberTwoRec.Ertek1", t.ToString()), ("getNumberTwoRec.Ertek2", v.Vizsg.ToString()))));
        // The repeated lifting type gets an empty answer instead of "Siker", and the query below
        // confirms no second row was stored.
        Assert.Equal("", Value(await Post(browser, token, "Korlatozasnew", ("getNumberTwoRec.Ertek1", emeles.ToString()), ("getNumberTwoRec.Ertek2", v.Vizsg.ToString()))));

        // Ordering by ID_KORLATOZAS gives insertion order, so felvett[0] is the lifting
        // restriction and felvett[1] the work-at-height one.
        var felvett = await web.Db(db => db.FE_KORLATOZAS.Where(k => k.FI_VIZSGALAT == v.Vizsg).OrderBy(k => k.ID_KORLATOZAS).ToListAsync());
        Assert.Equal(new decimal?[] { emeles, magas }, felvett.Select(k => k.FI_KORL_TIPUS));
        panel = await Post(browser, token, "Korlatozasstart", start);
        Assert.DoesNotContain("Nincs korlátozás", panel);
        // The newline and twenty spaces must match the rendered row exactly, so reindenting the
        // panel's template breaks this assertion.
        Assert.Contains($"<tr data-id=\"{felvett[0].ID_KORLATOZAS}\">\n                    <td>Emelés 10 kg felett</td>", panel);
        Assert.Contains("<td>Magasban végzett munka</td>", panel);

        // Deletion takes the restriction row's own id, not its type id.
        Assert.Equal("Siker", Value(await Post(browser, token, "Korlatozasdel", ("getNumberTwoRec.Ertek1", felvett[0].ID_KORLATOZAS.ToString()))));
        panel = await Post(browser, token, "Korlatozasstart", start);
        Assert.DoesNotContain("Emelés 10 kg felett", panel);
        // The remaining restriction still offers a delete button bound to its row id.
        Assert.Contains($"onclick=\"feszKorl.torol({felvett[1].ID_KORLATOZAS})\"", panel);
    }

    /// <summary>Job 2: the diagnoses (BNO) of a visit — the panel, the unit's favourites and the earlier ones offered,
    /// search (one code that does not exist) and tree, two added (the same code twice is refused), type changed,
    /// a code marked a favourite of the unit and unmarked, one deleted.</summary>
    [Fact]
    public async Task DiagnosesAreFoundAddedOnceRetypedMarkedFavouriteAndDeleted()
    {
        var unit = await UnitAsync("diagnozis");
        var v = await VisitAsync(unit, "Diag Dóra");
        // Codes are built from the chapter's id so each run's codes are unique. If fejezet is
        // 30110, kod is "T30110" and the children are "T30110.1", ".2" and ".9".
        decimal fejezet = NextId(), elso = NextId(), masodik = NextId(), regi = NextId();
        string kod = "T" + fejezet;
        await web.Db(async db =>
        {
            // The diagnosis types are shared and are seeded only when type "1" is missing.
            if (!await db._DIAGTIP.AnyAsync(t => t.ID_DIAGTIP == "1"))
                db.AddRange(new _DIAGTIP { ID_DIAGTIP = "1", DIAGTIPNEV = "Fődiagnózis", FELVETEL = "M", ARCHIV = "N" },
                    new _DIAGTIP { ID_DIAGTIP = "3", DIAGTIPNEV = "Egyéb diagnózis", FELVETEL = "M", ARCHIV = "N" });
            // The chapter sits at FI_BNOFA 0 with three children; ".9" has BNOERV "N" and must
            // stay out of searches. elso is the unit's favourite through EGYSBNO, and masodik is
            // the earlier visit's diagnosis.
            db.AddRange(new _BNO { ID_BNO = fejezet, FI_BNOFA = 0, BNOKOD = kod, BNONEV = "Próba fejezet", BNOERV = "I" },
                new _BNO { ID_BNO = elso, FI_BNOFA = fejezet, BNOKOD = kod + ".1", BNONEV = "Első próba betegség", BNOERV = "I" },
                new _BNO { ID_BNO = masodik, FI_BNOFA = fejezet, BNOKOD = kod + ".2", BNONEV = "Második próba betegség", BNOERV = "I" },
                new _BNO { ID_BNO = regi, FI_BNOFA = fejezet, BNOKOD = kod + ".9", BNONEV = "Régi próba betegség", BNOERV = "N" },
                new EGYSBNO { IF_EGYSEG = unit.Id, IF_BNO = elso },
                new DIAGNOZIS { FI_HISTORY = v.KorabbiHist, FI_DIAGTIP = "1", DIAGKOD = masodik, DIAGDATUM = DateTime.Today.AddYears(-1), FI_KEZELO = unit.Kezelo, MODDATUM = DateTime.Now, LATIN = "Második próba betegség" });
            return await db.SaveChangesAsync();
        });
        var (browser, token) = await OpenAsync("diagnozis", unit, v);
        (string, string) hist = ("idClass.Id", v.Hist.ToString());

        Assert.Contains("id=\"bnoSzerk\" data-lista=\"2\"", await Post(browser, token, "Diagnozisstart"));
        Assert.Contains($"<td>{kod}.1</td>", await Post(browser, token, "Egysbno"));
        // Ertek1 is the patient and Ertek2 the current history; the earlier visit's masodik
        // diagnosis comes back with its type name.
        string korabbi = await Post(browser, token, "Diagnoziskorabbi", ("getNumberThreeRec.Ertek1", v.Beteg.ToString()), ("getNumberThreeRec.Ertek2", v.Hist.ToString()), ("getNumberThreeRec.Ertek3", "0"));
        Assert.Contains($"<td>{kod}.2</td>", korabbi);
        Assert.Contains("<td>Fődiagnózis</td>", korabbi);
        // The prefix kod + "." matches both valid children but not the ".9" one with BNOERV "N". A
        // prefix ending in "X" matches nothing and gets "Nincs találat.".
        string talalat = await Post(browser, token, "Bnosearch", ("GetSSS.Ertek1", kod + "."));
        Assert.Matches($"<td>{kod}.1</td>\\s*<td>Első próba betegség</td>", talalat);
        Assert.Contains($"<td>{kod}.2</td>", talalat);
        Assert.DoesNotContain("Régi", talalat);
        Assert.Contains("Nincs találat.", await Post(browser, token, "Bnosearch", ("GetSSS.Ertek1", kod + ".X")));
        // The tree rows for the chapter id list its children by BNO id.
        string fa = await Post(browser, token, "Bnotreerows", ("getNumberRec.Ertek", fejezet.ToString()));
        Assert.Contains($"<li data-id=\"{masodik}\">", fa);
        Assert.Contains($"<li data-id=\"{elso}\">", fa);

        // A successful insert answers with an empty value. Repeating elso on the same history
        // returns the refusal text and stores nothing, so exactly two rows remain.
        foreach (decimal bno in new[] { elso, masodik })
            Assert.Equal("", Value(await Post(browser, token, "Bnoinsert", ("getNumberTwoRec.Ertek1", bno.ToString()), ("getNumberTwoRec.Ertek2", v.Hist.ToString()))));
        Assert.Equal("Már korábban beillesztette a BNO-t!", Value(await Post(browser, token, "Bnoinsert", ("getNumberTwoRec.Ertek1", elso.ToString()), ("getNumberTwoRec.Ertek2", v.Hist.ToString()))));
        var diag = await web.Db(db => db.DIAGNOZIS.Where(d => d.FI_HISTORY == v.Hist).OrderBy(d => d.ID_DIAGNOZIS).ToListAsync());
        Assert.Equal(new[] { elso, masodik }, diag.Select(d => d.DIAGKOD));

        // DiagtipMod takes the new type code first and the diagnosis row id second, so masodik's
        // row becomes type "1".
        Assert.Equal("", Value(await Post(browser, token, "DiagtipMod", ("getStringTwoRec.Ertek1", "1"), ("getStringTwoRec.Ertek2", diag[1].ID_DIAGNOZIS.ToString()))));
        // Marking masodik a favourite of the signed-in unit makes the active list offer
        // feszBeav-style kedvencLe for it below.
        Assert.Equal("", Value(await Post(browser, token, "BnoStar", ("idClass.Id", masodik.ToString()))));
        string akt = await Post(browser, token, "Diagnozisact", hist);
        Assert.Matches($"<select data-id=\"{diag[1].ID_DIAGNOZIS}\"[^>]*>\\s*<option value=\"1\" selected=\"selected\">Fődiagnózis</option>", akt);
        Assert.Contains($"onclick=\"feszBno.kedvencLe({masodik})\"", akt);
        // Unmarking elso leaves masodik as the unit's only EGYSBNO row.
        Assert.Equal("", Value(await Post(browser, token, "BnoStarLe", ("idClass.Id", elso.ToString()))));
        Assert.Equal(new[] { masodik }, await web.Db(db => db.EGYSBNO.Where(f => f.IF_EGYSEG == unit.Id).Select(f => f.IF_BNO).ToListAsync()));

        // Bnodel deletes by diagnosis row id: diag[0] is elso's row.
        Assert.Equal("", Value(await Post(browser, token, "Bnodel", ("getNumberTwoRec.Ertek1", diag[0].ID_DIAGNOZIS.ToString()))));
        akt = await Post(browser, token, "Diagnozisact", hist);
        Assert.DoesNotContain("Első próba", akt);
        Assert.Contains("<td>Második próba betegség</td>", akt);
    }

    /// <summary>Job 3: the procedures (OENO) of a visit — the panel, the unit's list and the earlier ones offered,
    /// search (one code that does not exist), two added, one put on the unit's list (BeavStar with the unit
    /// and the procedure in their places) and one taken off, kind and quantity changed, one deleted.</summary>
    [Fact]
    public async Task ProceduresAreFoundAddedFavouredChangedAndDeleted()
    {
        var unit = await UnitAsync("beavatkozas");
        var v = await VisitAsync(unit, "Beav Béla");
        decimal egy = NextId(), ketto = NextId(), regi = NextId();
        // Procedure codes get a digit appended with no dot, e.g. "B30210" gives "B302101",
        // "B302102" and "B302109", so a search on kod alone matches all three prefixes.
        string kod = "B" + egy;
        await web.Db(async db =>
        {
            // The procedure kinds are shared and are seeded only when "V" is missing.
            if (!await db.BEAV_JELLEG.AnyAsync(j => j.KOD == "V"))
                db.AddRange(new BEAV_JELLEG { KOD = "V", MEGNEV = "Végzett", ARCHIV = "N" }, new BEAV_JELLEG { KOD = "K", MEGNEV = "Kért", ARCHIV = "N" });
            // regi has BEAVERV "N" and must stay out of searches. egy is already on the unit's
            // list, and ketto was done on the earlier visit.
            db.AddRange(new _BEAV { ID_BEAV = egy, BEAVKOD = kod + "1", BEAVNEV = "Próba mérés", NEMETPONT = 10, BEAVERV = "I" },
                new _BEAV { ID_BEAV = ketto, BEAVKOD = kod + "2", BEAVNEV = "Próba vizsgálat", NEMETPONT = 20, BEAVERV = "I" },
                new _BEAV { ID_BEAV = regi, BEAVKOD = kod + "9", BEAVNEV = "Régi próba", NEMETPONT = 5, BEAVERV = "N" },
                new EGYSBEAV { IF_EGYSEG = unit.Id, IF_BEAV = egy },
                new AMBBEAV { IF_HISTORY = v.KorabbiHist, IF_BEAV = ketto, BEAVMENNY = 1, FI_KEZELO = unit.Kezelo, MODDATUM = DateTime.Today.AddYears(-1), FI_BEAV_JELLEG = "V" });
            return await db.SaveChangesAsync();
        });
        var (browser, token) = await OpenAsync("beavatkozas", unit, v);

        Assert.Contains("id=\"beavSzerk\" data-lista=\"2\"", await Post(browser, token, "Beavatkstart"));
        Assert.Contains($"<td>{kod}1</td>", await Post(browser, token, "EgysOeno"));
        // Given the patient and the current history, the earlier visit's ketto row is listed.
        Assert.Contains($"<td>{kod}2</td>", await Post(browser, token, "Beavatkkorabbi", ("getNumberThreeRec.Ertek1", v.Beteg.ToString()), ("getNumberThreeRec.Ertek2", v.Hist.ToString())));
        string talalat = await Post(browser, token, "OenoSearch", ("getStringTwoRec.Ertek1", kod));
        Assert.Matches($"<td>{kod}1</td>\\s*<td>Próba mérés</td>", talalat);
        Assert.Contains($"<td>{kod}2</td>", talalat);
        Assert.DoesNotContain("Régi", talalat);
        Assert.Contains("Nincs találat.", await Post(browser, token, "OenoSearch", ("getStringTwoRec.Ertek1", kod + "X")));

        // Oenoinsert takes the procedure, the history, the unit and the kind code, in that order;
        // "V" must be one of the BEAV_JELLEG codes seeded above.
        foreach (decimal beav in new[] { egy, ketto })
            Assert.Equal("", Value(await Post(browser, token, "Oenoinsert", ("get3Number1StringRec.Ertek1", beav.ToString()), ("get3Number1StringRec.Ertek2", v.Hist.ToString()),
                ("get3Number1StringRec.Ertek3", unit.Id.ToString()), ("get3Number1StringRec.Ertek4", "V"))));
        // Only the procedure id is posted; the handler supplies the unit, so ketto joins egy on
        // the unit's list.
        Assert.Equal("", Value(await Post(browser, token, "BeavStar", ("idClass.Id", ketto.ToString()))));
        // Ordering by ID_AMBBEAV gives insertion order, so sorok[1] is ketto's row.
        var sorok = await web.Db(db => db.AMBBEAV.Where(a => a.IF_HISTORY == v.Hist).OrderBy(a => a.ID_AMBBEAV).ToListAsync());
        Assert.Equal(new[] { egy, ketto }, sorok.Select(a => a.IF_BEAV));
        // Both modify handlers take the new value first and the AMBBEAV row id second.
        Assert.Equal("", Value(await Post(browser, token, "BeavjellegMod", ("getStringTwoRec.Ertek1", "K"), ("getStringTwoRec.Ertek2", sorok[1].ID_AMBBEAV.ToString()))));
        Assert.Equal("", Value(await Post(browser, token, "BeavMennyMod", ("getStringTwoRec.Ertek1", "3"), ("getStringTwoRec.Ertek2", sorok[1].ID_AMBBEAV.ToString()))));
        string akt = await Post(browser, token, "Beavatkact", ("idClass.Id", v.Hist.ToString()));
        Assert.Contains($"value=\"3\" data-id=\"{sorok[1].ID_AMBBEAV}\"", akt);
        // The pattern lets any options precede the selected one, so it holds whatever order the
        // kinds are listed in.
        Assert.Matches($"<select data-id=\"{sorok[1].ID_AMBBEAV}\"[^>]*>(\\s*<option value=\"\\w\">[^<]*</option>)*\\s*<option value=\"K\" selected=\"selected\">Kért</option>", akt);
        Assert.Contains($"onclick=\"feszBeav.kedvencLe({ketto})\"", akt);

        // Taking egy off the list leaves ketto as the unit's only EGYSBEAV row.
        Assert.Equal("", Value(await Post(browser, token, "BeavStarLe", ("idClass.Id", egy.ToString()))));
        Assert.Equal(new[] { ketto }, await web.Db(db => db.EGYSBEAV.Where(f => f.IF_EGYSEG == unit.Id).Select(f => f.IF_BEAV).ToListAsync()));
        // Oenodel deletes by AMBBEAV row id, removing egy's procedure from the visit.
        Assert.Equal("", Value(await Post(browser, token, "Oenodel", ("getNumberTwoRec.Ertek1", sorok[0].ID_AMBBEAV.ToString()))));
        akt = await Post(browser, token, "Beavatkact", ("idClass.Id", v.Hist.ToString()));
        Assert.DoesNotContain("Próba mérés", akt);
        Assert.Contains("<td>Próba vizsgálat</td>", akt);
    }
}
