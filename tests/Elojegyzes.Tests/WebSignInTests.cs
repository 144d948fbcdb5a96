/*
 * Runs the real web program in-process with test settings, against a database dropped before
 * startup so that the program rebuilds the schema and runs its seeders. Tests drive it through
 * HTTP clients that keep cookies but stop at redirects, so every redirect status and Location can
 * be asserted. The helpers scrape the antiforgery token from a fetched form, sign in, and pick a
 * unit. StaffAsync writes a complete staff member: sign-in user, KEZELO, active unit, link, role
 * group with rights, and two menu items. The tests then check what the home menu shows and which
 * pages answer or redirect.
 */
using System.Net;
using System.Text.RegularExpressions;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.PostgresStandIn;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Elojegyzes.Tests;

/// <summary>
/// The program itself (Elojegyzes.Web's Program) in Development on the PostgreSQL stand-in, on a
/// database of its own that is dropped first (ELOJEGYZES_WEBTEST_DB, default elojegyzes_webtest):
/// the start creates the schema and runs the seeders (roles, RootAdmin, _JOGPAR).
/// </summary>
public class WebFactory : WebApplicationFactory<Elojegyzes.Web.Program>, IAsyncLifetime
{
    /// <summary>
    /// The environment variable overrides the local default. Every test class in the "web"
    /// collection uses this one database.
    /// </summary>
    public static readonly string ConnectionString = Environment.GetEnvironmentVariable("ELOJEGYZES_WEBTEST_DB")
        ?? "Host=localhost;Port=55432;Database=elojegyzes_webtest;Username=elojegyzes;Password=elojegyzes";

    /// <summary>
    /// All three connection settings point at the same database, so the program's log writer goes
    /// there as well.
    /// </summary>
    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseEnvironment("Development");
        builder.UseSetting("Database:Provider", "PostgresStandIn");
        builder.UseSetting("ConnectionStrings:DefaultConnection", ConnectionString);
        builder.UseSetting("ConnectionStrings:LogConnection", ConnectionString);
        builder.UseSetting("DbLogger:ConnectionString", ConnectionString);
    }

    public async Task InitializeAsync()
    {
        // This context is built by hand because no host exists yet, and resolving Services would
        // start one.
        using var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(ConnectionString).Options as DbContextOptions<EloDbContext>);
        await db.Database.EnsureDeletedAsync();
        // The order matters. If Services were resolved before the drop, the program would create
        // and seed the schema first and the drop would then delete it.
        _ = Services; // starts the program: schema and seeders
    }

    /// <summary>
    /// The database is left in place after the run and is dropped at the start of the next one.
    /// </summary>
    Task IAsyncLifetime.DisposeAsync() => Task.CompletedTask;

    /// <summary>A browser: keeps cookies, does not follow redirects.</summary>
    public HttpClient Browser() => CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false, HandleCookies = true });

    /// <summary>
    /// A staff member made by hand: sign-in user (password = RootAdmin's),
    /// KEZELO with the user name as BELEPOKOD, an active unit linked through EGYSKEZEL, and a role
    /// group holding the given rights (_JOGPAR codes). Returns the unit id.
    /// </summary>
    public async Task<decimal> StaffAsync(string user, string unitName, params string[] rights)
    {
        // UserManager and EloDbContext are scoped services, so they are taken from a scope of
        // their own.
        using var scope = Services.CreateScope();
        var users = scope.ServiceProvider.GetRequiredService<UserManager<Felhasznalo>>();
        var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
        // The database is shared by all web tests and this call asserts success, so every test
        // passes its own user name.
        Assert.True((await users.CreateAsync(new Felhasznalo { UserName = user, Email = user + "@localhost", Nev = user }, WebSignInTests.Password)).Succeeded);
        // BELSOKOD reuses the user name, which keeps unit codes distinct across tests.
        var unit = new EGYSEG { BELSOKOD = user, EGYSEGNEV = unitName, AKTIVEGYSEG = "I" };
        var staff = new KEZELO { BELEPOKOD = user, KEZELONEV = "Teszt " + user, AKTIVKEZELO = "I", MODDATUM = DateTime.Now };
        db.AddRange(unit, staff);
        // This first save fills the generated ID_KEZELO and ID_EGYSEG, which the EGYSKEZEL row
        // needs.
        await db.SaveChangesAsync();
        db.Add(new EGYSKEZEL { IF_KEZELO = staff.ID_KEZELO, IF_EGYSEG = unit.ID_EGYSEG });
        var group = new JOGCSOPORT { MEGNEV = "Csoport " + user };
        db.Add(group);
        // The second save fills ID_JOGCSOPORT before the rights rows refer to it.
        await db.SaveChangesAsync();
        foreach (string right in rights)
            db.Add(new JOGTETELEK { FI_JOGCSOPORT = group.ID_JOGCSOPORT, FI_MODUL = "H", FI_JOGPAR = right });
        // The role group is bound to this one unit, and the staff member is recorded as their own
        // modifier.
        db.Add(new KEZELOSZEREPKOROK { FI_KEZELO = staff.ID_KEZELO, FI_JOGCSOPORT = group.ID_JOGCSOPORT, FI_EGYSEG = unit.ID_EGYSEG, FI_MODOSITO = staff.ID_KEZELO, DATUM = DateTime.Now });
        db.Add(new EgysegMenuSzerk { If_menu = "F1", If_egyseg = unit.ID_EGYSEG, Tipus = "fesz", ParentId = "", MenuName = "Felhasználó - kezelő", MenuType = "item", Action = "/Administrator/FelhasznaloToKezelo", Sorrend = 1, Modul = "fesz", IF_PARAM = "FelhToKez" });
        // The tests expect each menu item to show only when its IF_PARAM right is held. With just
        // "FelhToKez", the "Egységek" item stays hidden.
        db.Add(new EgysegMenuSzerk { If_menu = "F2", If_egyseg = unit.ID_EGYSEG, Tipus = "fesz", ParentId = "", MenuName = "Egységek", MenuType = "item", Action = "/Admin/EgysegKarbList", Sorrend = 2, Modul = "fesz", IF_PARAM = "EgysegKarbList" });
        await db.SaveChangesAsync();
        return unit.ID_EGYSEG;
    }
}

/// <summary>The web test classes share one database (ELOJEGYZES_WEBTEST_DB): they run one after another.</summary>
[Collection("web")]
public class WebSignInTests(WebFactory web) : IClassFixture<WebFactory>
{
    /// <summary>The RootAdmin seeder's placeholder password.</summary>
    public const string Password = "ADMIN_PASSWORD_PLACEHOLDER";

    /// <summary>
    /// Matches only this exact attribute order: name, type, value. When no such input exists, the
    /// failed match yields an empty string.
    /// </summary>
    internal static string Token(string html) =>
        Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;

    /// <summary>
    /// The html must be the page that holds the form, since its token belongs to the cookie the
    /// same client received.
    /// </summary>
    internal static async Task<HttpResponseMessage> PostForm(HttpClient browser, string url, string html, params (string, string)[] fields) =>
        await browser.PostAsync(url, new FormUrlEncodedContent(fields.Append(("__RequestVerificationToken", Token(html)))
            .Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))));

    /// <summary>Every file of the program that the HTML (with the layout, when a page) loads answers.</summary>
    internal static async Task AssertReferencedFilesAnswer(HttpClient browser, string html)
    {
        // Only root-relative src attributes are checked; absolute and relative paths are skipped.
        // The path is passed as the assertion message.
        foreach (Match m in Regex.Matches(html, "src=\"(/[^\"]+)\""))
            Assert.True((await browser.GetAsync(m.Groups[1].Value)).IsSuccessStatusCode, m.Groups[1].Value);
    }

    /// <summary>
    /// The login page is fetched fresh on every call to get a token for the current antiforgery
    /// cookie.
    /// </summary>
    static async Task<HttpResponseMessage> SignIn(HttpClient browser, string user, string password)
    {
        string page = await browser.GetStringAsync("/Identity/Account/Login");
        return await PostForm(browser, "/Identity/Account/Login", page, ("Input.UserName", user), ("Input.Password", password));
    }

    /// <summary>Signs in and picks the unit; returns the home page.</summary>
    internal static async Task<string> SignInWithUnit(HttpClient browser, string user, decimal unit)
    {
        // StaffAsync users share the RootAdmin password, so this helper always uses it.
        var signIn = await SignIn(browser, user, Password);
        Assert.Equal(HttpStatusCode.Redirect, signIn.StatusCode);
        Assert.StartsWith("/Login/LoginKezeloEgysegBox?c=", signIn.Headers.Location.OriginalString);
        string choice = await browser.GetStringAsync(signIn.Headers.Location);
        // The unit id is written in the page as the decimal's default text. For example, id 5 must
        // appear as value="5".
        Assert.Contains($"name=\"Egyseg\" value=\"{unit}\"", choice);
        var chosen = await PostForm(browser, "/Login/LoginKezeloEgysegBox", choice, ("Egyseg", unit.ToString()));
        // Posting the chosen unit redirects to the site root, which then shows that unit's menu.
        Assert.Equal("/", chosen.Headers.Location.OriginalString);
        return await browser.GetStringAsync("/");
    }

    /// <summary>
    /// RootAdmin gets no unit-choice step and is sent straight to the user-staff link page.
    /// </summary>
    [Fact]
    public async Task RootAdminSignsInWithTheSeededPasswordAndLandsOnTheLinkPage()
    {
        var browser = web.Browser();
        var signIn = await SignIn(browser, "RootAdmin", Password);
        Assert.Equal(HttpStatusCode.Redirect, signIn.StatusCode);
        Assert.Equal("/Administrator/FelhasznaloToKezelo", signIn.Headers.Location.OriginalString);
        string page = await browser.GetStringAsync("/Administrator/FelhasznaloToKezelo");
        Assert.Contains("<td>RootAdmin</td>", page);
    }

    [Fact]
    public async Task WrongPasswordAndEmptyUserNameGetTheCodesMessages()
    {
        var browser = web.Browser();
        var wrong = await SignIn(browser, "RootAdmin", "rossz jelszo");
        // A failed sign-in re-renders the login page with status 200 instead of redirecting.
        Assert.Equal(HttpStatusCode.OK, wrong.StatusCode);
        Assert.Contains("Hibás belépés.", await wrong.Content.ReadAsStringAsync());
        var empty = await SignIn(browser, "", "x");
        Assert.Contains("Hiányosan írta be a belépési adatokat!", await empty.Content.ReadAsStringAsync());
        // After both failures the client is still anonymous, so the protected page redirects.
        Assert.Equal(HttpStatusCode.Redirect, (await browser.GetAsync("/Administrator/FelhasznaloToKezelo")).StatusCode);
    }

    [Fact]
    public async Task StaffPicksAUnitAndTheHomePageShowsItsMenu()
    {
        decimal unit = await web.StaffAsync("egysegvalaszto", "Belgyógyászat A", "FelhToKez");
        var browser = web.Browser();
        string home = await SignInWithUnit(browser, "egysegvalaszto", unit);
        Assert.Contains("<span class=\"egyseg\">Belgyógyászat A</span>", home);
        Assert.Contains("<a href=\"/Administrator/FelhasznaloToKezelo\">Felhasználó - kezelő</a>", home);
        Assert.DoesNotContain("/Admin/EgysegKarbList", home);
        Assert.Equal(HttpStatusCode.OK, (await browser.GetAsync("/Administrator/FelhasznaloToKezelo")).StatusCode);
    }

    [Fact]
    public async Task UserLinkedOnTheLinkPageSignsInAsTheLinkedStaffMember()
    {
        decimal unit = await web.StaffAsync("kapcsolo", "Üzemorvosi rendelő K", "FelhToKez");
        using (var scope = web.Services.CreateScope())
            Assert.True((await scope.ServiceProvider.GetRequiredService<UserManager<Felhasznalo>>()
                .CreateAsync(new Felhasznalo { UserName = "kapcsolt", Email = "kapcsolt@localhost", Nev = "Kapcsolt" }, Password)).Succeeded);
        Assert.Contains("Nem tud belépni, mert nincs hozzákqapcsolva egység!", await (await SignIn(web.Browser(), "kapcsolt", Password)).Content.ReadAsStringAsync());

        var admin = web.Browser();
        await SignInWithUnit(admin, "kapcsolo", unit);
        string page = await admin.GetStringAsync("/Administrator/FelhasznaloToKezelo");
        // The staff id is read from the dropdown option labelled with the login code, and the user
        // id from the table row's felh id.
        string staff = Regex.Match(page, "<option value=\"(\\d+)\">kapcsolo - ").Groups[1].Value;
        string user = Regex.Match(page, "<tr id=\"felh(\\d+)\">\\s*<td>kapcsolt</td>").Groups[1].Value;
        var linked = await PostForm(admin, "/Administrator/FelhasznaloToKezelo?handler=ActiveUser", page, ("getNumberTwo.Ertek1", staff), ("getNumberTwo.Ertek2", user));
        // The handler answers with JSON that carries the id_kezelo it linked.
        Assert.Contains("\"id_kezelo\":" + staff, await linked.Content.ReadAsStringAsync());

        Assert.Contains("<span class=\"egyseg\">Üzemorvosi rendelő K</span>", await SignInWithUnit(web.Browser(), "kapcsolt", unit));
    }

    [Fact]
    public async Task WithheldAndExtraRightsOfTheChosenUnitTakeEffect()
    {
        decimal unitA = await web.StaffAsync("kivetelijog", "Labor A", "FelhToKez", "ErrorView");
        decimal unitB;
        using (var scope = web.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
            decimal staff = db.KEZELO.Single(k => k.BELEPOKOD == "kivetelijog").ID_KEZELO;
            var b = new EGYSEG { BELSOKOD = "kivetelijogB", EGYSEGNEV = "Labor B", AKTIVEGYSEG = "I" };
            db.Add(b);
            await db.SaveChangesAsync();
            unitB = b.ID_EGYSEG;
            // Linking B through EGYSKEZEL lets it be offered in the unit-choice box.
            db.Add(new EGYSKEZEL { IF_KEZELO = staff, IF_EGYSEG = unitB });
            db.Add(new KEZELOJOGKIVETEL { FI_KEZELO = staff, FI_EGYSEG = unitA, FI_MODOSITO = staff, IF_MODUL = "H", IF_JOGPAR = "ErrorView", DATUM = DateTime.Now });
            db.Add(new KEZELOJOGADD { FI_KEZELO = staff, FI_EGYSEG = unitA, FI_MODOSITO = staff, IF_MODUL = "H", IF_JOGPAR = "EgysegKarbList", DATUM = DateTime.Now });
            // The "Hibanapló" item on unit A is there to show that a withheld right also hides its
            // menu entry.
            db.Add(new EgysegMenuSzerk { If_menu = "F3", If_egyseg = unitA, Tipus = "fesz", ParentId = "", MenuName = "Hibanapló", MenuType = "item", Action = "/Administrator/ErrorView", Sorrend = 3, Modul = "fesz", IF_PARAM = "ErrorView" });
            await db.SaveChangesAsync();
        }

        var inA = web.Browser();
        string home = await SignInWithUnit(inA, "kivetelijog", unitA);
        Assert.DoesNotContain("Hibanapló", home);
        Assert.Contains("<a href=\"/Admin/EgysegKarbList\">Egységek</a>", home);
        // The withheld right turns the page away with a redirect instead of a 200.
        Assert.Equal(HttpStatusCode.Redirect, (await inA.GetAsync("/Administrator/ErrorView")).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await inA.GetAsync("/Admin/EgysegKarbList")).StatusCode);

        var inB = web.Browser();
        await SignInWithUnit(inB, "kivetelijog", unitB);
        Assert.Equal(HttpStatusCode.OK, (await inB.GetAsync("/Administrator/ErrorView")).StatusCode);
    }

    [Fact]
    public async Task StaffWithoutTheRightIsSentHomeWithTheCodesMessage()
    {
        decimal unit = await web.StaffAsync("jognelkul", "Szemészet B");
        var browser = web.Browser();
        await SignInWithUnit(browser, "jognelkul", unit);
        var refused = await browser.GetAsync("/Admin/EgysegKarbList");
        Assert.Equal(HttpStatusCode.Redirect, refused.StatusCode);
        Assert.Equal("/", refused.Headers.Location.OriginalString);
        Assert.Contains("Nincs joga a funkcióhoz!", await browser.GetStringAsync("/"));
    }
}
