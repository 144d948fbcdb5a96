/*
 * Tests the FESZ front-desk patient finder against a database of its own, which is dropped before
 * the host starts. Each test first writes staff, units, unit parameters, patients, workers,
 * employers, registrations or visits straight through EloDbContext, each helper in its own DI
 * scope. It then signs in through the Identity login and unit choice. It calls the page's handlers
 * with the page's antiforgery token and checks the returned HTML or JSON, and for the TAJ swap it
 * also checks the database. Staff must exist before SignInAsync, and the token for posts comes
 * from the page opened at sign-in.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.PostgresStandIn;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;

namespace Elojegyzes.Tests;

/// <summary>
/// The program on a database of its own (the name of ELOJEGYZES_WEBTEST_DB's database
/// with "_fesz" after it, dropped first), so that it does not share one with the other web tests.
/// </summary>
public class FeszMindenBetegFactory : WebApplicationFactory<Elojegyzes.Web.Program>, IAsyncLifetime
{
    /// <summary>
    /// Takes the shared connection string and changes only the database name, adding "_fesz".
    /// </summary>
    public static readonly string ConnectionString = new NpgsqlConnectionStringBuilder(WebFactory.ConnectionString)
    {
        Database = new NpgsqlConnectionStringBuilder(WebFactory.ConnectionString).Database + "_fesz"
    }.ConnectionString;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseEnvironment("Development");
        // Both connection strings below point to the same dedicated database through the same
        // provider.
        builder.UseSetting("Database:Provider", "PostgresStandIn");
        builder.UseSetting("ConnectionStrings:DefaultConnection", ConnectionString);
        builder.UseSetting("ConnectionStrings:LogConnection", ConnectionString);
    }

    public async Task InitializeAsync()
    {
        // A context is built by hand because the host has not started yet. EnsureDeletedAsync
        // removes any database left behind.
        using var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(ConnectionString).Options as DbContextOptions<EloDbContext>);
        await db.Database.EnsureDeletedAsync();
        // Reading Services starts the host, and only after the drop, so the program starts against
        // a fresh database.
        _ = Services;
    }

    /// <summary>
    /// Nothing extra to release here.
    /// </summary>
    Task IAsyncLifetime.DisposeAsync() => Task.CompletedTask;
}

/// <summary>
/// FESZ/FeszMindenBeteg, the FESZ front-desk patient finder, as the front desk uses it: signed in,
/// through the page's handlers. Each test makes its own staff member with two FESZ units (unit
/// parameters B0 = 7 days back, B1 = 3 days ahead), and its own employers, workers and patients.
/// </summary>
public class FeszMindenBetegTests(FeszMindenBetegFactory web) : IClassFixture<FeszMindenBetegFactory>
{
    const string Page = "/FESZ/FeszMindenBeteg";
    /// <summary>
    /// A separate counter for ids that this file assigns explicitly, such as workers, employers,
    /// assignments and registrations.
    /// </summary>
    static int nextId = 1000;
    static decimal NextId() => Interlocked.Add(ref nextId, 10);

    record Unit(decimal Id, decimal Kezelo);

    /// <summary>A staff member (sign-in user = KEZELO.BELEPOKOD) with the page's right in two FESZ units.</summary>
    async Task<(Unit A, Unit B)> StaffAsync(string user)
    {
        // Each helper uses its own scope, so its context is disposed when the helper returns.
        using var scope = web.Services.CreateScope();
        var users = scope.ServiceProvider.GetRequiredService<UserManager<Felhasznalo>>();
        var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
        // The Identity user and the KEZELO row share the user name; the KEZELO's BELEPOKOD is what
        // ties them together.
        Assert.True((await users.CreateAsync(new Felhasznalo { UserName = user, Email = user + "@localhost", Nev = user }, WebSignInTests.Password)).Succeeded);
        var a = new EGYSEG { BELSOKOD = user + "A", EGYSEGNEV = "FESZ A " + user, AKTIVEGYSEG = "I", RENDSZERTIPUS = "E" };
        var b = new EGYSEG { BELSOKOD = user + "B", EGYSEGNEV = "FESZ B " + user, AKTIVEGYSEG = "I", RENDSZERTIPUS = "E" };
        var staff = new KEZELO { BELEPOKOD = user, KEZELONEV = "Recepció " + user, AKTIVKEZELO = "I", MODDATUM = DateTime.Now };
        var group = new JOGCSOPORT { MEGNEV = "FESZ " + user };
        db.AddRange(a, b, staff, group);
        // Saved first so the units, staff member and group have generated ids before the link rows
        // use them.
        await db.SaveChangesAsync();
        // One right item gives the group access to the page.
        db.Add(new JOGTETELEK { FI_JOGCSOPORT = group.ID_JOGCSOPORT, FI_MODUL = "H", FI_JOGPAR = "FeszMindenBetegPage" });
        foreach (var unit in new[] { a, b })
        {
            db.Add(new EGYSKEZEL { IF_KEZELO = staff.ID_KEZELO, IF_EGYSEG = unit.ID_EGYSEG });
            // The role is bound to each unit, so the staff member holds the right in both.
            db.Add(new KEZELOSZEREPKOROK { FI_KEZELO = staff.ID_KEZELO, FI_JOGCSOPORT = group.ID_JOGCSOPORT, FI_EGYSEG = unit.ID_EGYSEG, FI_MODOSITO = staff.ID_KEZELO, DATUM = DateTime.Now });
            // B0 = 7 and B1 = 3 define the registered-list window used in the window test.
            db.Add(new EGYSPARAM { IF_EGYSEG = unit.ID_EGYSEG, IF_PARAM = "B0", Egysparam = "7", FI_KEZELO = staff.ID_KEZELO, MODDATUM = DateTime.Now });
            db.Add(new EGYSPARAM { IF_EGYSEG = unit.ID_EGYSEG, IF_PARAM = "B1", Egysparam = "3", FI_KEZELO = staff.ID_KEZELO, MODDATUM = DateTime.Now });
        }
        await db.SaveChangesAsync();
        // Both results carry the same staff id; only the unit differs.
        return (new Unit(a.ID_EGYSEG, staff.ID_KEZELO), new Unit(b.ID_EGYSEG, staff.ID_KEZELO));
    }

    /// <summary>A patient (BETEG and the SZEMELY row the name/TAJ search reads) who is a worker (FE_MUNKAVALLALO).</summary>
    async Task<(decimal Beteg, decimal Dolgozo)> WorkerAsync(string nev, string taj, DateTime szuldat)
    {
        using var scope = web.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
        var beteg = new BETEG { TAJ = taj, BETEGNEV = nev, ANYJANEV = "Anyja " + nev, SZULDAT = szuldat, MODDATUM = DateTime.Now, ARCHIV = "N", PASSZIV = "N", MEGHALT = "N" };
        db.Add(beteg);
        await db.SaveChangesAsync();
        // The SZEMELY row, with a fresh Guid and the patient's id, is the row that name and TAJ
        // searches find.
        db.Add(new SZEMELY { ID_SZEMELY = Guid.NewGuid(), ID_BETEG = beteg.ID_BETEG, TAJ = taj, BETEGNEV = nev, ANYJANEV = beteg.ANYJANEV, SZULDAT = szuldat, MODDATUM = DateTime.Now, ARCHIV = "N", PASSZIV = "N", MEGHALT = "N", HISCOM = "N" });
        // The worker id comes from NextId. Its torzsszam is "T" plus the patient id, so it is
        // unique.
        var dolgozo = new FE_MUNKAVALLALO { ID_MUNKAVALLALO = NextId(), FI_BETEG = beteg.ID_BETEG, TAJ = taj, NEV = nev, SZULDAT = szuldat, torzsszam = "T" + beteg.ID_BETEG };
        db.Add(dolgozo);
        await db.SaveChangesAsync();
        return (beteg.ID_BETEG, dolgozo.ID_MUNKAVALLALO);
    }

    /// <summary>An employer with a site, a plant and a job role, and the given workers assigned to it.</summary>
    async Task<decimal> EmployerAsync(string nev, params decimal[] dolgozok)
    {
        using var scope = web.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
        // One id serves the employer, site, plant and job role, which live in separate tables.
        decimal id = NextId();
        db.Add(new FE_MUNKAADO { ID_MUNKAADO = id, MUNKAADO_NEVE = nev });
        db.Add(new FE_TELEPHELY { ID_TELEPHELY = id, FI_MUNKAADO = id, NEV = nev + " telep" });
        db.Add(new FE_UZEM { ID_UZEM = id, FI_TELEPHELY = id, NEV = nev + " üzem" });
        db.Add(new FE_MUNKAKOR { ID_MUNKAKOR = id, FI_MUNKAADO = id, FI_UZEM = id, NEV = nev + " munkakör" });
        foreach (decimal d in dolgozok)
            db.Add(new FE_BEOSZTAS { ID_BEOSZTAS = NextId(), FI_MUNKAKOR = id, FI_UZEM = id, FI_MUNKAVALLALO = d, idoszak_e = DateTime.Today.AddYears(-1), ARCHIV = "N" });
        await db.SaveChangesAsync();
        return id;
    }

    async Task AddAsync(params object[] rows)
    {
        using var scope = web.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
        db.AddRange(rows);
        await db.SaveChangesAsync();
    }

    /// <summary>
    /// The pattern needs name, type and value in this order in the hidden input.
    /// </summary>
    static string Token(string html) =>
        Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;

    /// <summary>Signs in, picks the unit, opens the page; returns the browser and the page's token.</summary>
    async Task<(HttpClient Browser, string Token)> SignInAsync(string user, decimal unit)
    {
        // Redirects are not followed, so each Location header can be read and checked. Cookies
        // keep the session.
        var browser = web.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false, HandleCookies = true });
        string login = await browser.GetStringAsync("/Identity/Account/Login");
        var signIn = await browser.PostAsync("/Identity/Account/Login", Form(Token(login), ("Input.UserName", user), ("Input.Password", WebSignInTests.Password)));
        // The sign-in redirect leads to the unit-choice page, whose token is needed for the next
        // post.
        string choice = await browser.GetStringAsync(signIn.Headers.Location);
        var chosen = await browser.PostAsync("/Login/LoginKezeloEgysegBox", Form(Token(choice), ("Egyseg", unit.ToString())));
        // A redirect to the site root means the unit was accepted.
        Assert.Equal("/", chosen.Headers.Location.OriginalString);
        return (browser, Token(await browser.GetStringAsync(Page)));
    }

    /// <summary>
    /// The token is added as the last field of every form.
    /// </summary>
    static FormUrlEncodedContent Form(string token, params (string, string)[] fields) =>
        new(fields.Append(("__RequestVerificationToken", token)).Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)));

    static async Task<string> Post(HttpClient browser, string token, string handler, params (string, string)[] fields)
    {
        // Handlers are chosen by the handler query parameter, and any status other than 200 fails
        // the test.
        var answer = await browser.PostAsync(Page + "?handler=" + handler, Form(token, fields));
        Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
        return await answer.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// A registration of the patient in the unit at time ido, with TIPUS "M".
    /// </summary>
    static KARTONOZO Registration(decimal unit, decimal beteg, DateTime ido, decimal kezelo) =>
        new() { id_kart = NextId(), IF_EGYSEG = unit, IF_BETEG = beteg, ID_KARTONOZVA = ido, FI_KEZELO = kezelo, TIPUS = "M", DATUM = DateTime.Now };

    [Fact]
    public async Task ChoosingTheOtherUnitShowsThatUnitsRegisteredPatients()
    {
        var (a, b) = await StaffAsync("egysegcsere");
        var anna = await WorkerAsync("Egységes Anna", "100000001", new DateTime(1980, 1, 1));
        var bela = await WorkerAsync("Egységes Béla", "100000002", new DateTime(1981, 2, 2));
        await AddAsync(Registration(a.Id, anna.Beteg, DateTime.Now, a.Kezelo), Registration(b.Id, bela.Beteg, DateTime.Now, b.Kezelo));
        var (browser, _) = await SignInAsync("egysegcsere", a.Id);

        // A GET to EgysegKival switches to the other unit and returns the page for it.
        string page = await browser.GetStringAsync(Page + "?handler=EgysegKival&id=" + b.Id);

        Assert.Contains($"<option value=\"{b.Id}\" selected=\"selected\">", page);
        Assert.Contains("Egységes Béla", page);
        // The first unit's patient disappears, so the list follows the chosen unit.
        Assert.DoesNotContain("Egységes Anna", page);
    }

    [Fact]
    public async Task RegisteredListHoldsTheUnitsPatientsFromB0DaysBackToB1DaysAhead()
    {
        var (a, b) = await StaffAsync("kartonozo");
        var korai = await WorkerAsync("Túl Korai", "200000001", new DateTime(1970, 1, 1));
        var elso = await WorkerAsync("Hat Napja", "200000002", new DateTime(1971, 1, 1));
        var masik = await WorkerAsync("Holnapután Jön", "200000003", new DateTime(1972, 1, 1));
        var kesoi = await WorkerAsync("Túl Késői", "200000004", new DateTime(1973, 1, 1));
        var idegen = await WorkerAsync("Másik Egységben", "200000005", new DateTime(1974, 1, 1));
        // With B0 = 7 and B1 = 3, registrations 8 days back and 4 days ahead fall outside the
        // window. Those 6 days back and 2 days ahead fall inside, and the other unit's one is
        // excluded.
        await AddAsync(Registration(a.Id, korai.Beteg, DateTime.Now.AddDays(-8), a.Kezelo),
            Registration(a.Id, elso.Beteg, DateTime.Now.AddDays(-6), a.Kezelo),
            Registration(a.Id, masik.Beteg, DateTime.Now.AddDays(2), a.Kezelo),
            Registration(a.Id, kesoi.Beteg, DateTime.Now.AddDays(4), a.Kezelo),
            Registration(b.Id, idegen.Beteg, DateTime.Now, b.Kezelo));
        var (browser, _) = await SignInAsync("kartonozo", a.Id);

        string page = await browser.GetStringAsync(Page);

        // Patient names in the list are the text of elements with class strong600.
        var names = Regex.Matches(page, "class=\"strong600\">([^<]+)<").Select(m => m.Groups[1].Value).ToList();
        // Only the two inside the window remain, the earlier one first.
        Assert.Equal(new[] { "Hat Napja", "Holnapután Jön" }, names);
        // Each row carries the worker id in data-dolgozo.
        Assert.Contains($"data-dolgozo=\"{elso.Dolgozo}\"", page);
    }

    [Fact]
    public async Task SearchByNameOrAPartOfItOrTajFindsThePatientAndAnUnknownNameNone()
    {
        var (a, _) = await StaffAsync("kereso");
        await WorkerAsync("Keresett Kálmán", "300000001", new DateTime(1990, 5, 5));
        await WorkerAsync("Másik Márta", "300000002", new DateTime(1991, 6, 6));
        var (browser, token) = await SignInAsync("kereso", a.Id);
        (string, string)[] Fields(string nev, string taj) => [("searchPropFesz.tipus", "P"), ("searchPropFesz.Nev", nev),
            ("searchPropFesz.Taj", taj), ("searchPropFesz.Tel", ""), ("searchPropFesz.cim", ""), ("searchPropFesz.oadosz", "O"), ("searchPropFesz.statusz", "E")];

        string byName = await Post(browser, token, "Searchlekeres", Fields("Keresett Kálmán", ""));
        string bySurname = await Post(browser, token, "Searchlekeres", Fields("Keresett", ""));
        string byPart = await Post(browser, token, "Searchlekeres", Fields("Kálm", ""));
        // The TAJ is sent grouped in threes, as the results also show it.
        string byTaj = await Post(browser, token, "Searchlekeres", Fields("", "300 000 002"));
        string none = await Post(browser, token, "Searchlekeres", Fields("Senki Sándor", ""));

        Assert.Contains("<td>300 000 001</td>", byName);
        Assert.DoesNotContain("Másik Márta", byName);
        // Both the surname alone and a fragment of the given name find the same worker.
        Assert.All(new[] { bySurname, byPart }, found => Assert.Contains("<td>300 000 001</td>", found));
        Assert.Contains("<td>Másik Márta</td>", byTaj);
        Assert.DoesNotContain("Keresett Kálmán", byTaj);
        // An unknown name gives the no-result message.
        Assert.Contains("Nincs találat.", none);
    }

    [Fact]
    public async Task SearchByWorkplaceListsTheEmployersWorkersOnly()
    {
        var (a, _) = await StaffAsync("munkahely");
        var w1 = await WorkerAsync("Alfás Ádám", "400000001", new DateTime(1980, 1, 1));
        var w2 = await WorkerAsync("Alfás Anikó", "400000002", new DateTime(1981, 1, 1));
        var w3 = await WorkerAsync("Bétás Bence", "400000003", new DateTime(1982, 1, 1));
        decimal alfa = await EmployerAsync("Alfa Teszt Kft.", w1.Dolgozo, w2.Dolgozo);
        await EmployerAsync("Béta Teszt Zrt.", w3.Dolgozo);
        var (browser, token) = await SignInAsync("munkahely", a.Id);
        // The workplace-search panel lists the employers, including the new one.
        Assert.Contains("Alfa Teszt Kft.", await Post(browser, token, "BkeresMkhely"));

        // Only the employer is set; site, name and birth date are left empty.
        string found = await Post(browser, token, "MkhelykeresView", ("searchBetegMkhely.ID_MUNKAADO", alfa.ToString()),
            ("searchBetegMkhely.ID_TELEPHELY", ""), ("searchBetegMkhely.Nev", ""), ("searchBetegMkhely.SzulDate", ""));

        // Distinct removes repeated matches of the same name. Ordinal order puts "Anikó" before
        // "Ádám" because 'n' (0x6E) sorts below 'Á' (0xC1).
        var names = Regex.Matches(found, "<td>(Alfás|Bétás) [^<]+</td>").Select(m => m.Value).Distinct().Order(StringComparer.Ordinal);
        Assert.Equal(new[] { "<td>Alfás Anikó</td>", "<td>Alfás Ádám</td>" }, names);
        // The count matches the two workers assigned to this employer; the other employer's worker
        // is left out.
        Assert.Contains("Találat: 2", found);
        // The employer name is followed by its site's name.
        Assert.Contains("Alfa Teszt Kft. Alfa Teszt Kft. telep", found);
    }

    [Fact]
    public async Task DailyListShowsTheUnitsVisitsOfTheDay()
    {
        var (a, b) = await StaffAsync("napilista");
        var ma = await WorkerAsync("Mai Mária", "500000001", new DateTime(1985, 1, 1));
        var tegnap = await WorkerAsync("Tegnapi Tamás", "500000002", new DateTime(1986, 1, 1));
        var masutt = await WorkerAsync("Máshol Móni", "500000003", new DateTime(1987, 1, 1));
        HISTORY Visit(decimal unit, decimal beteg, DateTime ido) =>
            new() { FI_BETEG = beteg, FI_EGYSEG = unit, FI_FELVIVO = a.Kezelo, FI_KEZELO = a.Kezelo, ERKEZESIDO = ido, MODDATUM = DateTime.Now, HISTLEZARVA = "N", FI_FE_V_JELLEG_TIPKOD = "Időszakos" };
        // Today's visit in the chosen unit, yesterday's in the same unit, and today's in the other
        // unit.
        await AddAsync(Visit(a.Id, ma.Beteg, DateTime.Today.AddHours(8)), Visit(a.Id, tegnap.Beteg, DateTime.Today.AddDays(-1).AddHours(8)),
            Visit(b.Id, masutt.Beteg, DateTime.Today.AddHours(9)));
        var (browser, token) = await SignInAsync("napilista", a.Id);

        // The list is asked for by unit and by today's date.
        string list = await Post(browser, token, "NapiBetegLista", ("getDDDTDTBSRec.ErtekD1", a.Id.ToString()),
            ("getDDDTDTBSRec.ErtekDt1", DateTime.Today.ToString("yyyy-MM-dd")));

        Assert.Contains("<td>Mai Mária</td>", list);
        Assert.Contains("<td>Időszakos</td>", list);
        Assert.DoesNotContain("Tegnapi Tamás", list);
        Assert.DoesNotContain("Máshol Móni", list);
    }

    [Fact]
    public async Task TajSwapExchangesTheTwoPatientsNumbersAndRefusesStaleNumbers()
    {
        var (a, _) = await StaffAsync("tajcsere");
        var elso = await WorkerAsync("Cserélő Csaba", "600000001", new DateTime(1975, 1, 1));
        var masodik = await WorkerAsync("Cserélő Cecília", "600000002", new DateTime(1976, 1, 1));
        var (browser, token) = await SignInAsync("tajcsere", a.Id);
        // The swap panel contains the form fields.
        Assert.Contains("tajcsereRec.OldId", await Post(browser, token, "TajcserePage"));
        (string, string)[] Swap() => [("tajcsereRec.OldId", elso.Beteg.ToString()), ("tajcsereRec.OldTaj", "600 000 001"),
            ("tajcsereRec.NewId", masodik.Beteg.ToString()), ("tajcsereRec.Newtaj", "600 000 002"),
            ("tajcsereRec.Orvos", a.Kezelo.ToString()), ("tajcsereRec.Egyseg", a.Id.ToString())];

        string done = await Post(browser, token, "TajcsereStart", Swap());
        // Repeating the same swap fails, because the first patient now holds the other number.
        string stale = await Post(browser, token, "TajcsereStart", Swap());

        Assert.Equal("", JsonDocument.Parse(done).RootElement.GetProperty("value").GetString());
        Assert.Equal("A TAJ szám nem egyezik a páciens TAJ számával!", JsonDocument.Parse(stale).RootElement.GetProperty("value").GetString());
        using var scope = web.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
        // BETEG, SZEMELY and FE_MUNKAVALLALO all hold the swapped numbers, stored without spaces.
        Assert.Equal("600000002", await db.BETEG.Where(x => x.ID_BETEG == elso.Beteg).Select(x => x.TAJ).SingleAsync());
        Assert.Equal("600000001", await db.SZEMELY.Where(x => x.ID_BETEG == masodik.Beteg).Select(x => x.TAJ).SingleAsync());
        Assert.Equal("600000002", await db.FE_MUNKAVALLALO.Where(x => x.ID_MUNKAVALLALO == elso.Dolgozo).Select(x => x.TAJ).SingleAsync());
    }
}
