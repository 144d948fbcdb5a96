/*
 * Tests, through the FESZ workspace page's handlers, the panels for vaccinations (OLTASOK),
 * hearing tests (FE_HALLASGORBE), licences with restrictions (FE_JOGSI) and EESZT licence
 * certificates (VEN). OpenAsync runs first in each test. It makes a doctor with Rights, a BETEG
 * and a matching FE_MUNKAVALLALO, opens the workspace and reads the token that every later Post
 * from FeszWorkspace sends. Handlers answer either with HTML fragments, checked by string search,
 * or with JSON of the form {"value":...}, where an empty value is the success answer these tests
 * expect. Rows are then checked straight in the database through web.Db.
 */
using System.Net;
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

public class FeszEsemenyekDolgozoFactory() : SuffixedWebFactory("_dolgozo");

/// <summary>
/// The FESZ visit workspace's panels of vaccinations, driving-licence fitness and hearing
/// test, through the page's handlers as a signed-in occupational doctor uses them.
/// </summary>
[Collection("web")]
public class FeszEsemenyekDolgozoTests(FeszEsemenyekDolgozoFactory web) : IClassFixture<FeszEsemenyekDolgozoFactory>
{
    /// <summary>
    /// Shared by all tests of the class. Interlocked.Add returns the value after adding, so
    /// successive calls give 30010, 30020 and so on, each distinct even when called from parallel
    /// tests.
    /// </summary>
    static int nextId = 30000;
    static decimal NextId() => Interlocked.Add(ref nextId, 10);

    /// <summary>
    /// Granted to each test's doctor; together they cover every panel tested here.
    /// </summary>
    static readonly string[] Rights = ["FeszEsemenyekPage", "esemeny", "beteg", "oltasok", "hallasgorbe", "Jogositvany", "Korlatozasok", "H2"];

    /// <summary>A unit, a doctor with the rights of the panels, a worker; signed in, the worker's workspace open.</summary>
    async Task<(HttpClient Browser, string Html, string Token, decimal Beteg, decimal Kezelo, decimal Dolgozo)> OpenAsync(string user, string nev)
    {
        var (unit, kezelo) = await web.DoctorAsync(user, Rights);
        var (beteg, dolgozo) = await web.Db(async db =>
        {
            // NextId with nine digits gives the TAJ, e.g. 30010 becomes "000030010", so each
            // patient gets its own. The BETEG is saved first so its ID_BETEG can go into FI_BETEG.
            var b = new BETEG { TAJ = NextId().ToString("000000000"), BETEGNEV = nev, ANYJANEV = "Anyja " + nev, SZULDAT = new DateTime(1980, 5, 6), MODDATUM = DateTime.Now, ARCHIV = "N", PASSZIV = "N", MEGHALT = "N" };
            db.Add(b);
            await db.SaveChangesAsync();
            // The worker's id is set here from a second NextId rather than by the database, and
            // its torzsszam is that id prefixed with T.
            decimal id = NextId();
            db.Add(new FE_MUNKAVALLALO { ID_MUNKAVALLALO = id, FI_BETEG = b.ID_BETEG, TAJ = b.TAJ, NEV = nev, SZULDAT = b.SZULDAT, torzsszam = "T" + id });
            await db.SaveChangesAsync();
            return (b.ID_BETEG, id);
        });
        var (browser, html) = await web.OpenWorkspaceAsync(user, unit, beteg);
        // The token read from the opened workspace is passed to every later Post of the test.
        return (browser, html, WebSignInTests.Token(html), beteg, kezelo, dolgozo);
    }

    [Fact]
    public async Task VaccinationsAreSavedEditedListedAndDeletedByArchiving()
    {
        var (browser, html, token, beteg, kezelo, _) = await OpenAsync("oltas23", "Oltott Olga");
        Assert.Contains("id=\"oltasokGomb\"", html);
        (string, string)[] Oltas(decimal id, string anyag, string datum) =>
            [("OltasokSave.ID_OLTASOK", id.ToString()), ("OltasokSave.FI_BETEG", beteg.ToString()), ("OltasokSave.FI_KEZELO", kezelo.ToString()),
             ("OltasokSave.FI_BEADO", kezelo.ToString()), ("OltasokSave.DATUM", datum), ("OltasokSave.OLTOANYAG", anyag),
             ("OltasokSave.GYSZAM", "GY-" + anyag), ("OltasokSave.munkakor", "true")];

        // Id 0 makes a new row; on success the handler answers {"value":""}.
        Assert.Equal("{\"value\":\"\"}", await Post(browser, token, "Oltasoksave", Oltas(0, "Tetanusz", "2026-01-10")));
        Assert.Equal("{\"value\":\"\"}", await Post(browser, token, "Oltasoksave", Oltas(0, "Hepatitis B", "2026-02-20")));
        // Ordered by DATUM, so ids[0] is the January row and ids[1] the February one.
        var ids = await web.Db(db => db.OLTASOK.Where(o => o.FI_BETEG == beteg).OrderBy(o => o.DATUM).Select(o => o.ID_OLTASOK).ToListAsync());
        Assert.Equal(2, ids.Count);

        // OltasokC opens the form of one row, given its id and the patient.
        string form = await Post(browser, token, "OltasokC", ("getNumberTwoRec.Ertek1", ids[0].ToString()), ("getNumberTwoRec.Ertek2", beteg.ToString()));
        Assert.Contains("value=\"Tetanusz\"", form);
        Assert.Contains("value=\"2026-01-10\"", form);
        // Posting with the existing id changes that row; the later list shows no third
        // vaccination.
        Assert.Equal("{\"value\":\"\"}", await Post(browser, token, "Oltasoksave", Oltas(ids[0], "Tetanusz-diftéria", "2026-01-11")));

        string list = await Post(browser, token, "Oltasok", ("getNumberRec.Ertek", beteg.ToString()));
        Assert.Contains("<td class=\"oltoanyag\">Tetanusz-diftéria</td>", list);
        Assert.Contains("<td class=\"oltoanyag\">Hepatitis B</td>", list);
        Assert.Contains("Dr. oltas23", list);
        // The February row comes before the January one: newest first.
        Assert.True(list.IndexOf("Hepatitis B") < list.IndexOf("Tetanusz-diftéria"));

        // OltasokDel archives: the row drops out of the list but stays in the table with ARCHIV
        // "I".
        await Post(browser, token, "OltasokDel", ("getNumberRec.Ertek", ids[1].ToString()));
        list = await Post(browser, token, "Oltasok", ("getNumberRec.Ertek", beteg.ToString()));
        Assert.DoesNotContain("Hepatitis B", list);
        Assert.Contains("Tetanusz-diftéria", list);
        Assert.Equal("I", await web.Db(db => db.OLTASOK.Where(o => o.ID_OLTASOK == ids[1]).Select(o => o.ARCHIV).SingleAsync()));
    }
    [Fact]
    public async Task HearingTestsAreSavedEditedListedNewestFirstGraphedAndDeleted()
    {
        var (browser, html, token, beteg, _, _) = await OpenAsync("hallas23", "Halló Hugó");
        Assert.Contains("id=\"hallasGomb\"", html);
        // Each frequency has a j field and a b field, twenty in all. Teszt posts every one,
        // sending an empty string where no value is given, since the default tuple's Ertek is
        // null.
        string[] frek = ["125", "250", "500", "1000", "1500", "2000", "3000", "4000", "6000", "8000"];
        (string, string)[] Teszt(decimal id, string datum, params (string Nev, string Ertek)[] ertekek) =>
            [("saveHallas.id_hallas", id.ToString()), ("saveHallas.fi_beteg", beteg.ToString()), ("saveHallas.datum", datum),
             .. frek.SelectMany(f => new[] { "j" + f, "b" + f }).Select(n => ("saveHallas." + n, ertekek.FirstOrDefault(e => e.Nev == n).Ertek ?? ""))];

        Assert.Equal("{\"value\":\"\"}", await Post(browser, token, "SavetHallasgorbe", Teszt(0, "2026-01-10", ("j1000", "20"), ("b1000", "15"), ("j4000", "40"))));
        Assert.Equal("{\"value\":\"\"}", await Post(browser, token, "SavetHallasgorbe", Teszt(0, "2026-06-10", ("j1000", "25"), ("b4000", "45"))));
        // A non-numeric value and the id of no existing row both answer with the error text and
        // add nothing, as the count of two shows.
        Assert.Equal("Hiba a mentés során!", Value(await Post(browser, token, "SavetHallasgorbe", Teszt(0, "2026-03-10", ("j1000", "húsz")))));
        Assert.Equal("Hiba a mentés során!", Value(await Post(browser, token, "SavetHallasgorbe", Teszt(999999, "2026-03-10", ("j1000", "20")))));
        var ids = await web.Db(db => db.FE_HALLASGORBE.Where(h => h.FI_BETEG == beteg).OrderBy(h => h.DATUM).Select(h => h.ID_HALLAS).ToListAsync());
        Assert.Equal(2, ids.Count);

        string form = await Post(browser, token, "HallasgorbeC", ("getNumberTwoRec.Ertek1", ids[0].ToString()), ("getNumberTwoRec.Ertek2", beteg.ToString()));
        Assert.Contains("name=\"saveHallas.j4000\" value=\"40\"", form);
        // HallasgorbeC with id 0 gives an empty form that already carries the patient id.
        Assert.Contains($"name=\"saveHallas.fi_beteg\" value=\"{beteg}\"", await Post(browser, token, "HallasgorbeC", ("getNumberTwoRec.Ertek1", "0"), ("getNumberTwoRec.Ertek2", beteg.ToString())));
        // The first test is saved again; j4000, left empty this time, is stored empty and the
        // graph returns it as null.
        Assert.Equal("{\"value\":\"\"}", await Post(browser, token, "SavetHallasgorbe", Teszt(ids[0], "2026-01-11", ("j1000", "30"), ("b1000", "15"))));

        string list = await Post(browser, token, "Hallasgorbe", ("getNumberRec.Ertek", beteg.ToString()));
        // The June row comes before the January one, newest first, and dates are shown as
        // yyyy.MM.dd.
        Assert.True(list.IndexOf($"data-hallas=\"{ids[1]}\"") < list.IndexOf($"data-hallas=\"{ids[0]}\""));
        Assert.Contains("2026.01.11", list);
        var graph = System.Text.Json.JsonSerializer.Deserialize<System.Text.Json.JsonElement>(await Post(browser, token, "HallasgorbeGraph", ("getNumberRec.Ertek", ids[0].ToString())));
        Assert.Equal(30, graph.GetProperty("j1000").GetDecimal());
        Assert.Equal(System.Text.Json.JsonValueKind.Null, graph.GetProperty("j4000").ValueKind);

        // Unlike vaccinations, HallasgorbeDel removes the row itself.
        await Post(browser, token, "HallasgorbeDel", ("getNumberRec.Ertek", ids[1].ToString()));
        Assert.Equal([ids[0]], await web.Db(db => db.FE_HALLASGORBE.Where(h => h.FI_BETEG == beteg).Select(h => h.ID_HALLAS).ToListAsync()));
    }
    [Fact]
    public async Task DrivingLicencesAreSavedWithRestrictionsAndADeleteIsRefusedUntilTheyAreGone()
    {
        var (browser, html, token, _, _, dolgozo) = await OpenAsync("jogsi23", "Jogsis János");
        Assert.Contains("id=\"jogsiGomb\"", html);
        await web.Db(async db =>
        {
            // Lookups for the licence form: one type, categories "11" and "21" with TIPUS 1 and 2,
            // and one restriction type, id 101, to attach later.
            db.AddRange(new FE_JOGSI_TIPUS { ID_JTIPUS = 1, NEV = "Gépjármű", ERVENYES = "I", KOD = "GK" },
                new FE_JOGSI_KATEGORIA { ID_JOGSI_KATEGORIA = "21", MEGNEV = "C kategória", ARCHIV = "N", TIPUS = "2" },
                new FE_JOGSI_KATEGORIA { ID_JOGSI_KATEGORIA = "11", MEGNEV = "B kategória", ARCHIV = "N", TIPUS = "1" },
                new FE_KORLATOZAS_TIPUS { ID_KORL_TIPUS = 101, KAT = "J", KOD = "01", NEV = "Szemüveg", ERVENYES = "I" });
            return await db.SaveChangesAsync();
        });
        (string, string)[] Jogsi(decimal id, string szam, string eredmeny, string fok) =>
            [("jogsiSave.ID_JOGSI", id.ToString()), ("jogsiSave.FI_MUNKAVALLALO", dolgozo.ToString()), ("jogsiSave.FI_JTIPUS", "1"), ("jogsiSave.ENG_SZAMA", szam),
             ("jogsiSave.ENG_TIPUS", eredmeny), ("jogsiSave.ELVART", "I"), ("jogsiSave.FOK", fok), ("jogsiSave.CSOPORT", fok), ("jogsiSave.KATEGORIA", fok == "1" ? "11" : "21"),
             ("jogsiSave.ERVENYESSEGE", "2030-01-01"), ("jogsiSave.EV", "0")];

        Assert.Equal("{\"value\":\"\"}", await Post(browser, token, "Jogsisave", Jogsi(0, "AB123", "A", "1")));
        Assert.Equal("{\"value\":\"\"}", await Post(browser, token, "Jogsisave", Jogsi(0, "CD456", "K", "2")));
        // Ordered by ENG_SZAMA, so ids[0] is AB123 (ENG_TIPUS A, fok 1) and ids[1] is CD456
        // (ENG_TIPUS K, fok 2, category 21).
        var ids = await web.Db(db => db.FE_JOGSI.Where(j => j.FI_MUNKAVALLALO == dolgozo).OrderBy(j => j.ENG_SZAMA).Select(j => j.ID_JOGSI).ToListAsync());
        Assert.Equal(2, ids.Count);
        string rows = await Post(browser, token, "JogsiQrows", ("getNumberRec.Ertek", dolgozo.ToString()));
        // The ENG_TIPUS K row shows a text label, not the code.
        Assert.Contains("<td class=\"eredmeny\">Korlátozással alkalmas</td>", rows);
        Assert.Contains("<td class=\"eng-szama\">AB123</td>", rows);
        // Asking for fok 2 returns category "21", the one with TIPUS "2".
        Assert.Contains("\"value\":\"21\"", await browser.GetStringAsync(Page + "?handler=JogsiKategoriaByFok&fok=2"));
        // JogsiC opens ids[1]'s form with its saved category chosen; Ertek3 is posted as 0.
        string form = await Post(browser, token, "JogsiC", ("getNumberThreeRec.Ertek1", ids[1].ToString()), ("getNumberThreeRec.Ertek2", dolgozo.ToString()), ("getNumberThreeRec.Ertek3", "0"));
        Assert.Contains("<option value=\"21\" selected=\"selected\">C kategória</option>", form);

        // Restriction type 101 is attached to ids[1]; the handler answers "Siker".
        Assert.Equal("{\"value\":\"Siker\"}", await Post(browser, token, "JogsiKorlatozasnew", ("getNumberTwoRec.Ertek1", "101"), ("getNumberTwoRec.Ertek2", ids[1].ToString())));
        Assert.Contains("<td>Szemüveg</td>", await Post(browser, token, "JogsiQkorl", ("getNumberRec.Ertek", ids[1].ToString())));
        // JogsiDel refuses ids[1] while a restriction is attached and says why, but removes
        // ids[0], which has none.
        Assert.Contains("korlátozáshoz van kapcsolva", System.Text.Json.JsonSerializer.Deserialize<System.Text.Json.JsonElement>(
            await Post(browser, token, "JogsiDel", ("getNumberRec.Ertek", ids[1].ToString()))).GetProperty("value").GetString());
        Assert.Equal("{\"value\":\"\"}", await Post(browser, token, "JogsiDel", ("getNumberRec.Ertek", ids[0].ToString())));
        // JogsilDel then removes ids[1] together with its FE_JOGSI_KORLATOZAS rows, leaving none
        // of either.
        Assert.Equal("{\"value\":\"\"}", await Post(browser, token, "JogsilDel", ("getNumberRec.Ertek", ids[1].ToString())));
        Assert.Equal(0, await web.Db(db => db.FE_JOGSI.CountAsync(j => j.FI_MUNKAVALLALO == dolgozo)));
        Assert.Equal(0, await web.Db(db => db.FE_JOGSI_KORLATOZAS.CountAsync(k => k.FI_JOGSI == ids[1])));
    }
    /// <summary>The fields of a certificate's form that have a value, as the browser posts them.</summary>
    static Dictionary<string, string> VenFields(string form) =>
        System.Text.RegularExpressions.Regex.Matches(form, "name=\"(EesztJogositvany\\.\\w+)\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => System.Net.WebUtility.HtmlDecode(m.Groups[2].Value));

    [Fact]
    public async Task AnEesztLicenceCertificateStartsFromThePatientIsSavedListedAndGetsItsRestrictions()
    {
        var (browser, _, token, beteg, _, _) = await OpenAsync("ven23", "Vezető Vera");
        await web.Db(async db =>
        {
            // Two restriction codes with ids 1 and 2; the certificate below gets id 2 only.
            db.AddRange(new VEN_KORLKOD { ID_VEN_KORLKOD = 1, KOD = "01", MEGNEVEZES = "Látásjavító eszköz", AKTIV = "I" },
                new VEN_KORLKOD { ID_VEN_KORLKOD = 2, KOD = "78", MEGNEVEZES = "Automata váltó", AKTIV = "I" });
            return await db.SaveChangesAsync();
        });
        // The create handler returns a form filled from the patient; its VISELTVEZETEKNEV is the
        // first part of the BETEGNEV given in OpenAsync.
        string uj = await Post(browser, token, "EesztJogositvanyokCreate", ("getNumberRec.Ertek", beteg.ToString()));
        Assert.Contains("name=\"EesztJogositvany.VISELTVEZETEKNEV\" value=\"Vezető\"", uj);
        // VenFields keeps only inputs that carry a value, so the saves below resend what the form
        // showed plus the fields changed here.
        var fields = VenFields(uj);
        fields["EesztJogositvany.EUSZOLG_AZONOSITO"] = "1234567890AB";
        (string, string)[] Ven(string engedely) =>
            [.. fields.Select(f => (f.Key, f.Value)), ("EesztJogositvany.VEZETOIENGEDELYSZAMA", engedely)];

        // The save answers with the new VEN id as the JSON value.
        string id1 = System.Text.Json.JsonSerializer.Deserialize<System.Text.Json.JsonElement>(await Post(browser, token, "SaveEesztJogositvany", Ven("AB111"))).GetProperty("value").GetString();
        await Post(browser, token, "SaveEesztJogositvany", Ven("CD222"));
        string list = await Post(browser, token, "EesztJogositvanyokList", ("getNumberRec.Ertek", beteg.ToString()));
        Assert.Contains("<td class=\"engedely\">AB111</td>", list);
        Assert.Contains("<td class=\"engedely\">CD222</td>", list);
        // The twelve-character EUSZOLG_AZONOSITO posted is stored as its first nine characters.
        Assert.Equal("123456789", await web.Db(db => db.VEN.Where(v => v.ID_VEN == decimal.Parse(id1)).Select(v => v.EUSZOLG_AZONOSITO).SingleAsync()));

        // Restriction 2 is saved for the first certificate; its list view then shows box 2 ticked
        // and box 1 not.
        await Post(browser, token, "SaveEesztJogsiKorlatozasok", ("getDDDISSSSRec.ErtekD1", id1), ("getDDDISSSSRec.ErtekIA1", "2"));
        Assert.Contains("value=\"2\" checked", await Post(browser, token, "EesztJogsiKorlListView", ("getNumberRec.Ertek", id1)));
        Assert.DoesNotContain("value=\"1\" checked", await Post(browser, token, "EesztJogsiKorlListView", ("getNumberRec.Ertek", id1)));
    }

    /// <summary>Two certificates saved (both sendable), one with the examination's result and one without; the
    /// EESZT agent stand-in takes both: the first listed with its EESZT id, the second refused, its status saying why.</summary>
    [Fact]
    public async Task SavedLicenceCertificatesAreAnsweredByTheEesztAgentAndListedWithTheirEesztIds()
    {
        var (browser, _, token, beteg, _, _) = await OpenAsync("ven41", "Küldött Kornél");
        // The examination result row is saved first so its generated id can be posted.
        decimal alkalmas = await web.Db(async db =>
        {
            var e = new VEN_VIZSGALATEREDMENYE { KOD = "1", MEGNEVEZES = "Alkalmas", AKTIV = "I" };
            db.Add(e);
            await db.SaveChangesAsync();
            return e.ID_VEN_VIZSGALATEREDMENYE;
        });
        var fields = VenFields(await Post(browser, token, "EesztJogositvanyokCreate", ("getNumberRec.Ertek", beteg.ToString())));
        fields["EesztJogositvany.EUSZOLG_AZONOSITO"] = "123456789";
        fields["EesztJogositvany.FI_VEN_VIZSGALATEREDMENYE"] = alkalmas.ToString();
        // The first certificate carries the result. The field is then removed, so the second is
        // saved without it.
        await Post(browser, token, "SaveEesztJogositvany", [.. fields.Select(f => (f.Key, f.Value))]);
        fields.Remove("EesztJogositvany.FI_VEN_VIZSGALATEREDMENYE");
        await Post(browser, token, "SaveEesztJogositvany", [.. fields.Select(f => (f.Key, f.Value))]);

        List<VEN> ven = [];
        // Polls every 500 ms, at most 60 times (about 30 seconds), until both certificates have
        // KULDHETO "N", reading without tracking each time. If that never happens, the asserts
        // below fail.
        for (int i = 0; i < 60 && ven.Count(v => v.KULDHETO == "N") < 2; i++)
        {
            await Task.Delay(500);
            ven = await web.Db(db => db.VEN.AsNoTracking().Where(v => v.FI_BETEG == beteg).OrderBy(v => v.ID_VEN).ToListAsync());
        }
        // The certificate with the result is ROGZITETT; the one without is ELUTASITVA, followed by
        // the reason.
        Assert.Equal(("ROGZITETT", "ELUTASITVA: Az igazolásról hiányzik a vizsgálat eredménye!"), (ven[0].IGAZOLASSTATUSZ, ven[1].IGAZOLASSTATUSZ));
        Assert.StartsWith("VEN", ven[0].EESZT_ID);
        string list = await Post(browser, token, "EesztJogositvanyokList", ("getNumberRec.Ertek", beteg.ToString()));
        // The list shows the first certificate's EESZT_ID and, for the refused one, its
        // ERKEZTETESAZONOSITO.
        Assert.Contains($"<td>{ven[0].EESZT_ID}</td>", list);
        Assert.Contains($"<td>{ven[1].ERKEZTETESAZONOSITO}</td>", list);
    }
}
