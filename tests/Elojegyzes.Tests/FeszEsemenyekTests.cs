/*
 * Integration tests for the FESZ visit workspace: the real web program runs against a database of
 * its own that is dropped before the host starts, rows are seeded straight through the program's
 * EloDbContext, and the page is then driven through a cookie-keeping HttpClient.
 * SuffixedWebFactory owns the connection, the seeding of a signed-in doctor and the opening of a
 * worker's page. FeszWorkspace holds the form-post helpers, and the test class adds units, workers
 * and raw JSON posts. Every test follows the same order: seed rows, sign in and open the page,
 * post to handlers, then read the database back. Tests in one fixture share the database, so each
 * uses its own sign-in name and ids from a shared counter to keep its rows apart.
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
/// The program on a database of its own (ELOJEGYZES_WEBTEST_DB's database with the suffix after it,
/// dropped first): "_esemeny", "_lapok", "_dolgozo", "_oep", "_szakv", "_pdf", "_xls" for the test classes that use it.
/// </summary>
public abstract class SuffixedWebFactory(string suffix) : WebApplicationFactory<Elojegyzes.Web.Program>, IAsyncLifetime
{
    /// <summary>
    /// Only the database name changes; host, user and password stay as in WebFactory's string. For
    /// example, a base database "elo" with the suffix "_esemeny" becomes "elo_esemeny". The value
    /// is computed once per factory instance and then read by both the host settings and
    /// InitializeAsync.
    /// </summary>
    public string ConnectionString { get; } = new NpgsqlConnectionStringBuilder(WebFactory.ConnectionString)
    {
        Database = new NpgsqlConnectionStringBuilder(WebFactory.ConnectionString).Database + suffix
    }.ConnectionString;

    /// <summary>
    /// The main and the log connection both point at the suffixed database, so anything the program
    /// logs lands in the same database that InitializeAsync drops on the next run.
    /// </summary>
    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseEnvironment("Development");
        builder.UseSetting("Database:Provider", "PostgresStandIn");
        builder.UseSetting("ConnectionStrings:DefaultConnection", ConnectionString);
        builder.UseSetting("ConnectionStrings:LogConnection", ConnectionString);
    }

    /// <summary>
    /// xUnit calls this before the fixture's first test. The drop uses a context built outside the
    /// program's services because the host has not started yet.
    /// </summary>
    public async Task InitializeAsync()
    {
        using var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(ConnectionString).Options as DbContextOptions<EloDbContext>);
        // Rows left by an earlier run would otherwise collide with the fixed user names and
        // explicit ids the tests insert.
        await db.Database.EnsureDeletedAsync();
        // Reading Services starts the host here, after the drop, rather than lazily at the first
        // CreateClient.
        _ = Services;
    }

    /// <summary>
    /// Implemented explicitly so that it does not clash with WebApplicationFactory's own
    /// DisposeAsync, which has a different return type. The database is left in place after the
    /// run.
    /// </summary>
    Task IAsyncLifetime.DisposeAsync() => Task.CompletedTask;

    /// <summary>Runs work on a database context of the program's own services.</summary>
    public async Task<T> Db<T>(Func<EloDbContext, Task<T>> work)
    {
        // Each call gets a new scope and so a fresh context with an empty change tracker; entities
        // from one call are not tracked in the next. The scope is disposed once the awaited work
        // returns, so work must finish its queries inside, and returning an unmaterialized query
        // would leave it on a disposed context.
        using var scope = Services.CreateScope();
        return await work(scope.ServiceProvider.GetRequiredService<EloDbContext>());
    }

    /// <summary>A sign-in user, a unit and the user's staff row as a doctor who may treat there (EGYSKEZJOG H3; the
    /// entity keys that table by IF_MODUL alone, so each user gives its row a module of its own), with a role group
    /// holding the rights at the unit. Returns the unit's and the doctor's ids.</summary>
    public async Task<(decimal Unit, decimal Kezelo)> DoctorAsync(string user, string[] rights)
    {
        // The Identity user is created in a scope of its own, ahead of the staff rows. With the
        // default Identity rules a reused user name makes CreateAsync fail, and the Assert stops
        // the test here.
        using (var scope = Services.CreateScope())
        {
            var users = scope.ServiceProvider.GetRequiredService<Microsoft.AspNetCore.Identity.UserManager<Felhasznalo>>();
            Assert.True((await users.CreateAsync(new Felhasznalo { UserName = user, Email = user + "@localhost", Nev = user }, WebSignInTests.Password)).Succeeded);
        }
        return await Db(async db =>
        {
            // BELSOKOD and BELEPOKOD both take the sign-in name, which is how the KEZELO row is
            // matched to the Identity user at sign-in.
            var unit = new EGYSEG { BELSOKOD = user, EGYSEGNEV = "Üzemorvos " + user, AKTIVEGYSEG = "I", RENDSZERTIPUS = "E" };
            var doctor = new KEZELO { BELEPOKOD = user, KEZELONEV = "Dr. " + user, AKTIVKEZELO = "I", MODDATUM = DateTime.Now };
            var group = new JOGCSOPORT { MEGNEV = "Üzemorvos " + user };
            db.AddRange(unit, doctor, group);
            // This first save gives the unit, the doctor and the group their generated ids, which
            // every link row below refers to.
            await db.SaveChangesAsync();
            db.Add(new EGYSKEZEL { IF_KEZELO = doctor.ID_KEZELO, IF_EGYSEG = unit.ID_EGYSEG });
            // For example, user "megnyit" gives module "Hmegnyit", so two tests in one fixture
            // never produce the same key.
            db.Add(new EGYSKEZJOG { IF_MODUL = "H" + user, IF_JOGPAR = "H3", IF_KEZELO = doctor.ID_KEZELO, IF_EGYSEG = unit.ID_EGYSEG });
            foreach (string right in rights)
                db.Add(new JOGTETELEK { FI_JOGCSOPORT = group.ID_JOGCSOPORT, FI_MODUL = "H", FI_JOGPAR = right });
            db.Add(new KEZELOSZEREPKOROK { FI_KEZELO = doctor.ID_KEZELO, FI_JOGCSOPORT = group.ID_JOGCSOPORT, FI_EGYSEG = unit.ID_EGYSEG, FI_MODOSITO = doctor.ID_KEZELO, DATUM = DateTime.Now });
            await db.SaveChangesAsync();
            return (unit.ID_EGYSEG, doctor.ID_KEZELO);
        });
    }

    /// <summary>Signs the user in with the unit and opens the patient's visit workspace; returns the browser and the page.</summary>
    public async Task<(HttpClient Browser, string Html)> OpenWorkspaceAsync(string user, decimal unit, decimal beteg)
    {
        // Redirects are not followed, so tests can read Location headers themselves. The cookie
        // container carries the sign-in and antiforgery cookies into every later request on this
        // client.
        var browser = CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false, HandleCookies = true });
        await WebSignInTests.SignInWithUnit(browser, user, unit);
        // The workspace is opened with plain ids in the query, for example ?id=20010&egyseg=5.
        return (browser, await browser.GetStringAsync($"{FeszWorkspace.Page}?id={beteg}&egyseg={unit}"));
    }
}

/// <summary>The FESZ visit workspace's page and the form posts the workspace's tests send to its handlers.</summary>
public static class FeszWorkspace
{
    public const string Page = "/FESZ/Esemenyek/FeszEsemenyek";

    /// <summary>Posts a form with the antiforgery token to a handler of the page; expects 200 and returns the answer.</summary>
    public static async Task<string> PostTo(HttpClient browser, string token, string page, string handler, params (string, string)[] fields)
    {
        // The token goes in as the last form field under the name ASP.NET Core antiforgery reads
        // from forms; the matching cookie comes from the client's cookie handling. With no fields,
        // the body holds just the token.
        var answer = await browser.PostAsync(page + "?handler=" + handler, new FormUrlEncodedContent(fields.Append(("__RequestVerificationToken", token))
            .Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))));
        // Any other status fails the test at this point, for example a redirect to sign-in or a
        // 400 from a token check.
        Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
        return await answer.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// The same as PostTo, fixed to the workspace page.
    /// </summary>
    public static Task<string> Post(HttpClient browser, string token, string handler, params (string, string)[] fields) =>
        PostTo(browser, token, Page, handler, fields);

    /// <summary>The text of a handler's {"value": ...} answer.</summary>
    public static string Value(string json) => JsonSerializer.Deserialize<JsonElement>(json).GetProperty("value").GetString();
}

/// <summary>
/// The fixture for FeszEsemenyekTests, on the "_esemeny" database.
/// </summary>
public class FeszEsemenyekFactory() : SuffixedWebFactory("_esemeny");

/// <summary>
/// The FESZ visit workspace (FESZ/Esemenyek/FeszEsemenyek), as a signed-in occupational
/// doctor uses it through the page's handlers: open a worker, visits, the examination sheet, the
/// mandatory examinations, closing. Each test makes its own unit, doctor and workers.
/// </summary>
[Collection("web")]
public class FeszEsemenyekTests(FeszEsemenyekFactory web) : IClassFixture<FeszEsemenyekFactory>
{
    /// <summary>
    /// This counter is static, so it is shared by every test instance xUnit creates for the class
    /// and ids never repeat within a run.
    /// </summary>
    static int nextId = 20000;
    /// <summary>
    /// Interlocked.Add returns the new value, so the first call gives 20010 and the next 20020. It
    /// stays correct if tests run at the same time.
    /// </summary>
    static decimal NextId() => Interlocked.Add(ref nextId, 10);

    static readonly string[] Rights = ["FeszEsemenyekPage", "esemeny", "uj_esemeny", "beteg", "statuszlap", "statuszlapsave",
        "eloreszov", "kotvizsgalat", "feszlezaras", "jaroesemlezaras", "H2"];

    record Unit(decimal Id, decimal Kezelo);
    /// <summary>
    /// Dolgozo, Beosztas, Munkakor and Munkaado always hold the same number, because WorkerAsync
    /// gives all of those rows one id.
    /// </summary>
    record Worker(decimal Beteg, decimal Dolgozo, decimal Beosztas, decimal Munkakor, decimal Munkaado);

    /// <summary>An occupational-health unit (visit dates up to 30 days back, none ahead, no EESZT entry: Y2 = N)
    /// with a doctor who may treat there (EGYSKEZJOG H3; the entity keys that table by IF_MODUL alone, so each test
    /// gives its row a module of its own), his rights, examination types and kinds.</summary>
    async Task<Unit> UnitAsync(string user)
    {
        var (id, kezelo) = await web.DoctorAsync(user, Rights);
        return await web.Db(async db =>
        {
            foreach (var (param, value) in new[] { ("H0", "30"), ("H1", "0"), ("Y2", "N") })
                db.Add(new EGYSPARAM { IF_EGYSEG = id, IF_PARAM = param, Egysparam = value, FI_KEZELO = kezelo, MODDATUM = DateTime.Now });
            // The type, kind and result tables are shared by every test in the fixture's database,
            // so only the first test that gets here inserts them. Checking for "01" alone is
            // enough because the whole set is added together.
            if (!await db.FE_V_JELLEG_TIP.AnyAsync(t => t.KOD == "01"))
            {
                db.AddRange(new FE_V_JELLEG_TIP { KOD = "01", NEV = "Előzetes", ERVENYES = "I", tipus = "1" },
                    new FE_V_JELLEG_TIP { KOD = "02", NEV = "Időszakos", ERVENYES = "I", tipus = "1" },
                    new FE_V_JELLEG_TIP { KOD = "K1", NEV = "Tüdőszűrés", ERVENYES = "I", tipus = "2", NAP = 365 },
                    new FE_V_JELLEG { JELLEG_KOD = "E1", FI_KOD = "01", NEV = "Előzetes – fizikai", ERVENYES = "I", EREDMENY_KOTELEZO = "I" },
                    new FE_V_JELLEG { JELLEG_KOD = "E2", FI_KOD = "01", NEV = "Előzetes – irodai", ERVENYES = "I", EREDMENY_KOTELEZO = "N" },
                    new FE_EREDMENY_KOD { KOD = "1", MEGNEV = "Alkalmas", ARCHIV = "N" });
            }
            // This one save writes the unit parameters and, the first time through, the shared
            // rows.
            await db.SaveChangesAsync();
            return new Unit(id, kezelo);
        });
    }

    /// <summary>A patient who is a worker, assigned to a job role at an employer.</summary>
    Task<Worker> WorkerAsync(string nev, string munkakor) => web.Db(async db =>
    {
        // The TAJ is the next counter value padded to nine digits, for example 20030 gives
        // "000020030", so no two workers share one.
        var beteg = new BETEG { TAJ = NextId().ToString("000000000"), BETEGNEV = nev, ANYJANEV = "Anyja " + nev, SZULDAT = new DateTime(1980, 5, 6), MODDATUM = DateTime.Now, ARCHIV = "N", PASSZIV = "N", MEGHALT = "N" };
        db.Add(beteg);
        // Saved on its own first so that ID_BETEG is generated before FE_MUNKAVALLALO.FI_BETEG
        // refers to it.
        await db.SaveChangesAsync();
        // One id for all six rows. For example 20040 gives worker, employer, site, plant, role and
        // assignment the key 20040 and torzsszam "T20040"; the closing test expects that torzsszam
        // on the examination row.
        decimal id = NextId();
        db.Add(new FE_MUNKAVALLALO { ID_MUNKAVALLALO = id, FI_BETEG = beteg.ID_BETEG, TAJ = beteg.TAJ, NEV = nev, SZULDAT = beteg.SZULDAT, torzsszam = "T" + id });
        db.Add(new FE_MUNKAADO { ID_MUNKAADO = id, MUNKAADO_NEVE = "Munkáltató " + nev });
        db.Add(new FE_TELEPHELY { ID_TELEPHELY = id, FI_MUNKAADO = id, NEV = "Telep " + nev });
        db.Add(new FE_UZEM { ID_UZEM = id, FI_TELEPHELY = id, NEV = "Üzem " + nev });
        db.Add(new FE_MUNKAKOR { ID_MUNKAKOR = id, FI_MUNKAADO = id, FI_UZEM = id, NEV = munkakor });
        // The assignment starts a year before today and is not archived.
        db.Add(new FE_BEOSZTAS { ID_BEOSZTAS = id, FI_MUNKAKOR = id, FI_UZEM = id, FI_MUNKAVALLALO = id, idoszak_e = DateTime.Today.AddYears(-1), ARCHIV = "N" });
        await db.SaveChangesAsync();
        return new Worker(beteg.ID_BETEG, id, id, id, id);
    });

    /// <summary>Signs in with the unit and opens the worker's workspace; returns the browser, the page and its token.</summary>
    async Task<(HttpClient Browser, string Html, string Token)> OpenAsync(string user, Unit unit, Worker w)
    {
        var (browser, html) = await web.OpenWorkspaceAsync(user, unit.Id, w.Beteg);
        // The token is taken from the opened page, and every later post of the test sends it.
        return (browser, html, WebSignInTests.Token(html));
    }

    /// <summary>A handler that reads its [FromBody] string: the JSON text sent as a JSON string.</summary>
    static async Task<string> PostBody(HttpClient browser, string token, string handler, string json)
    {
        // The handler binds a string, so the JSON text is serialized a second time into a JSON
        // string literal. For example {"a":1} is sent as "{\"a\":1}".
        var request = new HttpRequestMessage(HttpMethod.Post, Page + "?handler=" + handler)
        {
            Content = new StringContent(JsonSerializer.Serialize(json), Encoding.UTF8, "application/json")
        };
        // A JSON body has no form field to carry the token, so it goes in
        // RequestVerificationToken, the antiforgery header name ASP.NET Core uses by default.
        request.Headers.Add("RequestVerificationToken", token);
        var answer = await browser.SendAsync(request);
        Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
        return await answer.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// This sends every field of the new-visit form. adat.uzem reuses the Munkakor id, which equals
    /// the plant id because WorkerAsync gives all rows one id. The date uses the yyyy-MM-ddTHH:mm
    /// form of a datetime-local input.
    /// </summary>
    static Task<string> NewVisit(HttpClient browser, string token, Unit unit, Worker w, string tipus, DateTime datum) =>
        Post(browser, token, "NewHistSave", ("adat.egyseg", unit.Id.ToString()), ("adat.beteg", w.Beteg.ToString()), ("adat.dolgozo", w.Dolgozo.ToString()),
            ("adat.munkakor", w.Munkakor.ToString()), ("adat.munkaado", w.Munkaado.ToString()), ("adat.uzem", w.Munkakor.ToString()),
            ("adat.beosztas", w.Beosztas.ToString()), ("adat.vizsgalat", tipus), ("adat.szolg", "0"), ("adat.idkart", "0"),
            ("adat.kezelo", unit.Kezelo.ToString()), ("adat.nover", "0"), ("adat.datum", datum.ToString("yyyy-MM-ddTHH:mm")));

    /// <summary>
    /// Visits are ordered by arrival time, so two visits opened an hour apart come back earliest
    /// first. The tests use this to reach ids that the handlers generated.
    /// </summary>
    static Task<List<decimal>> Visits(EloDbContext db, Worker w) =>
        db.HISTORY.Where(h => h.FI_BETEG == w.Beteg).OrderBy(h => h.ERKEZESIDO).Select(h => h.ID_HISTORY).ToListAsync();

    [Fact]
    public async Task AWorkersWorkspaceOpensByPlainAndByEncryptedIdsWithRolesVisitsAndExpiringOpinion()
    {
        var unit = await UnitAsync("megnyit");
        var anna = await WorkerAsync("Nyitó Anna", "Hegesztő");
        var bela = await WorkerAsync("Nyitó Béla", "Könyvelő");
        // The first worker gets a closed visit of type "02" from a year ago, with an examination
        // that falls due in 10 days. The second worker gets nothing, which the encrypted-id half
        // relies on.
        await web.Db(async db =>
        {
            var h = new HISTORY { FI_BETEG = anna.Beteg, FI_EGYSEG = unit.Id, FI_KEZELOORVOS = unit.Kezelo, FI_FELVIVO = unit.Kezelo, FI_KEZELO = unit.Kezelo, HISTTIPUS = "E", HISTLEZARVA = "I", ERKEZESIDO = DateTime.Today.AddYears(-1), MODDATUM = DateTime.Now, FI_FE_V_JELLEG_TIPKOD = "02" };
            db.Add(h);
            // Saved before FE_VIZSGALAT so that h.ID_HISTORY exists for FI_HISTORY.
            await db.SaveChangesAsync();
            db.Add(new FE_VIZSGALAT { ID_VIZSGALAT = NextId(), FI_HISTORY = h.ID_HISTORY, FI_MUNKAVALLALO = anna.Dolgozo, KOVETKEZO = DateTime.Today.AddDays(10), JELLEG_KOD = "E2" });
            return await db.SaveChangesAsync();
        });
        var (browser, html, _) = await OpenAsync("megnyit", unit, anna);

        Assert.Contains("<h2 id=\"dolgozoNev\">Nyitó Anna</h2>", html);
        Assert.Contains("<td class=\"munkakor-nev\">Hegesztő</td>", html);
        Assert.Contains("id=\"lejaroAlkalmassagi\"", html);
        // Any numeric visit id is accepted, but the row must be marked closed ("I") as seeded.
        Assert.Matches("<tr data-hist=\"\\d+\" data-lezarva=\"I\">", html);
        // The row shows the name seeded for type "02", not the code.
        Assert.Contains("<td>Időszakos</td>", html);

        // What a page's script does for ids (site.js Elo.encrypt): the one-time key of /IdKey, CryptoJS AES, URL-safe base64.
        var keyRequest = new HttpRequestMessage(HttpMethod.Post, "/IdKey");
        // /IdKey checks the token from the header, like the other JSON posts, and answers
        // {"value": key}.
        keyRequest.Headers.Add("RequestVerificationToken", WebSignInTests.Token(html));
        string key = JsonSerializer.Deserialize<JsonElement>(await (await browser.SendAsync(keyRequest)).Content.ReadAsStringAsync()).GetProperty("value").GetString();
        // The CryptoJS-format text is made URL-safe by swapping '+' for '-' and '/' for '_', and
        // EscapeDataString then escapes any '=' padding.
        string Cipher(decimal v) => Uri.EscapeDataString(AesCryptoJsCompat.EncryptToCryptoJs(v.ToString(), key).Replace('+', '-').Replace('/', '_'));
        // The underscore-suffixed parameters carry the encrypted ids. Both ids are encrypted with
        // the one key fetched above, and the page has to decrypt them for the second worker's name
        // to appear.
        string byCipher = await browser.GetStringAsync($"{Page}?id_={Cipher(bela.Beteg)}&egyseg_={Cipher(unit.Id)}");
        Assert.Contains("<h2 id=\"dolgozoNev\">Nyitó Béla</h2>", byCipher);
        Assert.Contains("<td class=\"munkakor-nev\">Könyvelő</td>", byCipher);
        // The second worker has no visits and no examinations, so neither the expiring block nor
        // any visit row may appear.
        Assert.DoesNotContain("lejaroAlkalmassagi", byCipher);
        Assert.DoesNotContain("data-hist=", byCipher);
    }

    [Fact]
    public async Task NewVisitsAreOpenedWithTheirSheetsListedAndADateBeyondTheUnitsLimitIsRefused()
    {
        var unit = await UnitAsync("ujesemeny");
        var anna = await WorkerAsync("Látogató Anna", "Hegesztő");
        var (browser, _, token) = await OpenAsync("ujesemeny", unit, anna);

        Assert.Contains("\"ertek\":\"OK\"", await NewVisit(browser, token, unit, anna, "01", DateTime.Now));
        // This check is posted between the two visits, with the unit and patient ids.
        Assert.Contains("\"value2\":1", await Post(browser, token, "HistTipusEll", ("getNumberTwoRec.Ertek1", unit.Id.ToString()), ("getNumberTwoRec.Ertek2", anna.Beteg.ToString())));
        // Five days back lies within the unit's H0 = 30 and is accepted.
        Assert.Contains("\"ertek\":\"OK\"", await NewVisit(browser, token, unit, anna, "02", DateTime.Now.AddDays(-5)));
        // Three days ahead breaks H1 = 0, and the refusal names that 0. Forty days back, below,
        // breaks H0 = 30, and that refusal names 30.
        string refused = await NewVisit(browser, token, unit, anna, "02", DateTime.Now.AddDays(3));
        Assert.Contains("maximum 0 napot lehet vissza", JsonSerializer.Deserialize<JsonElement>(refused).GetProperty("ertek").GetString());
        refused = await NewVisit(browser, token, unit, anna, "02", DateTime.Now.AddDays(-40));
        Assert.Contains("maximum 30 napot lehet előre", JsonSerializer.Deserialize<JsonElement>(refused).GetProperty("ertek").GetString());

        // Refresh takes the worker id rather than the patient id and answers a JSON array. The
        // order "Előzetes", "Időszakos" follows the names seeded for "01" and "02".
        var visits = JsonSerializer.Deserialize<JsonElement>(await Post(browser, token, "Refresh", ("idClass.Id", anna.Dolgozo.ToString()))).EnumerateArray().ToList();
        Assert.Equal(["Előzetes", "Időszakos"], visits.Select(v => v.GetProperty("kat").GetString()));
        Assert.All(visits, v => Assert.Equal("N", v.GetProperty("histlezarva").GetString()));
        // Each listed visit carries an examination id, so opening a visit also created its
        // examination row.
        Assert.All(visits, v => Assert.NotEqual(JsonValueKind.Null, v.GetProperty("idvizsgala").ValueKind));
        // The table is counted across the whole fixture database, so this holds only while no test
        // sharing it writes EESZT rows.
        Assert.Equal(0, await web.Db(db => db.EESZT_KOMMUNIKACIO.CountAsync()));
    }

    [Fact]
    public async Task TheExaminationSheetOffersTheTypesKindsSavesAndReadsBack()
    {
        var unit = await UnitAsync("statuszlap");
        var anna = await WorkerAsync("Lapos Anna", "Hegesztő");
        // The stored template is twelve zero bytes followed by a zlib stream of the Latin-1 text.
        // The Sablonpartial assertion below expects "Panaszmentes." to come back from this layout.
        await web.Db(async db => { db.Add(new _SZOVEG { ID_SZOVEG = NextId(), FI_EGYSEG = unit.Id, MEGNEV = "Panaszmentes", S_TIPUS = "V", SZOVEG = new byte[12].Concat(Zlib("Panaszmentes.")).ToArray() }); return await db.SaveChangesAsync(); });
        var (browser, _, token) = await OpenAsync("statuszlap", unit, anna);
        await NewVisit(browser, token, unit, anna, "01", DateTime.Now);
        // Single throws unless exactly one visit exists, which is what the one NewVisit above
        // should leave.
        decimal hist = (await web.Db(db => Visits(db, anna))).Single();

        // Both E1 and E2 were seeded under FI_KOD "01", so both kinds are offered.
        string kinds = await Post(browser, token, "Jelleg", ("GetString.Ertek", "01"));
        Assert.Contains("\"value\":\"E1\"", kinds);
        Assert.Contains("\"value\":\"E2\"", kinds);
        // VizsJellegEredmenye answers the seeded EREDMENY_KOTELEZO: "I" for E1, "N" for E2.
        // "Getstring" differs only in case from "GetString", and ASP.NET Core form binding ignores
        // case.
        Assert.Contains("\"ertek\":\"I\"", await Post(browser, token, "VizsJellegEredmenye", ("Getstring.Ertek", "E1")));
        Assert.Contains("\"ertek\":\"N\"", await Post(browser, token, "VizsJellegEredmenye", ("Getstring.Ertek", "E2")));
        Assert.Contains("data-szoveg=\"Panaszmentes.\"", await Post(browser, token, "Sablonpartial"));

        // Answer names are camel-cased: leading capitals are lowercased up to the last one before
        // a non-capital. So ID_VIZSGALAT becomes "iD_VIZSGALAT", JELLEG_KOD becomes "jelleG_KOD"
        // and PULZUS becomes "pulzus".
        var sheet = JsonSerializer.Deserialize<JsonElement>(await Post(browser, token, "Statusz", ("idClass.Id", hist.ToString())));
        decimal vizsg = sheet.GetProperty("iD_VIZSGALAT").GetDecimal();
        // The text part is sent with IF_VIZSGALAT 0. Reading the texts back under the examination
        // id below shows the save ties them to that examination.
        string save = JsonSerializer.Serialize(new
        {
            vizsgalatSave = new
            {
                vizsg = new { ID_VIZSGALAT = vizsg, FI_HISTORY = hist, FI_MUNKAVALLALO = anna.Dolgozo, FI_BEOSZTAS = anna.Beosztas, JELLEG_KOD = "E1", PULZUS = 72, SULY = 61, DIAGNOZIS = "Egészséges" },
                text = new { IF_VIZSGALAT = 0, Panasz = "Panaszmentes.", Sziv = "Ritmusos" }
            }
        });
        // An empty value is the handler's answer for a save that raised no message.
        Assert.Equal("{\"value\":\"\"}", await PostBody(browser, token, "Vizsgsave", save));

        sheet = JsonSerializer.Deserialize<JsonElement>(await Post(browser, token, "Statusz", ("idClass.Id", hist.ToString())));
        Assert.Equal("E1", sheet.GetProperty("jelleG_KOD").GetString());
        Assert.Equal(72, sheet.GetProperty("pulzus").GetDecimal());
        Assert.Equal("Egészséges", sheet.GetProperty("diagnozis").GetString());
        // Statusztext is keyed by the examination id, whereas Statusz takes the visit id.
        var texts = JsonSerializer.Deserialize<JsonElement>(await Post(browser, token, "Statusztext", ("idClass.Id", vizsg.ToString())));
        Assert.Equal("Panaszmentes.", texts.GetProperty("panasz").GetString());
        Assert.Equal("Ritmusos", texts.GetProperty("sziv").GetString());
    }

    /// <summary>
    /// Disposing the inner ZLibStream writes the end of the compressed stream before ToArray reads
    /// it. It also closes the MemoryStream, and ToArray still works on a closed MemoryStream.
    /// </summary>
    static byte[] Zlib(string text)
    {
        using var ms = new MemoryStream();
        using (var z = new System.IO.Compression.ZLibStream(ms, System.IO.Compression.CompressionLevel.Optimal)) z.Write(Encoding.Latin1.GetBytes(text));
        return ms.ToArray();
    }

    [Fact]
    public async Task AMandatoryExaminationDoneIsClosedAndItsMarkSchedulesTheNextOne()
    {
        var unit = await UnitAsync("kotelezo");
        var anna = await WorkerAsync("Kötelező Anna", "Hegesztő");
        await web.Db(async db =>
        {
            // An open mandatory examination of kind K1, falling due in 5 days. K1 was seeded with
            // NAP = 365.
            db.Add(new FE_KOT_VIZSGALATOK { FI_KOD = "K1", FI_MUNKAVALLALO = anna.Dolgozo, FI_KEZELO = unit.Kezelo, KOV_DATUM = DateTime.Today.AddDays(5), MODDATUM = DateTime.Now });
            return await db.SaveChangesAsync();
        });
        var (browser, _, token) = await OpenAsync("kotelezo", unit, anna);

        string list = await Post(browser, token, "Kotvizsgalatok", ("idClass.Id", anna.Dolgozo.ToString()));
        Assert.Contains("<td>Tüdőszűrés</td>", list);
        // The proposed next date is today plus K1's 365 days, written in the yyyy-MM-dd form of a
        // date input.
        Assert.Contains($"value=\"{DateTime.Today.AddDays(365):yyyy-MM-dd}\"", list);
        // data-sor holds the row as HTML-encoded JSON; it is decoded and parsed here. Copying it
        // into an object dictionary lets three fields be replaced while every other field goes
        // back exactly as read.
        var row = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.Net.WebUtility.HtmlDecode(Regex.Match(list, "data-sor=\"([^\"]+)\"").Groups[1].Value));
        var done = row.ToDictionary(r => r.Key, r => (object)r.Value);
        done["ELVEGZ_DATUM"] = DateTime.Today.ToString("yyyy-MM-dd");
        done["JELZES"] = true;
        done["KOV"] = DateTime.Today.AddYears(1).ToString("yyyy-MM-dd");

        // The handler answers with the re-rendered list, not JSON.
        string after = await PostBody(browser, token, "Kotvizsgsave", JsonSerializer.Serialize(done));

        // The list shows dates as yyyy.MM.dd, while inputs use yyyy-MM-dd. The new one-year date
        // is listed as due, and the old 5-day date is not.
        Assert.Contains($"<td class=\"esedekes\">{DateTime.Today.AddYears(1):yyyy.MM.dd}</td>", after);
        Assert.DoesNotContain($"<td class=\"esedekes\">{DateTime.Today.AddDays(5):yyyy.MM.dd}</td>", after);
        // Ordered by key, the seeded row comes first and now carries today's completion date. The
        // second row is the new open one made by the save.
        var rows = await web.Db(db => db.FE_KOT_VIZSGALATOK.Where(k => k.FI_MUNKAVALLALO == anna.Dolgozo).OrderBy(k => k.ID_KOT_VIZSG).ToListAsync());
        Assert.Equal(2, rows.Count);
        Assert.Equal(DateTime.Today, rows[0].ELVEGZ_DATUM);
        Assert.Null(rows[1].ELVEGZ_DATUM);
    }

    [Fact]
    public async Task ClosingSavesTheFitnessDecisionAndAnOutpatientClosingBeforeTheArrivalIsRefused()
    {
        var unit = await UnitAsync("lezaras");
        var anna = await WorkerAsync("Záró Anna", "Hegesztő");
        var (browser, _, token) = await OpenAsync("lezaras", unit, anna);
        // Arrivals two hours and one hour back, so Visits returns them as first and second.
        await NewVisit(browser, token, unit, anna, "01", DateTime.Now.AddHours(-2));
        await NewVisit(browser, token, unit, anna, "02", DateTime.Now.AddHours(-1));
        var visits = await web.Db(db => Visits(db, anna));
        decimal first = visits[0], second = visits[1];

        // The closing form carries the visit and examination ids in hidden inputs, and the
        // examination id is read from there.
        string form = await Post(browser, token, "Feszlezaras", ("idClass.Id", first.ToString()));
        Assert.Contains($"name=\"FI_HISTORY\" value=\"{first}\"", form);
        decimal vizsg = decimal.Parse(Regex.Match(form, "name=\"ID_VIZSGALAT\" value=\"(\\d+)\"").Groups[1].Value);
        // Before a remark is saved the check answers empty, and after LezarMegjSave it answers
        // "1".
        Assert.Equal("{\"value\":\"\"}", await Post(browser, token, "FeszMegjEll", ("getNumberRec.Ertek", first.ToString())));
        await Post(browser, token, "LezarMegjSave", ("lezarasMegj.Id_Vizsgalat", vizsg.ToString()), ("lezarasMegj.Fi_History", first.ToString()), ("lezarasMegj.Szoveg", "Fizikai munkára alkalmas."), ("lezarasMegj.Szoveg_lang", ""));
        Assert.Equal("{\"value\":\"1\"}", await Post(browser, token, "FeszMegjEll", ("getNumberRec.Ertek", first.ToString())));

        // EREDMENY "1" is the result code seeded in UnitAsync, and KOVETKEZO is set a year ahead.
        string closing = JsonSerializer.Serialize(new
        {
            ID_VIZSGALAT = vizsg, FI_HISTORY = first, FI_MUNKAVALLALO = anna.Dolgozo, FI_FE_V_JELLEG_TIPKOD = "01", JELLEG_KOD = "E1", TIPUS = "0",
            EREDMENY = "1", FIZET = "1", KOVETKEZO = DateTime.Today.AddYears(1), FI_LEZARO_ORVOS = unit.Kezelo, FOLYAMAT = "2", FI_KEZELOORVOS = unit.Kezelo
        });
        Assert.Equal("{\"value\":\"\"}", await PostBody(browser, token, "Feszlezarassave", closing));

        var (h, v) = await web.Db(async db => (await db.HISTORY.SingleAsync(x => x.ID_HISTORY == first), await db.FE_VIZSGALAT.SingleAsync(x => x.ID_VIZSGALAT == vizsg)));
        Assert.Equal("I", h.HISTLEZARVA);
        Assert.Equal(unit.Kezelo, h.FI_LEZARO_ORVOS);
        // TORZSSZAM was not part of the closing body, yet it ends up as the worker's torzsszam
        // ("T" plus the worker id).
        Assert.Equal(("1", DateTime.Today.AddYears(1), "T" + anna.Dolgozo), (v.EREDMENY, v.KOVETKEZO, v.TORZSSZAM));

        // NAPLO is read before either close attempt so that the accepted close can be shown to
        // leave it unchanged.
        string naplo = await web.Db(db => db.HISTORY.Where(x => x.ID_HISTORY == second).Select(x => x.NAPLO).SingleAsync());
        // The closing time is a day before now, which is earlier than the second visit's arrival
        // an hour ago, so it is refused and the visit stays open.
        string early = await Post(browser, token, "LezarasJaroDatumOK", ("getDDDtRec.Ertek1", second.ToString()), ("getDDDtRec.Ertek2", unit.Id.ToString()), ("getDDDtRec.Ertek3", DateTime.Now.AddDays(-1).ToString("yyyy-MM-ddTHH:mm")));
        Assert.Contains("nem lehet korábbi", JsonSerializer.Deserialize<JsonElement>(early).GetProperty("value").GetString());
        Assert.Equal("N", await web.Db(db => db.HISTORY.Where(x => x.ID_HISTORY == second).Select(x => x.HISTLEZARVA).SingleAsync()));

        // A closing time of now is later than the arrival, so it is accepted: the visit is closed,
        // NAPLO is kept, and exactly one HISTORY_NAPLO row is written for it.
        Assert.Equal("{\"value\":\"\"}", await Post(browser, token, "LezarasJaroDatumOK", ("getDDDtRec.Ertek1", second.ToString()), ("getDDDtRec.Ertek2", unit.Id.ToString()), ("getDDDtRec.Ertek3", DateTime.Now.ToString("yyyy-MM-ddTHH:mm"))));
        var closed = await web.Db(db => db.HISTORY.SingleAsync(x => x.ID_HISTORY == second));
        Assert.Equal(("I", naplo), (closed.HISTLEZARVA, closed.NAPLO));
        Assert.Equal(1, await web.Db(db => db.HISTORY_NAPLO.CountAsync(n => n.FI_HISTORY == second)));
    }
}
