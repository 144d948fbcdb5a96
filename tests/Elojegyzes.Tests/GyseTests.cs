/*
 * Drives the medical-aid prescribing page end to end through HTTP, on its own database that
 * GyseWebFactory drops, recreates through the program's startup and fills with BNO codes, three
 * pupha_gyogysz rows and the PUPHAX rows of the two aids. Each test gets a staff member with
 * chosen rights and a patient, visit and worker row, all sharing one id from a counter. The
 * Session record carries the signed-in client and the page's HTML, so every handler post reuses
 * them. Results are checked in the returned HTML and JSON, and in the tables through Sql and
 * Scalar, which open a fresh connection per call.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Elojegyzes.Data;
using Elojegyzes.PostgresStandIn;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace Elojegyzes.Tests;

/// <summary>
/// The program as WebFactory starts it, on a database of its own (ELOJEGYZES_WEBTEST_DB's name +
/// "_gyse", dropped first), with two medical aids loaded by hand (a knee brace whose ISO class is
/// sided, a compression stocking for women of 18 to 60) and their PUPHAX rows. The EESZT agent
/// stand-in (stubs/eeszt) must be running and serving this database.
/// </summary>
public class GyseWebFactory : WebFactory, IAsyncLifetime
{
    /// <summary>
    /// The base connection string with only the database name suffixed, e.g. a database "elo"
    /// becomes "elo_gyse"; the program's main, log and DbLogger connections are all pointed at it
    /// below.
    /// </summary>
    public static readonly string Db = new NpgsqlConnectionStringBuilder(ConnectionString)
        { Database = new NpgsqlConnectionStringBuilder(ConnectionString).Database + "_gyse" }.ConnectionString;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        // Set after the base configuration so these values override the ones it sets.
        builder.UseSetting("ConnectionStrings:DefaultConnection", Db);
        builder.UseSetting("ConnectionStrings:LogConnection", Db);
        builder.UseSetting("DbLogger:ConnectionString", Db);
    }

    async Task IAsyncLifetime.InitializeAsync()
    {
        // Drops the database if it exists, so each run starts from nothing and rows from an
        // earlier run cannot collide with the fixed ids inserted below.
        using (var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(Db).Options as DbContextOptions<EloDbContext>))
            await db.Database.EnsureDeletedAsync();
        // Reading Services builds and starts the host, so the program's startup runs against the
        // dropped database before the rows below go into its tables.
        _ = Services;
        // Fixed ids matter to the tests: 2001 and 2002 are the brace and stocking that the saved
        // order rows point at, and id_bno 4 is M1710, the code the opinion is saved with.
        await Sql("""
            INSERT INTO _bno (id_bno, fi_bnofa, bnokod, bnonev, bnoerv, alsokorhat, felsokorhat) VALUES
             (4, 0, 'M1710', 'Primaer gonarthrosis, kétoldali', 'I', 0, 120), (5, 0, 'I830', 'Alsó végtag visszértágulata fekéllyel', 'I', 0, 120);
            INSERT INTO pupha_gyogysz (id_gyogysz, id, oep_ttt, oep_nev, oep_ksz, oep_iso, norm_fixid, oep_fab, norm_szaz, oep_jc1, erv, forgalomban, tipus, kisz_menny) VALUES
             (2001, 11, '401001', 'TÉRDRÖGZÍTŐ ORTÉZIS ÁLLÍTHATÓ', '1 db', '06120601', 91, 24000, 70.00, 'I', 'I', 1, 'G', 1),
             (2002, 12, '401002', 'KOMPRESSZIÓS HARISNYA II. OSZTÁLY', '1 pár', '04060601', 92, 9000, 80.00, 'I', 'I', 1, 'G', 1),
             (1001, 1, '201234', 'AMLODIPIN TEVA 5 MG TABLETTA', '30x', NULL, 77, 1200, 55.00, 'I', 'I', 1, 'G', 30);
            INSERT INTO puphax_termek (id, ttt, nev, iso, erv_kezd) VALUES ('T11', '401001', 'TÉRDRÖGZÍTŐ ORTÉZIS', '06120601', '2024.01.01'), ('T12', '401002', 'KOMPRESSZIÓS HARISNYA', '04060601', '2024.01.01');
            INSERT INTO puphax_isokonyv (id, iso, megnevezes, oldalisag, ekmin, ekmax) VALUES (1, '06120601', 'Térdortézisek', '1', '12', '12'), (2, '04060601', 'Kompressziós harisnyák', '0', '6', '6');
            INSERT INTO puphax_tamalap (id, termek_id, erv_kezd) VALUES ('TA11', 'T11', '2024.01.01'), ('TA12', 'T12', '2024.01.01');
            INSERT INTO puphax_kategtam (id, tamalap_id, kategoria, tamszaz, min_eletkor, max_eletkor, nem) VALUES
             ('K11', 'TA11', 'NORMATIV', '70', '18', NULL, NULL), ('K12', 'TA12', 'NORMATIV', '80', '18', '60', '2');
            """);
    }

    /// <summary>
    /// Nothing is cleaned up; the database stays until the next run drops it.
    /// </summary>
    Task IAsyncLifetime.DisposeAsync() => Task.CompletedTask;

    public static async Task Sql(string sql, params (string, object)[] args)
    {
        await using var conn = new NpgsqlConnection(Db);
        await conn.OpenAsync();
        await using var cmd = new NpgsqlCommand(sql, conn);
        foreach (var (name, value) in args) cmd.Parameters.AddWithValue(name, value);
        await cmd.ExecuteNonQueryAsync();
    }

    /// <summary>
    /// Returns DBNull for a NULL column and null when no row matches; count(*) comes back as a
    /// long, which is why the tests compare with 2L and 1L.
    /// </summary>
    public static async Task<object> Scalar(string sql, params (string, object)[] args)
    {
        await using var conn = new NpgsqlConnection(Db);
        await conn.OpenAsync();
        await using var cmd = new NpgsqlCommand(sql, conn);
        foreach (var (name, value) in args) cmd.Parameters.AddWithValue(name, value);
        return await cmd.ExecuteScalarAsync();
    }
}

/// <summary>
/// Medical aids on /BRITERIO/Recept/GYSE: the worker's card, search on the PUPHAX tables,
/// the aid's form, a list of several aids, its save that queues the EESZT e-prescription (answered by
/// the EESZT agent stand-in), the specialist opinion. Each test has its own staff member and a worker
/// patient with a visit, made by hand (the visit page is the FESZ visit workspace's).
/// </summary>
public class GyseTests(GyseWebFactory web) : IClassFixture<GyseWebFactory>
{
    /// <summary>
    /// Shared by every test of the class; Interlocked.Increment hands out 201, 202 and so on, so
    /// parallel tests never reuse a patient id.
    /// </summary>
    static int next = 200;

    sealed record Session(HttpClient Browser, string Page, decimal Unit, int Patient)
    {
        /// <summary>
        /// Posts to a named handler of the page with Page as the form's HTML, fails the test unless
        /// the answer is 200, and returns its body.
        /// </summary>
        public async Task<string> Post(string handler, params (string, string)[] fields)
        {
            var r = await WebSignInTests.PostForm(Browser, "/BRITERIO/Recept/GYSE?handler=" + handler, Page, fields);
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            return await r.Content.ReadAsStringAsync();
        }

        /// <summary>
        /// The patient id also serves as the visit id, since SignedIn gives the history row the
        /// same id as the patient.
        /// </summary>
        public (string, string)[] Chosen(string ttt) => new[] { ("GyValasztSzakv.DrugTTT", ttt), ("GyValasztSzakv.BetegId", Patient.ToString()),
            ("GyValasztSzakv.EsemId", Patient.ToString()), ("gyValaszt.DrugTTT", ttt) };

        /// <summary>An aid of the order as gyse.js builds it from the aid's form.</summary>
        public string Item(string ttt, string nev, int db, string bno, string oldal, string meret) => JsonSerializer.Serialize(new Dictionary<string, object>
        {
            ["OEP_NEV"] = nev, ["OEP_TTT"] = decimal.Parse(ttt), ["Id_Beteg"] = Patient, ["Id_Esem"] = Patient, ["SzakvelemenyId"] = 0,
            ["TermTipus"] = "6", ["FelirtMennyiseg"] = db, ["GyseMeret"] = meret, ["EgyediMeret"] = "N", ["Oldalisag"] = oldal, ["TestTajek"] = "alsó végtag",
            ["KihordIdo"] = 12, ["KolcsIdo"] = 0, ["Jogcim"] = "1", ["BnoKod"] = bno, ["Helyettesitheto"] = "I", ["UsageGyak"] = true, ["UsageSzov"] = false,
            ["Gyakorisag1"] = 1, ["Gyakorisag2"] = 1, ["GyakorisagMerteke"] = "N", ["KiszerelesMennyisegEgyseg"] = "D", ["NeakEll"] = "N", ["PatientStatement"] = "N",
        });
    }

    /// <summary>
    /// Creates the staff member with the given rights, then a patient, a visit of that patient in
    /// the staff's unit and a worker row, all with one id; the visit's naplo becomes "N-" plus that
    /// id, e.g. N-201.
    /// </summary>
    async Task<Session> SignedIn(string user, params string[] rights)
    {
        decimal unit = await web.StaffAsync(user, "Rendelő " + user, rights);
        int patient = Interlocked.Increment(ref next);
        await GyseWebFactory.Sql("""
            INSERT INTO beteg (id_beteg, betegnev, szuldat, taj, fi_felvivo, fi_kezelo, moddatum) VALUES (@p, @nev, '1980-05-06', '123456788', 0, 0, now());
            INSERT INTO history (id_history, fi_beteg, fi_egyseg, fi_felvivo, erkezesido, fi_kezelo, moddatum, naplo) VALUES (@p, @p, @u, 0, now(), 0, now(), 'N-' || @p);
            INSERT INTO fe_munkavallalo (id_munkavallalo, fi_beteg, nev, taj, szuldat, neme, anyjaneve, email1) VALUES (@p, @p, @nev, '123456788', '1980-05-06', '2', 'Nagy Mária', 'dolgozo@example.hu');
            """, ("p", patient), ("nev", "Dolgozó " + user), ("u", unit));
        var browser = web.Browser();
        await WebSignInTests.SignInWithUnit(browser, user, unit);
        // The page is opened for this patient and visit; its HTML is kept in the Session for the
        // later form posts.
        var page = await browser.GetAsync($"/BRITERIO/Recept/GYSE?beteg={patient}&esemeny={patient}");
        Assert.Equal(HttpStatusCode.OK, page.StatusCode);
        return new Session(browser, await page.Content.ReadAsStringAsync(), unit, patient);
    }

    /// <summary>
    /// The save handlers answer with JSON whose gyseid holds an error text on failure and an empty
    /// string on success; GetProperty throws if the property is absent.
    /// </summary>
    static string Gyseid(string json) => JsonDocument.Parse(json).RootElement.GetProperty("gyseid").GetString();

    [Fact]
    public async Task AListOfTwoAidsIsSavedAndItsEesztPrescriptionIsQueuedAndAnswered()
    {
        var s = await SignedIn("gyseorvos", "GysePage", "EESZTsegedPage");
        // Each file the page references must answer before the handlers are used.
        await WebSignInTests.AssertReferencedFilesAnswer(s.Browser, s.Page);
        // Signed in to EESZT (the agent stand-in's user), as the aid's e-prescription needs.
        string console = await s.Browser.GetStringAsync("/Admin/EesztSeged");
        var eeszt = await WebSignInTests.PostForm(s.Browser, "/Admin/EesztSeged?handler=EesztTokenLogin", console,
            ("eesztLoginRec.User", "dr.kovacs.anna"), ("eesztLoginRec.Pwd", "Anna-Eeszt-24"));
        // The login handler answers "I" in value when the EESZT sign-in succeeded; without it the
        // save below could not queue the e-prescription.
        Assert.Equal("I", JsonDocument.Parse(await eeszt.Content.ReadAsStringAsync()).RootElement.GetProperty("value").GetString());

        string brace = s.Item("401001", "TÉRDRÖGZÍTŐ ORTÉZIS ÁLLÍTHATÓ", 1, "M1710", "J", "M");
        string stocking = s.Item("401002", "KOMPRESSZIÓS HARISNYA II. OSZTÁLY", 2, "I830", "K", "III");
        string list = await s.Post("TobbTermRecepthez", ("getString.Ertek", brace + "," + stocking));
        // Captures the first four text cells of each list row: name, quantity, BNO code and side,
        // joined with "|".
        var rows = Regex.Matches(list, "<tr>\\s*<td class=\"string\">([^<]*)</td>\\s*<td class=\"string\">([^<]*)</td>\\s*<td class=\"string\">([^<]*)</td>\\s*<td class=\"string\">([^<]*)</td>")
            .Select(m => string.Join("|", m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value, m.Groups[4].Value)).ToArray();
        Assert.Equal(new[] { "TÉRDRÖGZÍTŐ ORTÉZIS ÁLLÍTHATÓ|1|M1710|J", "KOMPRESSZIÓS HARISNYA II. OSZTÁLY|2|I830|K" }, rows);

        // An aid taken back from the list opens in its form again, with its values.
        string item = WebUtility.HtmlDecode(Regex.Matches(list, "data-item=\"([^\"]*)\"")[1].Groups[1].Value);
        string back = await s.Post("ListabolAdag", ("getString.Ertek", item), ("GyValasztSzakv.BetegId", s.Patient.ToString()), ("GyValasztSzakv.EsemId", s.Patient.ToString()));
        // Decoded first because the accented name may come back as HTML entities.
        Assert.Contains("data-field=\"OEP_NEV\" value=\"KOMPRESSZIÓS HARISNYA II. OSZTÁLY\"", WebUtility.HtmlDecode(back));
        Assert.Contains("data-field=\"GyseMeret\" value=\"III\"", back);

        // An empty order is refused with the error text instead of being saved.
        Assert.Equal("Nem sikerült a mentés.", Gyseid(await s.Post("SaveGYSE", ("getString.Ertek", ""))));
        Assert.Equal("", Gyseid(await s.Post("SaveGYSE", ("getString.Ertek", brace + "," + stocking))));

        // The order header is found through the first item's aid, id_gyogysz 2001 for TTT 401001;
        // the cast to decimal throws if no row is found.
        var gyse = (decimal)await GyseWebFactory.Scalar("SELECT id_gyfel_gyse FROM gyfel_gyse WHERE fi_beteg = @p AND fi_history = @p AND fi_gyogysz = 2001", ("p", (decimal)s.Patient));
        Assert.Equal(2L, await GyseWebFactory.Scalar("SELECT count(*) FROM gyfel_gyse_tetel WHERE fi_gyfel_gyse = @g", ("g", gyse)));
        // The stocking's row carries the posted quantity 2, size III, side K and the KihordIdo 12
        // as lifespan.
        Assert.Equal(1L, await GyseWebFactory.Scalar("SELECT count(*) FROM gyfel_gyse_tetel WHERE fi_gyfel_gyse = @g AND fi_gyogysz = 2002 AND dbszam = 2 AND size = 'III' AND side = 'K' AND lifespan = '12' AND usage_code = '2'", ("g", gyse)));
        // The queued request's key is "gyse|" and the order id, e.g. "gyse|7"; the polling below
        // waits for its answer.
        Assert.Equal("OTP", await GyseWebFactory.Scalar("SELECT komm_tipus FROM eeszt_kommunikacio WHERE modul = 'EGYSE' AND fuggveny = 'prescriptionCreate' AND keres = @k", ("k", "gyse|" + (int)gyse)));

        // The agent stand-in answers: the e-prescription's id comes back into the order.
        object eesztId = null;
        // Polls every half second for at most 60 rounds, about 30 seconds; the pattern covers both
        // a missing row (null) and a NULL column (DBNull).
        for (int i = 0; i < 60 && eesztId is null or DBNull; i++)
        {
            await Task.Delay(500);
            eesztId = await GyseWebFactory.Scalar("SELECT eeszt_id FROM gyfel_gyse WHERE id_gyfel_gyse = @g", ("g", gyse));
        }
        // If the id is not a string, as gives null and the assertion fails.
        Assert.StartsWith("GY", eesztId as string);
        Assert.Equal("OK", await GyseWebFactory.Scalar("SELECT hiba_leiras FROM eeszt_kommunikacio WHERE keres = @k", ("k", "gyse|" + (int)gyse)));
    }

    [Fact]
    public async Task AidsAreFoundAndChosenForTheWorkerWithTheirWearTimeAndAnOpinion()
    {
        var s = await SignedIn("gysekereso", "GysePage");
        // The worker card is found through the patient id and shows the names from the beteg and
        // fe_munkavallalo rows.
        string card = await s.Post("BetegInformacio", ("GyValasztSzakv.BetegId", s.Patient.ToString()));
        Assert.Contains("<h2 class=\"name\">Dolgozó gysekereso</h2>", card);
        Assert.Contains("Nagy Mária", card);

        // With empty name and ATC fractions, only the two aids are listed; the drug row 1001 is
        // not.
        string found = await s.Post("GyogyszLista", ("Criteria.DrugFraction", ""), ("Criteria.ATCFraction", ""), ("Criteria.Pretence", "M"),
            ("Criteria.PublicMedicine", "M"), ("Criteria.IsAvailable", "I"));
        Assert.Equal(new[] { "401001", "401002" }, Regex.Matches(found, "<tr class=\"gyseSor\" data-ttt=\"([^\"]*)\"").Select(m => m.Groups[1].Value).Order());

        string info = await s.Post("KivalasztottGyogyszerInfo", ("gyInfoPop.DrugTTT", "401001"), ("gyInfoPop.popup", "false"));
        // 70.0 % is the norm_szaz 70.00 of row 2001.
        Assert.Contains("<tr><th>Normatív támogatás</th><td>70.0 %</td></tr>", info);
        string form = await s.Post("KivalasztottGyogyszer", s.Chosen("401001"));
        // The wear time 12 comes from the ISO class's ekmin and ekmax, and "18-" from the
        // category's min_eletkor 18 with no max_eletkor.
        Assert.Contains("Kihordási idő: 12; támogatási kategóriák: NORMATIV (18- év)", WebUtility.HtmlDecode(form));
        Assert.Contains("&quot;Oldalisag&quot;:1", form); // the script asks for a side before the aid goes on the list
        // Each posted error text comes back as a list item, unchanged.
        Assert.Contains("<li class=\"receptHiba\">Az oldaliságot meg kell adni!</li>", await s.Post("ReceptHibak", ("ReceptHibak[0]", "Az oldaliságot meg kell adni!")));

        string opinion = await s.Post("SzakvLetrehoz", s.Chosen("401001"));
        // The opinion shows the visit's naplo, the "N-" plus patient id written by SignedIn.
        Assert.Contains($"<td id=\"szakvNaploszam\">N-{s.Patient}</td>", opinion);
        // Every SzakvelMentes input of the opinion form is posted back except Bno, which each save
        // sets itself; the visit, patient and Jogcim values are added.
        var fields = Regex.Matches(opinion, "<input type=\"[a-z]+\" name=\"(SzakvelMentes\\.[^\"]+)\"(?: id=\"[^\"]*\")? value=\"([^\"]*)\"")
            .Select(m => (m.Groups[1].Value, m.Groups[2].Value)).Where(f => f.Item1 != "SzakvelMentes.Bno")
            .Concat(new[] { ("SzakvelMentes.EsemId", s.Patient.ToString()), ("SzakvelMentes.BetegId", s.Patient.ToString()), ("SzakvelMentes.Jogcim", "1") }).ToList();
        // An opinion without a BNO code is refused and none is stored.
        Assert.Equal("Nem sikerült a mentés.", Gyseid(await s.Post("SaveSzakvelemeny", fields.Append(("SzakvelMentes.Bno", "")).ToArray())));
        Assert.Equal("", Gyseid(await s.Post("SaveSzakvelemeny", fields.Append(("SzakvelMentes.Bno", "M1710")).ToArray())));
        // fi_bno 4 is the id_bno of M1710 from the seeded _bno rows.
        Assert.Equal(1L, await GyseWebFactory.Scalar("SELECT count(*) FROM szakvelemeny WHERE fi_beteg = @p AND fi_pupha_gyogysz = 2001 AND fi_bno = 4", ("p", (decimal)s.Patient)));
        // The aid has no BNO codes of its own, so the worker's own codes are listed, marked as his.
        Assert.Matches("<tr class=\"szakvBnoSor sajat\">\\s*<td>M1710</td>", await s.Post("BnoSzakvhoz", s.Chosen("401001")));
    }

    /// <summary>An aid whose support percentages are stored as whole numbers (80, 90) shows them in its data
    /// popup cut to four characters, as from SQL Server's two decimals.</summary>
    [Fact]
    public async Task TheDataPopupOfAnAidWithWholeNumberPercentagesOpens()
    {
        var s = await SignedIn("gyseszazalek", "GysePage");
        // Runs after sign-in on the shared row 2002, so it also changes what other tests of the
        // class read from that row.
        await GyseWebFactory.Sql("UPDATE pupha_gyogysz SET norm_szaz = 80, euem_szaz = 90 WHERE id_gyogysz = 2002");
        string info = await s.Post("KivalasztottGyogyszerInfo", ("gyInfoPop.DrugTTT", "401002"), ("gyInfoPop.popup", "false"));
        Assert.Contains("<tr><th>Normatív támogatás</th><td>80.0 %</td></tr>", info);
        Assert.Contains("<tr><th>Eü. emelt támogatás</th><td>90.0 %</td></tr>", info);
    }

    [Fact]
    public async Task StaffWithoutTheAidRightIsSentHomeAndTheWorkerPropertyPageOpens()
    {
        // No rights are given, so the staff member lacks the aid page's right.
        decimal unit = await web.StaffAsync("gysenelkul", "Rendelő GYSE nélkül");
        var browser = web.Browser();
        await WebSignInTests.SignInWithUnit(browser, "gysenelkul", unit);
        // The ids point at no patient; the refusal comes before they matter.
        var refused = await browser.GetAsync("/BRITERIO/Recept/GYSE?beteg=1&esemeny=1");
        Assert.Equal(HttpStatusCode.Redirect, refused.StatusCode);
        Assert.Equal("/", refused.Headers.Location.OriginalString);
        // The worker property page opens for the same staff member without any of the given
        // rights.
        Assert.Contains("<h1>Munkavállaló tulajdonságai</h1>", await browser.GetStringAsync("/BRITERIO/Dolgozo/MunkavallaloProp"));
    }
}
