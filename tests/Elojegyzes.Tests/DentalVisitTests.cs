/*
 * Drives the dental visit pages of the running program end to end. DentalWebFactory gives the
 * program a database of its own, dropped before the host starts. Each test signs in a browser
 * client, seeds rows straight through EloDbContext, then calls the FogaszatiKezeles and OEP page
 * handlers by GET and form POST. Results are read back by scraping the returned HTML with regular
 * expressions, and in the last test from the database. SignedIn has to run before Visit, because
 * Visit needs the unit and doctor it returns. All tests share one fixture and so one database,
 * which is why each signs in under a user name of its own and why Visit seeds its lookup rows only
 * once.
 */
using System.Net;
using System.Text.RegularExpressions;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.PostgresStandIn;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;

namespace Elojegyzes.Tests;

/// <summary>
/// The program as WebFactory starts it, on a database of its own (ELOJEGYZES_WEBTEST_DB's name +
/// "_fog", dropped first).
/// </summary>
public class DentalWebFactory : WebFactory, IAsyncLifetime
{
    /// <summary>
    /// Takes the shared ConnectionString and changes only the database name, appending "_fog": a
    /// database named elo would become elo_fog, on the same server with the same credentials. As
    /// static readonly it is worked out once and used by both the host settings and the drop below.
    /// </summary>
    public static readonly string Db = new NpgsqlConnectionStringBuilder(ConnectionString)
        { Database = new NpgsqlConnectionStringBuilder(ConnectionString).Database + "_fog" }.ConnectionString;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        // The base settings go first so the three settings after them override its connection
        // strings. The program's data, its log connection and the DbLogger then all point at the
        // same suffixed database.
        base.ConfigureWebHost(builder);
        builder.UseSetting("ConnectionStrings:DefaultConnection", Db);
        builder.UseSetting("ConnectionStrings:LogConnection", Db);
        builder.UseSetting("DbLogger:ConnectionString", Db);
    }

    /// <summary>
    /// Runs once before the class's tests. It drops the suffixed database through a context built
    /// here rather than from the host, then reads Services, which makes WebApplicationFactory build
    /// and start the host only after the drop.
    /// </summary>
    async Task IAsyncLifetime.InitializeAsync()
    {
        using var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(Db).Options as DbContextOptions<EloDbContext>);
        await db.Database.EnsureDeletedAsync();
        _ = Services;
    }

    /// <summary>
    /// Nothing is torn down; the database stays as the tests leave it and is dropped again when the
    /// next run starts.
    /// </summary>
    Task IAsyncLifetime.DisposeAsync() => Task.CompletedTask;
}

/// <summary>
/// A dental visit's procedures (Esemeny/FogaszatiKezeles: list, diagnosis from the BNO
/// picker, payment category, delete after confirmation) and its insurer data (Esemeny/OEP).
/// Visits are made by hand, as no page makes them yet.
/// </summary>
public class DentalVisitTests(DentalWebFactory web) : IClassFixture<DentalWebFactory>
{
    /// <summary>
    /// The same path serves the GET that renders the procedure rows and, with ?handler=, the form
    /// posts.
    /// </summary>
    const string Page = "/Esemeny/FogaszatiKezeles";

    /// <summary>A signed-in doctor (KEZELOTIP O) of a new unit with the rights; returns the browser and the unit.</summary>
    async Task<(HttpClient, decimal unit, decimal doctor)> SignedIn(string user, params string[] rights)
    {
        decimal unit = await web.StaffAsync(user, "Fogászat " + user, rights);
        decimal doctor;
        using (var scope = web.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
            // The staff row made by StaffAsync is found by its sign-in name; SingleAsync throws if
            // two rows share it, hence a distinct user name per test.
            var staff = await db.KEZELO.SingleAsync(k => k.BELEPOKOD == user);
            // KEZELOTIP "O" is saved before the browser signs in, so the session is made for a
            // staff member of that type.
            staff.KEZELOTIP = "O";
            await db.SaveChangesAsync();
            doctor = staff.ID_KEZELO;
        }
        var browser = web.Browser();
        await WebSignInTests.SignInWithUnit(browser, user, unit);
        return (browser, unit, doctor);
    }

    /// <summary>
    /// A visit of the unit with one procedure per (WHO code, tooth); the codes, the payment
    /// categories and the dental diagnoses are made when missing. Returns the visit's id.
    /// </summary>
    async Task<decimal> Visit(decimal unit, decimal doctor, params (string who, string tooth)[] procedures)
    {
        using var scope = web.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
        // Only _FOGTERKAT is checked. On the first call in this database the two categories and
        // the two _BNO rows, with fixed ids 101 and 102, are added together; every later call
        // skips all of them. The tests post those ids, so 102 shows as K0400 and 101 as K0210.
        if (!await db._FOGTERKAT.AnyAsync())
        {
            db._FOGTERKAT.AddRange(new _FOGTERKAT { KOD = "01", NEV = "Normál", ARCHIV = "N" }, new _FOGTERKAT { KOD = "02", NEV = "Térítéses", ARCHIV = "N" });
            db._BNO.AddRange(new _BNO { ID_BNO = 101, BNOKOD = "K0210", BNONEV = "Zománc szuvasodása", BNOERV = "I", EGYSEG = "FOG" },
                new _BNO { ID_BNO = 102, BNOKOD = "K0400", BNONEV = "Pulpitis", BNOERV = "I", EGYSEG = "FOG" });
        }
        // Distinct matters because AnyAsync asks the database, which cannot see rows added but not
        // yet saved. Without it, ("TA100","16") and ("TA100","21") in one call would add two
        // BEAVFOG rows coded TA100, and the SingleAsync below would throw.
        foreach (string who in procedures.Select(p => p.who).Distinct())
            if (!await db.Set<BEAVFOG>().AnyAsync(b => b.KOD == who))
                db.Add(new BEAVFOG { KOD = who, NEV = "Beavatkozás " + who, ARCHIV = "N" });
        var patient = new BETEG { BETEGNEV = "Teszt Páciens", TAJ = "111111110", SZULDAT = new DateTime(1990, 5, 5), MODDATUM = DateTime.Now };
        db.Add(patient);
        // This save also stores any lookup and BEAVFOG rows added above, and gives the patient the
        // ID_BETEG the visit needs as FI_BETEG.
        await db.SaveChangesAsync();
        var visit = new HISTORY { FI_BETEG = patient.ID_BETEG, FI_EGYSEG = unit, FI_KEZELOORVOS = doctor, FI_FELVIVO = doctor, FI_KEZELO = doctor,
            HISTTIPUS = "J", HISTLEZARVA = "N", BIZALMAS = "N", ERKEZESIDO = DateTime.Now, MODDATUM = DateTime.Now };
        db.Add(visit);
        // The visit is saved before its procedures so that ID_HISTORY exists for their FI_HISTORY.
        await db.SaveChangesAsync();
        // Each procedure looks up its BEAVFOG by code, which has been saved by now; SingleAsync
        // throws if the code is missing or present twice.
        foreach (var (who, tooth) in procedures)
            db.Add(new FOG_BEAVATK { FI_HISTORY = visit.ID_HISTORY, FI_BEAVFOG = (await db.Set<BEAVFOG>().SingleAsync(b => b.KOD == who)).ID_BEAVFOG,
                FOGSZAM = tooth, FELSZIN = "O", MENNY = 1, MEGJ = "", marado = "M" });
        await db.SaveChangesAsync();
        return visit.ID_HISTORY;
    }

    /// <summary>The page's procedure rows: id → "tooth/WHO/category/BNO".</summary>
    static Dictionary<string, string> Rows(string html) =>
        Regex.Matches(html, "<tr class=\"beavatkozas\" data-id=\"([0-9]+)\">\\s*<td class=\"fogszam\">([^<]*)</td>.*?<td class=\"who\">([^<]*)</td>.*?<td class=\"terkat\">([^<]*)</td>\\s*<td class=\"bno\">([^<]*)</td>", RegexOptions.Singleline)
            .ToDictionary(m => m.Groups[1].Value, m => $"{m.Groups[2].Value}/{m.Groups[3].Value}/{m.Groups[4].Value}/{m.Groups[5].Value}");

    /// <summary>
    /// Asserts 200 OK, so this wrapper only fits handlers that answer with a page. The save
    /// handler, which redirects, is posted through PostForm directly in the tests below.
    /// </summary>
    static async Task<string> Post(HttpClient browser, string url, string page, params (string, string)[] fields)
    {
        var response = await WebSignInTests.PostForm(browser, url, page, fields);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return await response.Content.ReadAsStringAsync();
    }

    [Fact]
    public async Task ProceduresAreListedGetADiagnosisAndACategoryAndOneIsDeletedOnlyAfterConfirmation()
    {
        var (browser, unit, doctor) = await SignedIn("fogorvos", "FogaszatiKezeles");
        // A second visit of the same unit with the same TA100 code, so the end of the test can
        // show that changes to the first visit stay on its own rows.
        decimal visit = await Visit(unit, doctor, ("TA100", "16"), ("TE105", "36"));
        decimal other = await Visit(unit, doctor, ("TA100", "21"));
        string id = visit.ToString();

        string page = await browser.GetStringAsync($"{Page}?id={id}");
        var rows = Rows(page);
        // Each value reads "tooth/code/category/BNO", so "16/TA100//" is a row with neither
        // category nor diagnosis yet; the expected order is the order of the rows in the HTML.
        Assert.Equal(new[] { "16/TA100//", "36/TE105//" }, rows.Values);
        // Row ids are picked by tooth, not by position, so the later posts hit the 16 row and the
        // 36 row whatever ids the database gave them.
        string tomes = rows.Single(r => r.Value.StartsWith("16/")).Key, huzas = rows.Single(r => r.Value.StartsWith("36/")).Key;

        // The Back handler with bno 102 and the 16 row's id puts K0400 on that row alone; the 36
        // row stays without a diagnosis.
        page = await Post(browser, Page + "?handler=Back", page, ("bno", "102"), ("beavfog", tomes), ("hist", id));
        Assert.Equal(new[] { "16/TA100//K0400", "36/TE105//" }, Rows(page).Values);

        // One Terkat post with code 02 sets the category on every row of the visit, and the page's
        // select comes back with 02 chosen.
        page = await Post(browser, Page + "?handler=Terkat", page, ("Id", id), ("fogTerkat.Kod", "02"));
        Assert.Equal(new[] { "16/TA100/02/K0400", "36/TE105/02/" }, Rows(page).Values);
        Assert.Contains("<option value=\"02\" selected=\"selected\">02 - Térítéses</option>", page);

        // The delete button asks first: answered no (Kerdes 0), nothing goes.
        page = await Post(browser, Page, page, ("Id", id), ("Id_BeavFog", huzas), ("Kerdes", "0"));
        // With Kerdes 0 the post leaves both rows.
        Assert.Equal(2, Rows(page).Count);
        // Kerdes 1 is the confirmed answer: the same post now removes the 36 row and leaves the 16
        // row with its category and diagnosis.
        page = await Post(browser, Page, page, ("Id", id), ("Id_BeavFog", huzas), ("Kerdes", "1"));
        Assert.Equal(new[] { "16/TA100/02/K0400" }, Rows(page).Values);

        // The other visit keeps its procedure, with no category or diagnosis.
        Assert.Equal(new[] { "21/TA100//" }, Rows(await browser.GetStringAsync($"{Page}?id={other}")).Values);
    }

    [Fact]
    public async Task TheBasicDiagnosisGoesOnEveryProcedureOfTheVisitOnly()
    {
        var (browser, unit, doctor) = await SignedIn("alapbno", "FogaszatiKezeles");
        decimal visit = await Visit(unit, doctor, ("TA100", "16"), ("TE105", "36"));
        decimal other = await Visit(unit, doctor, ("TA100", "21"));

        string page = await browser.GetStringAsync($"{Page}?id={visit}");
        string first = Rows(page).Keys.First();
        // With Alap true, the diagnosis posted for the first row alone (101, shown as K0210) goes
        // on both rows of this visit.
        page = await Post(browser, Page + "?handler=Back", page, ("bno", "101"), ("beavfog", first), ("hist", visit.ToString()), ("Alap", "true"));
        Assert.Equal(new[] { "16/TA100//K0210", "36/TE105//K0210" }, Rows(page).Values);
        // The other visit of the same unit keeps its row without a diagnosis.
        Assert.Equal(new[] { "21/TA100//" }, Rows(await browser.GetStringAsync($"{Page}?id={other}")).Values);
    }

    [Fact]
    public async Task InsurerDataAreSavedAndReadBack()
    {
        // The fogOep right is granted on top of FogaszatiKezeles, since this test uses the OEP
        // page.
        var (browser, unit, doctor) = await SignedIn("oeporvos", "FogaszatiKezeles", "fogOep");
        decimal masik;
        using (var scope = web.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
            // Two referrers with different names let the Bekkod search below be checked for what
            // it leaves out. The BEKORV ids are fixed at 201 and 202 because the save posts 202.
            db._BEKULDO.AddRange(new _BEKULDO { BEKULDOKOD = "B1001", BEKULDONEV = "Városi Rendelőintézet", ARCHIV = "N" },
                new _BEKULDO { BEKULDOKOD = "B2002", BEKULDONEV = "Megyei Kórház", ARCHIV = "N" });
            db.BEKORV.AddRange(new BEKORV { ID_BEKORV = 201, BELEPOKOD = "12345", KEZELONEV = "Dr. Beküldő Béla", ARCHIV = "N" },
                new BEKORV { ID_BEKORV = 202, BELEPOKOD = "67890", KEZELONEV = "Dr. Küldő Kata", ARCHIV = "N" });
            // A second doctor, joined to the unit through EGYSKEZEL, is what the page should offer
            // in its doctor list. It is saved first so its ID_KEZELO is known for the link.
            var other = new KEZELO { BELEPOKOD = "masik", KEZELONEV = "Dr. Másik Orvos", AKTIVKEZELO = "I", KEZELOTIP = "O", MODDATUM = DateTime.Now };
            db.Add(other);
            await db.SaveChangesAsync();
            db.Add(new EGYSKEZEL { IF_KEZELO = other.ID_KEZELO, IF_EGYSEG = unit });
            await db.SaveChangesAsync();
            masik = other.ID_KEZELO;
        }
        decimal visit = await Visit(unit, doctor, ("TA100", "16"));
        string id = visit.ToString();
        string fog = await browser.GetStringAsync($"{Page}?id={id}");

        // The OEP page is opened by posting the visit id. Its form carries a numeric Naploszam,
        // which is read here and posted back unchanged when saving.
        string page = await Post(browser, "/Esemeny/OEP", fog, ("Id", id));
        string naplo = Regex.Match(page, "name=\"fogOEP.Naploszam\" value=\"([0-9]+)\"").Groups[1].Value;
        Assert.NotEmpty(naplo);
        Assert.Contains($"<option value=\"{masik}\">masik - Dr. Másik Orvos</option>", page);

        // A Bekkod search for "Megyei" at Lepes 1 lists B2002 and not B1001; the listed referrer's
        // id is taken from its idbek input for the save.
        page = await Post(browser, "/Esemeny/OEP?handler=Bekkod", page, ("Id", id), ("Bekkod", "Megyei"), ("Lepes", "1"));
        var found = Regex.Match(page, "<table id=\"bekuldok\">(.*?)</table>", RegexOptions.Singleline).Groups[1].Value;
        Assert.Contains("<td>B2002</td>", found);
        Assert.DoesNotContain("B1001", found);
        string bekuldo = Regex.Match(found, "name=\"idbek\" value=\"([0-9]+)\"").Groups[1].Value;

        // Searching at the same time as another sign-in, each page lists its own search's referrers.
        var masodik = web.Browser();
        await WebSignInTests.SignInWithUnit(masodik, "oeporvos", unit);
        string masodikOldal = await Post(masodik, "/Esemeny/OEP", await masodik.GetStringAsync($"{Page}?id={id}"), ("Id", id));
        var keresesek = await Task.WhenAll(Enumerable.Range(0, 20).Select(i => i % 2 == 0
            ? Post(browser, "/Esemeny/OEP?handler=Bekkod", page, ("Id", id), ("Bekkod", "Megyei"), ("Lepes", "1"))
            : Post(masodik, "/Esemeny/OEP?handler=Bekkod", masodikOldal, ("Id", id), ("Bekkod", "Városi"), ("Lepes", "1"))));
        for (int i = 0; i < keresesek.Length; i++)
        {
            string talalat = Regex.Match(keresesek[i], "<table id=\"bekuldok\">(.*?)</table>", RegexOptions.Singleline).Groups[1].Value;
            Assert.Equal((i % 2 == 0, i % 2 == 1), (talalat.Contains("B2002"), talalat.Contains("B1001")));
        }

        // PostForm is called directly because a successful save answers 302 with the visit's
        // FogaszatiKezeles page as Location, which Post's 200 check would reject.
        var saved = await WebSignInTests.PostForm(browser, "/Esemeny/OEP?handler=Mentes", page, ("Id", id),
            ("fogOEP_temp.Id_Bekuldo", bekuldo), ("fogOEP_doki.Id_Bekorv", "202"), ("Kezeloorvos", masik.ToString()),
            ("fogOEP.Naploszam", naplo), ("fogOEP.Bizalmas", "I"), ("ViszDate", "2027-03-01"), ("IskolaFog", "true"));
        Assert.Equal(HttpStatusCode.Redirect, saved.StatusCode);
        Assert.Equal($"/Esemeny/FogaszatiKezeles?id={id}", saved.Headers.Location.OriginalString);

        page = await Post(browser, "/Esemeny/OEP", fog, ("Id", id));
        Assert.Contains("<span class=\"bekuldo\">B2002 Megyei Kórház</span>", page);
        Assert.Contains("<span class=\"bekorv\">67890 Dr. Küldő Kata</span>", page);
        Assert.Contains($"<option value=\"{masik}\" selected=\"selected\">", page);
        Assert.Contains($"name=\"fogOEP.Naploszam\" value=\"{naplo}\"", page);
        Assert.Contains("name=\"ViszDate\" value=\"2027-03-01\"", page);
        Assert.Contains("<option value=\"I\" selected=\"selected\">Igen</option>", page);
        Assert.Matches("<input type=\"checkbox\" checked=\"checked\"[^>]*name=\"IskolaFog\"", page);

        // Unticking the school screening clears it; the referrer stays as saved.
        saved = await WebSignInTests.PostForm(browser, "/Esemeny/OEP?handler=Mentes", page, ("Id", id),
            ("fogOEP_temp.Id_Bekuldo", bekuldo), ("fogOEP_doki.Id_Bekorv", "202"), ("Kezeloorvos", masik.ToString()),
            ("fogOEP.Naploszam", naplo), ("fogOEP.Bizalmas", "I"), ("ViszDate", "2027-03-01"), ("IskolaFog", "false"));
        Assert.Equal(HttpStatusCode.Redirect, saved.StatusCode);
        page = await Post(browser, "/Esemeny/OEP", fog, ("Id", id));
        // The pattern needs data-val right after type, so it fails if checked="checked" stands
        // between them.
        Assert.Matches("<input type=\"checkbox\" data-val[^>]*name=\"IskolaFog\"", page);
        Assert.Contains("<span class=\"bekuldo\">B2002 Megyei Kórház</span>", page);

        // A visit id with no visit opens the page with its own message.
        Assert.Contains("Nincs kiválasztott esemény.", await Post(browser, "/Esemeny/OEP", fog, ("Id", (visit + 1000).ToString())));
    }

    [Fact]
    public async Task UntickedSchoolScreeningLeavesAnotherCareTypeAsItWas()
    {
        var (browser, unit, doctor) = await SignedIn("ellatasjelleg", "FogaszatiKezeles", "fogOep");
        decimal visit = await Visit(unit, doctor, ("TA100", "16"));
        using (var scope = web.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
            // A JAROBETEG row for the visit with FI_ELLJELLEG "1" exists before the save; the
            // SingleAsync below then shows the save kept a single row for the visit.
            db.JAROBETEG.Add(new JAROBETEG { IF_JAROBETEG = visit, FI_ELLJELLEG = "1", FI_KEZELO = doctor, MODDATUM = DateTime.Now });
            await db.SaveChangesAsync();
        }
        string page = await browser.GetStringAsync($"{Page}?id={visit}");
        // Posted with referrer and BEKORV 0, no doctor or date, and IskolaFog false; the HTML
        // passed along is the FogaszatiKezeles page, not the OEP page.
        var saved = await WebSignInTests.PostForm(browser, "/Esemeny/OEP?handler=Mentes", page, ("Id", visit.ToString()),
            ("fogOEP_temp.Id_Bekuldo", "0"), ("fogOEP_doki.Id_Bekorv", "0"), ("fogOEP.Naploszam", "12000001"), ("IskolaFog", "false"));
        Assert.Equal(HttpStatusCode.Redirect, saved.StatusCode);

        // A new scope and context read the rows from the database, not from entities tracked
        // before the save.
        using (var scope = web.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
            // FI_ELLJELLEG keeps its "1". The Naploszam is stored as the decimal 12000001 on
            // JAROBETEG and as the text "12000001" in HISTORY.NAPLO.
            var j = await db.JAROBETEG.SingleAsync(x => x.IF_JAROBETEG == visit);
            Assert.Equal("1", j.FI_ELLJELLEG);
            Assert.Equal(12000001m, j.NAPLOSZAM);
            Assert.Equal("12000001", (await db.HISTORY.SingleAsync(h => h.ID_HISTORY == visit)).NAPLO);
        }
    }
}
