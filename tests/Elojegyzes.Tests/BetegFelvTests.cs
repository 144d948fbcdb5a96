using System.Net;
using System.Text.Json;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.PostgresStandIn;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;

namespace Elojegyzes.Tests;

/// <summary>
/// The program on a database of its own (the web test database's name + "_betegfelv", dropped first).
/// </summary>
public class BetegFelvFactory : WebFactory, IAsyncLifetime
{
    /// <summary>
    /// Copies the web test connection string with only the database name changed: a database named
    /// X becomes X_betegfelv.
    /// </summary>
    public static readonly string Database = new NpgsqlConnectionStringBuilder(ConnectionString)
        { Database = new NpgsqlConnectionStringBuilder(ConnectionString).Database + "_betegfelv" }.ConnectionString;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        // All three connection settings point to the same private database. They are set after the
        // base configuration so they replace its values, and the program's logging lands there
        // too.
        builder.UseSetting("ConnectionStrings:DefaultConnection", Database);
        builder.UseSetting("ConnectionStrings:LogConnection", Database);
        builder.UseSetting("DbLogger:ConnectionString", Database);
    }

    public new async Task InitializeAsync()
    {
        // The database is dropped before the host starts, so rows from an earlier run cannot
        // collide with the TAJ numbers and ids seeded here.
        using var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(Database).Options as DbContextOptions<EloDbContext>);
        await db.Database.EnsureDeletedAsync();
        // Reading Services builds and starts the host, so the program comes up on the emptied
        // database before any test runs.
        _ = Services;
    }
}

/// <summary>
/// Patient admission and event administration (Admin/Betegfelv/BetegFelv) through the page's
/// handlers as a signed-in staff member with the right UjBetegFelv; ids go encrypted as the page's script
/// sends them.
/// </summary>
[Collection("web")]
public class BetegFelvTests(BetegFelvFactory web) : IClassFixture<BetegFelvFactory>
{
    const string Page = "/Admin/Betegfelv/BetegFelv";
    /// <summary>
    /// Shared counter for unique TAJ numbers and ids; Interlocked.Add keeps each step of 10
    /// distinct even when calls overlap.
    /// </summary>
    static int next = 30000;

    sealed record Browser(HttpClient Client, string Html);

    /// <summary>
    /// Each call opens its own scope and therefore its own context, so seeded rows and later reads
    /// never share tracked entities.
    /// </summary>
    async Task<T> Db<T>(Func<EloDbContext, Task<T>> work)
    {
        using var scope = web.Services.CreateScope();
        return await work(scope.ServiceProvider.GetRequiredService<EloDbContext>());
    }

    async Task<(Browser, decimal Unit)> SignedIn(string user)
    {
        // FeszMindenBetegPage is granted besides UjBetegFelv because the search test posts to the
        // FESZ patient search page.
        decimal unit = await web.StaffAsync(user, "Betegfelvétel " + user, "UjBetegFelv", "FeszMindenBetegPage");
        var client = web.Browser();
        await WebSignInTests.SignInWithUnit(client, user, unit);
        var page = await client.GetAsync(Page);
        // The page must render for the signed-in unit. Its HTML is kept because every later post
        // sends it back with the form.
        Assert.Equal(HttpStatusCode.OK, page.StatusCode);
        return (new Browser(client, await page.Content.ReadAsStringAsync()), unit);
    }

    /// <summary>A patient (BETEG and the SZEMELY row the search reads) with visits (HISTORY rows of the occupational-health institute, FI_SZEM_INTEZET 1)
    /// at the given arrival times; returns the patient and visit ids.</summary>
    Task<(decimal Beteg, decimal[] Visits)> PatientAsync(string nev, decimal unit, params DateTime[] arrivals) => Db(async db =>
    {
        // The TAJ comes from the shared counter padded to nine digits: 30000 plus 10 gives
        // 000030010, so no two patients share one.
        var beteg = new BETEG { TAJ = Interlocked.Add(ref next, 10).ToString("000000000"), BETEGNEV = nev, ANYJANEV = "Anyja " + nev, SZULDAT = new DateTime(1975, 3, 4), MODDATUM = DateTime.Now, ARCHIV = "N", PASSZIV = "N", MEGHALT = "N" };
        db.Add(beteg);
        // Saved first so that the generated ID_BETEG exists before the SZEMELY and HISTORY rows
        // point at it.
        await db.SaveChangesAsync();
        db.Add(new SZEMELY { ID_SZEMELY = Guid.NewGuid(), ID_BETEG = beteg.ID_BETEG, TAJ = beteg.TAJ, BETEGNEV = nev, ANYJANEV = beteg.ANYJANEV, SZULDAT = beteg.SZULDAT, MODDATUM = DateTime.Now, ARCHIV = "N", PASSZIV = "N", MEGHALT = "N", HISCOM = "N" });
        // One open visit (HISTLEZARVA N) per arrival, each leaving 30 minutes later: an arrival at
        // 08:00 gets a departure at 08:30.
        var visits = arrivals.Select(a => new HISTORY { FI_BETEG = beteg.ID_BETEG, FI_EGYSEG = unit, FI_FELVIVO = 1, FI_KEZELO = 1, HISTTIPUS = "E", HISTLEZARVA = "N",
            ERKEZESIDO = a, TAVOZASIDO = a.AddMinutes(30), MODDATUM = DateTime.Now, FI_SZEM_INTEZET = 1 }).ToList();
        db.AddRange(visits);
        await db.SaveChangesAsync();
        // Visit ids are returned in the order the arrivals were passed in.
        return (beteg.ID_BETEG, visits.Select(v => v.ID_HISTORY).ToArray());
    });

    static async Task<string> Post(Browser b, string handler, params (string, string)[] fields)
    {
        var response = await WebSignInTests.PostForm(b.Client, Page + "?handler=" + handler, b.Html, fields);
        // The failure message carries the handler, the status and any redirect target, so a failed
        // call shows where it was sent.
        Assert.True(response.StatusCode == HttpStatusCode.OK, handler + " " + response.StatusCode + " " + response.Headers.Location);
        return await response.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// Handlers answer with JSON holding a string property named value. An empty string there means
    /// success; any other text is the page's message.
    /// </summary>
    static string Value(string json) => JsonDocument.Parse(json).RootElement.GetProperty("value").GetString();

    /// <summary>Encrypts ids with one key as the page's script does (Elo.encrypt).</summary>
    static async Task<string[]> Encrypt(Browser b, params decimal[] ids)
    {
        // Each call fetches a fresh key, and all ids of one call share it, because handlers that
        // take several ids decode them with one key.
        var response = await WebSignInTests.PostForm(b.Client, "/IdKey", b.Html);
        string key = Value(await response.Content.ReadAsStringAsync());
        // Each id goes as its decimal text, so 30010 is sent as "30010", encrypted in the
        // CryptoJS-compatible format.
        return ids.Select(i => AesCryptoJsCompat.EncryptToCryptoJs(i.ToString(), key)).ToArray();
    }

    static async Task<string> Open(Browser b, decimal beteg) =>
        await Post(b, "SelectBeteg", ("getNumberRecH.Ertek", (await Encrypt(b, beteg))[0]));

    [Fact]
    public async Task A_patient_found_opens_with_his_visits()
    {
        var (b, unit) = await SignedIn("bfkeres");
        var kiss = await PatientAsync("Kiss Bertalan", unit, new DateTime(2026, 3, 2, 8, 0, 0), new DateTime(2026, 5, 6, 9, 15, 0));
        var nagy = await PatientAsync("Nagy Cecília", unit, new DateTime(2026, 4, 1, 10, 0, 0));

        // The search form comes from the admission page's own handler, while the search itself
        // posts to the FESZ page.
        Assert.Contains("betegKeresForm", await Post(b, "PatientSearch"));
        string found = await (await WebSignInTests.PostForm(b.Client, "/FESZ/FeszMindenBeteg?handler=Searchlekeres", b.Html,
            ("searchPropFesz.tipus", "P"), ("searchPropFesz.Nev", "Kiss Bertalan"), ("searchPropFesz.oadosz", "M"), ("searchPropFesz.statusz", "M"))).Content.ReadAsStringAsync();
        // A match shows as a link that carries the patient's id as the first query parameter; on
        // failure the whole result is printed.
        Assert.True(found.Contains($"?id={kiss.Beteg}&"), found);
        Assert.DoesNotContain("Nagy Cecília", found);

        string html = await Open(b, kiss.Beteg);
        Assert.DoesNotContain("TAJ", html); // the header shows only what the page fills: no empty TAJ or job labels
        Assert.DoesNotContain("Foglalkoz", html);
        // Visit times appear as year.month.day hour:minute. The other patient's visit must not
        // show on this page, but it must show on his own.
        Assert.Contains("2026.03.02 08:00", html);
        Assert.Contains("2026.05.06 09:15", html);
        Assert.DoesNotContain("2026.04.01", html);
        Assert.Contains("2026.04.01 10:00", await Open(b, nagy.Beteg));

    }

    [Fact]
    public async Task A_worker_patient_opens_with_his_job_role()
    {
        var (b, unit) = await SignedIn("bfdolgozo");
        var szabo = await PatientAsync("Szabó Dénes", unit, new DateTime(2026, 4, 1, 10, 0, 0));
        // One counter value serves as the id of all four rows, so the employer, worker, job role
        // and assignment point at each other.
        decimal id = Interlocked.Add(ref next, 10);
        await Db(async db =>
        {
            db.Add(new FE_MUNKAADO { ID_MUNKAADO = id, MUNKAADO_NEVE = "Gyár Zrt." });
            db.Add(new FE_MUNKAVALLALO { ID_MUNKAVALLALO = id, FI_BETEG = szabo.Beteg, NEV = "Szabó Dénes", MUNKAVALLALO_NEV = "Szabó Dénes" });
            // The validity range spans today, so the role counts as current when the page reads
            // it.
            db.Add(new FE_MUNKAKOR { ID_MUNKAKOR = id, FI_MUNKAADO = id, NEV = "Lakatos", FI_MUNKAVALLALO = id, TIPUS = "Lakatos", ENG_TIPUS = "A",
                VALID_BETAG = new DateTime(2020, 1, 1), VALID_KILEPES = new DateTime(2099, 1, 1) });
            db.Add(new FE_BEOSZTAS { ID_BEOSZTAS = id, FI_MUNKAKOR = id, FI_MUNKAVALLALO = id, idoszak_e = new DateTime(2024, 2, 1) });
            return await db.SaveChangesAsync();
        });

        // The worker branch: his job roles and, per role of fitness type A (FE_MUNKAVALLALO_MUNKAKOR), its event.
        string html = await Open(b, szabo.Beteg);
        // The role and its employer appear in one table row, and the assignment's start date shows
        // separately.
        Assert.Contains("<td>Lakatos</td><td>Gyár Zrt.</td>", html);
        Assert.Contains("2024.02.01", html);
        Assert.Contains("Bakancsos fertőtlenítés", html);
    }

    /// <summary>
    /// Reads a visit untracked through a fresh context, so it sees what the handlers committed.
    /// </summary>
    Task<HISTORY> Visit(decimal id) => Db(db => db.HISTORY.AsNoTracking().SingleAsync(h => h.ID_HISTORY == id));

    [Fact]
    public async Task A_visits_time_is_corrected()
    {
        var (b, unit) = await SignedIn("bfidojav");
        var kiss = await PatientAsync("Kiss Ida", unit, new DateTime(2026, 3, 2, 8, 0, 0));

        // The correction form shows the stored arrival and departure as datetime-local values,
        // 08:00 and 08:30 from the seeded visit.
        string form = await Post(b, "IdoJav", ("getNumberRecH.Ertek", (await Encrypt(b, kiss.Visits[0]))[0]));
        Assert.Contains("value=\"2026-03-02T08:00\"", form);
        Assert.Contains("value=\"2026-03-02T08:30\"", form);

        // For the save, the visit id is encrypted again under a new key, and the corrected times
        // go as plain datetime-local text.
        Assert.Equal("", Value(await Post(b, "IdoJavSave", ("idoJavRecH.Id_History", (await Encrypt(b, kiss.Visits[0]))[0]),
            ("idoJavRecH.ErkIdo", "2026-03-02T07:45"), ("idoJavRecH.TavIdo", "2026-03-02T08:50"))));
        var h = await Visit(kiss.Visits[0]);
        Assert.Equal(new DateTime(2026, 3, 2, 7, 45, 0), h.ERKEZESIDO);
        Assert.Equal(new DateTime(2026, 3, 2, 8, 50, 0), h.TAVOZASIDO);
    }

    [Fact]
    public async Task A_visit_is_closed_deleted_restored_and_reopened_with_the_requester_chosen()
    {
        var (b, unit) = await SignedIn("bfesem");
        var kiss = await PatientAsync("Kiss Ottó", unit, new DateTime(2026, 3, 2, 8, 0, 0), new DateTime(2026, 3, 5, 8, 0, 0));
        decimal visit = kiss.Visits[0];
        // The requester's generated id appears plain in the option check and encrypted in the
        // delete and reopen requests.
        decimal kero = await Db(async db => { var k = new KEZELO { BELEPOKOD = "bfkero", KEZELONEV = "Kérő Kálmán", AKTIVKEZELO = "I", MODDATUM = DateTime.Now }; db.Add(k); await db.SaveChangesAsync(); return k.ID_KEZELO; });
        // The second visit becomes an inpatient stay (HISTTIPUS F) with its FEKVOBETEG row; the
        // end of the test uses it.
        await Db(async db => { (await db.HISTORY.FindAsync(kiss.Visits[1])).HISTTIPUS = "F"; db.Add(new FEKVOBETEG { IF_FEKVOBETEG = kiss.Visits[1], FI_KEZELO = 1, MODDATUM = DateTime.Now }); return await db.SaveChangesAsync(); });

        // Closing sets HISTLEZARVA to I. It succeeds here because the seeded visit has a departure
        // time.
        Assert.Equal("", Value(await Post(b, "EsemZaras", ("getNumberRecH.Ertek", (await Encrypt(b, visit))[0]))));
        Assert.Equal("I", (await Visit(visit)).HISTLEZARVA);

        // The requester picker is rendered for the action named in Ertek1; Ertek2 carries the
        // display text.
        string choice = await Post(b, "ActionKervenyezoSelectView", ("getStringTwoRec.Ertek1", "EsemTorles"), ("getStringTwoRec.Ertek2", "Esemény törlése"));
        Assert.Contains("name=\"action\" value=\"EsemTorles\"", choice);
        Assert.Contains($"<option value=\"{kero}\">Kérő Kálmán (bfkero)</option>", choice);

        async Task<string> Action(string handler, string reason)
        {
            // The visit and the requester are encrypted with one key, and the reason goes as plain
            // text.
            var e = await Encrypt(b, visit, kero);
            return Value(await Post(b, handler, ("getNNSRecH.Ertek1", e[0]), ("getNNSRecH.Ertek2", e[1]), ("getNNSRecH.Ertek3", reason)));
        }
        // Deleting marks the visit T instead of removing it. Restoring brings back I, so the
        // reopen that follows starts from a closed visit.
        Assert.Equal("", await Action("EsemTorles", "Téves felvétel"));
        Assert.Equal("T", (await Visit(visit)).HISTLEZARVA);
        Assert.Equal("", Value(await Post(b, "EsemVisszaallit", ("getNumberRecH.Ertek", (await Encrypt(b, visit))[0]))));
        Assert.Equal("I", (await Visit(visit)).HISTLEZARVA);

        // Reopening sets the state to N and clears the departure time, which is why the next two
        // calls are refused.
        Assert.Equal("", await Action("EsemUjranyitas", "Lelet pótlása"));
        var h = await Visit(visit);
        Assert.Equal("N", h.HISTLEZARVA);
        Assert.Null(h.TAVOZASIDO);
        // Only a deleted visit is restored.
        Assert.Equal("Az esemény nincs lezárva!", Value(await Post(b, "EsemVisszaallit", ("getNumberRecH.Ertek", (await Encrypt(b, visit))[0]))));
        // Closing needs the departure time.
        Assert.Equal("Előbb távozatatni kell a beteget!", Value(await Post(b, "EsemZaras", ("getNumberRecH.Ertek", (await Encrypt(b, visit))[0]))));
        // The refused close leaves the state as it was.
        Assert.Equal("N", (await Visit(visit)).HISTLEZARVA);

        // An inpatient stay of a patient who holds no bed is deleted too.
        visit = kiss.Visits[1];
        Assert.Equal("", await Action("EsemTorles", "Téves felvétel"));
        Assert.Equal("T", (await Visit(visit)).HISTLEZARVA);
    }

    [Fact]
    public async Task A_visit_moves_to_another_unit_with_a_new_log_number()
    {
        var (b, unit) = await SignedIn("bfosztaly");
        var kiss = await PatientAsync("Kiss Ernő", unit, new DateTime(2026, 3, 2, 8, 0, 0), new DateTime(2026, 3, 5, 8, 0, 0));
        decimal visit = kiss.Visits[0];
        // Two active units are added: one of type E, which must be offered, and one of type J,
        // which must not be.
        decimal uj = await Db(async db =>
        {
            var e = new EGYSEG { BELSOKOD = "bfB", EGYSEGNEV = "FESZ rendelő B", AKTIVEGYSEG = "I", RENDSZERTIPUS = "E" };
            // The first visit gets an outpatient row with log number 5 so the move can be seen to
            // replace it; the second visit becomes an inpatient stay with no outpatient row.
            db.AddRange(e, new EGYSEG { BELSOKOD = "bfJ", EGYSEGNEV = "Járóbeteg ambulancia", AKTIVEGYSEG = "I", RENDSZERTIPUS = "J" },
                new JAROBETEG { IF_JAROBETEG = visit, FI_KEZELO = 1, MODDATUM = DateTime.Now, NAPLOSZAM = 5 });
            (await db.HISTORY.FindAsync(kiss.Visits[1])).HISTTIPUS = "F";
            await db.SaveChangesAsync();
            // The id of the type E unit is returned as the move target.
            return e.ID_EGYSEG;
        });

        // The list offers the active units of the visit's type (E) only.
        Assert.Contains("'E')", await Open(b, kiss.Beteg));
        // The visit type E is sent plain, as the page passes it.
        string units = await Post(b, "OsztalyCsereView", ("Getstring.Ertek", "E"));
        Assert.Contains($"<option value=\"{uj}\">FESZ rendelő B (bfB)</option>", units);
        Assert.DoesNotContain("Járóbeteg ambulancia", units);

        var e = await Encrypt(b, uj, visit);
        // D1 and D2 carry the target unit and the visit, encrypted with one key. The date, flag
        // and type go plain, and idClass.Id carries the unit unencrypted.
        Assert.Equal("", Value(await Post(b, "OsztalyCsere", ("getDDDTDTBSH.ErtekD1", e[0]), ("getDDDTDTBSH.ErtekD2", e[1]),
            ("getDDDTDTBSH.ErtekDt1", "2026-03-02"), ("getDDDTDTBSH.ErtekB1", "false"), ("getDDDTDTBSH.ErtekS1", "E"), ("idClass.Id", uj.ToString()))));
        Assert.Equal(uj, (await Visit(visit)).FI_EGYSEG);
        var naplo = await Db(db => db.JAROBETEG.AsNoTracking().SingleAsync(j => j.IF_JAROBETEG == visit));
        // The seeded log number 5 must be gone; after the move the number is 2.
        Assert.Equal(2m, naplo.NAPLOSZAM);

        // An inpatient stay has no outpatient row.
        e = await Encrypt(b, uj, kiss.Visits[1]);
        Assert.Equal("", Value(await Post(b, "OsztalyCsere", ("getDDDTDTBSH.ErtekD1", e[0]), ("getDDDTDTBSH.ErtekD2", e[1]),
            ("getDDDTDTBSH.ErtekDt1", "2026-03-05"), ("getDDDTDTBSH.ErtekB1", "false"), ("getDDDTDTBSH.ErtekS1", "F"), ("idClass.Id", uj.ToString()))));
        // The move succeeds without an outpatient row and still changes the stay's unit.
        Assert.Equal(uj, (await Visit(kiss.Visits[1])).FI_EGYSEG);
    }
}
