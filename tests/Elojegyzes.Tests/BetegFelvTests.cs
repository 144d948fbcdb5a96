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
/// The program on a database of its own for issue #11 (the web test database's name + "_betegfelv", dropped first).
/// </summary>
public class BetegFelvFactory : WebFactory, IAsyncLifetime
{
    public static readonly string Database = new NpgsqlConnectionStringBuilder(ConnectionString)
        { Database = new NpgsqlConnectionStringBuilder(ConnectionString).Database + "_betegfelv" }.ConnectionString;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        builder.UseSetting("ConnectionStrings:DefaultConnection", Database);
        builder.UseSetting("ConnectionStrings:LogConnection", Database);
        builder.UseSetting("DbLogger:ConnectionString", Database);
    }

    public new async Task InitializeAsync()
    {
        using var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(Database).Options as DbContextOptions<EloDbContext>);
        await db.Database.EnsureDeletedAsync();
        _ = Services;
    }
}

/// <summary>
/// Issue #11: patient admission and event administration (Admin/Betegfelv/BetegFelv) through the page's
/// handlers as a signed-in staff member with the right UjBetegFelv; ids go encrypted as the page's script
/// sends them.
/// </summary>
[Collection("web")]
public class BetegFelvTests(BetegFelvFactory web) : IClassFixture<BetegFelvFactory>
{
    const string Page = "/Admin/Betegfelv/BetegFelv";
    static int next = 30000;

    sealed record Browser(HttpClient Client, string Html);

    async Task<T> Db<T>(Func<EloDbContext, Task<T>> work)
    {
        using var scope = web.Services.CreateScope();
        return await work(scope.ServiceProvider.GetRequiredService<EloDbContext>());
    }

    async Task<(Browser, decimal Unit)> SignedIn(string user)
    {
        decimal unit = await web.StaffAsync(user, "Betegfelvétel " + user, "UjBetegFelv", "FeszMindenBetegPage");
        var client = web.Browser();
        await WebSignInTests.SignInWithUnit(client, user, unit);
        var page = await client.GetAsync(Page);
        Assert.Equal(HttpStatusCode.OK, page.StatusCode);
        return (new Browser(client, await page.Content.ReadAsStringAsync()), unit);
    }

    /// <summary>A patient (BETEG and the SZEMELY row the search reads) with visits (HISTORY rows of the occupational-health institute, FI_SZEM_INTEZET 1)
    /// at the given arrival times; returns the patient and visit ids.</summary>
    Task<(decimal Beteg, decimal[] Visits)> PatientAsync(string nev, decimal unit, params DateTime[] arrivals) => Db(async db =>
    {
        var beteg = new BETEG { TAJ = Interlocked.Add(ref next, 10).ToString("000000000"), BETEGNEV = nev, ANYJANEV = "Anyja " + nev, SZULDAT = new DateTime(1975, 3, 4), MODDATUM = DateTime.Now, ARCHIV = "N", PASSZIV = "N", MEGHALT = "N" };
        db.Add(beteg);
        await db.SaveChangesAsync();
        db.Add(new SZEMELY { ID_SZEMELY = Guid.NewGuid(), ID_BETEG = beteg.ID_BETEG, TAJ = beteg.TAJ, BETEGNEV = nev, ANYJANEV = beteg.ANYJANEV, SZULDAT = beteg.SZULDAT, MODDATUM = DateTime.Now, ARCHIV = "N", PASSZIV = "N", MEGHALT = "N", HISCOM = "N" });
        var visits = arrivals.Select(a => new HISTORY { FI_BETEG = beteg.ID_BETEG, FI_EGYSEG = unit, FI_FELVIVO = 1, FI_KEZELO = 1, HISTTIPUS = "E", HISTLEZARVA = "N",
            ERKEZESIDO = a, TAVOZASIDO = a.AddMinutes(30), MODDATUM = DateTime.Now, FI_SZEM_INTEZET = 1 }).ToList();
        db.AddRange(visits);
        await db.SaveChangesAsync();
        return (beteg.ID_BETEG, visits.Select(v => v.ID_HISTORY).ToArray());
    });

    static async Task<string> Post(Browser b, string handler, params (string, string)[] fields)
    {
        var response = await WebSignInTests.PostForm(b.Client, Page + "?handler=" + handler, b.Html, fields);
        Assert.True(response.StatusCode == HttpStatusCode.OK, handler + " " + response.StatusCode + " " + response.Headers.Location);
        return await response.Content.ReadAsStringAsync();
    }

    static string Value(string json) => JsonDocument.Parse(json).RootElement.GetProperty("value").GetString();

    /// <summary>Encrypts ids with one key as the page's script does (Elo.encrypt).</summary>
    static async Task<string[]> Encrypt(Browser b, params decimal[] ids)
    {
        var response = await WebSignInTests.PostForm(b.Client, "/IdKey", b.Html);
        string key = Value(await response.Content.ReadAsStringAsync());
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

        Assert.Contains("betegKeresForm", await Post(b, "PatientSearch"));
        string found = await (await WebSignInTests.PostForm(b.Client, "/FESZ/FeszMindenBeteg?handler=Searchlekeres", b.Html,
            ("searchPropFesz.tipus", "P"), ("searchPropFesz.Nev", "Kiss Bertalan"), ("searchPropFesz.oadosz", "M"), ("searchPropFesz.statusz", "M"))).Content.ReadAsStringAsync();
        Assert.True(found.Contains($"?id={kiss.Beteg}&"), found);
        Assert.DoesNotContain("Nagy Cecília", found);

        string html = await Open(b, kiss.Beteg);
        Assert.Contains("2026.03.02 08:00", html);
        Assert.Contains("2026.05.06 09:15", html);
        Assert.DoesNotContain("2026.04.01", html);
        Assert.Contains("2026.04.01 10:00", await Open(b, nagy.Beteg));

    }
}
