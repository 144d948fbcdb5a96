using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Data.Entities.Proforma;
using Elojegyzes.PostgresStandIn;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;

namespace Elojegyzes.Tests;

/// <summary>
/// For Proforma, DorlenixApi and DorlenixExample: the program as WebFactory starts it, on a
/// database of its own (ELOJEGYZES_WEBTEST_DB's name + "_dorlenix", dropped first), reaching the
/// Dorlenix stand-in (stubs/Dorlenix/start.sh) at ELOJEGYZES_DORLENIX_URL
/// (default http://localhost:5081/ws_imxv1.asmx). The stand-in keeps what it is sent across runs,
/// so names and ids sent to it are made unique per run.
/// </summary>
public class DorlenixWebFactory : WebFactory, IAsyncLifetime
{
    /// <summary>
    /// ConnectionString comes from WebFactory; only the database name changes, so host, port and
    /// credentials stay the same.
    /// </summary>
    public static readonly string Db = new NpgsqlConnectionStringBuilder(ConnectionString)
        { Database = new NpgsqlConnectionStringBuilder(ConnectionString).Database + "_dorlenix" }.ConnectionString;

    public static readonly string Dorlenix = Environment.GetEnvironmentVariable("ELOJEGYZES_DORLENIX_URL")
        ?? "http://localhost:5081/ws_imxv1.asmx";

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        // All three connection settings point at the same database, so the log tables and the main
        // tables land side by side.
        builder.UseSetting("ConnectionStrings:DefaultConnection", Db);
        builder.UseSetting("ConnectionStrings:LogConnection", Db);
        builder.UseSetting("DbLogger:ConnectionString", Db);
        builder.UseSetting("Dorlenix:Endpoint", Dorlenix);
    }

    async Task IAsyncLifetime.InitializeAsync()
    {
        using var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(Db).Options as DbContextOptions<EloDbContext>);
        // The database is dropped before the host is built, so nothing left from an earlier run is
        // seen.
        await db.Database.EnsureDeletedAsync();
        // Reading Services builds and starts the host, so its startup runs right after the drop,
        // before any test.
        _ = Services;
    }

    Task IAsyncLifetime.DisposeAsync() => Task.CompletedTask;
}

public class ProformaDorlenixTests(DorlenixWebFactory web) : IClassFixture<DorlenixWebFactory>
{
    /// <summary>
    /// Static, so every test of the class shares one eight-character suffix, the first eight hex
    /// digits of a new Guid.
    /// </summary>
    static readonly string Run = Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// Takes the value of the hidden antiforgery field; with no match the group's Value is empty.
    /// </summary>
    static string Token(string html) =>
        Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;

    /// <summary>
    /// The token is always added as the last field, after the given fields.
    /// </summary>
    static FormUrlEncodedContent Form(string token, params (string, string)[] fields) =>
        new(fields.Append(("__RequestVerificationToken", token)).Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)));

    /// <summary>Signs in as the staff member and picks the unit, as WebSignInTests do.</summary>
    static async Task SignIn(HttpClient browser, string user, decimal unit)
    {
        string login = await browser.GetStringAsync("/Identity/Account/Login");
        var signIn = await browser.PostAsync("/Identity/Account/Login", Form(Token(login), ("Input.UserName", user), ("Input.Password", WebSignInTests.Password)));
        // Sign-in answers with a redirect, and its Location, the unit choice page, is fetched by
        // hand.
        string choice = await browser.GetStringAsync(signIn.Headers.Location);
        var chosen = await browser.PostAsync("/Login/LoginKezeloEgysegBox", Form(Token(choice), ("Egyseg", unit.ToString())));
        // Choosing the unit must redirect to the site root; any other target means sign-in did not
        // finish.
        Assert.Equal("/", chosen.Headers.Location.OriginalString);
    }

    /// <summary>A handler's HandlerResult&lt;string&gt; answer ("" = saved).</summary>
    /// <summary>A template item and its amounts per currency as proforma.js posts them to EloszlaTetelCMentes: a JSON string of tetel and devizak, each itself JSON.</summary>
    internal static Task<HttpResponseMessage> SaveTetel(HttpClient browser, string token, object tetel, object devizak)
    {
        // The body is serialized three times: tetel and devizak each become JSON text, these go
        // into an object, and that object is sent as a single JSON string.
        var body = new StringContent(JsonSerializer.Serialize(JsonSerializer.Serialize(new { tetel = JsonSerializer.Serialize(tetel), devizak = JsonSerializer.Serialize(devizak) })), Encoding.UTF8, "application/json");
        // A JSON body carries no form field, so the antiforgery token goes in a request header.
        body.Headers.Add("RequestVerificationToken", token);
        return browser.PostAsync("/Proforma/Proforma?handler=EloszlaTetelCMentes", body);
    }

    static async Task<string> Value(HttpResponseMessage r)
    {
        Assert.Equal(HttpStatusCode.OK, r.StatusCode);
        // Fails on any status but 200, then returns the handler's string property value, where
        // empty means saved.
        return JsonDocument.Parse(await r.Content.ReadAsStringAsync()).RootElement.GetProperty("value").GetString();
    }

    [Fact]
    public async Task ProformaPage_TemplatesWithCurrencyItems_TwoProformasOfAVisit_PatientSentToDorlenixOnce()
    {
        // The user is made with a per-run name, and the returned unit is the one chosen at
        // sign-in.
        decimal unit = await web.StaffAsync("proformas" + Run, "Foglalkozás-egészségügy", "proforma");
        // Lookup rows and a visit, made by hand as no page of the build makes them; the patient id is
        // the partner's identifier at Dorlenix, so it is unique per run.
        decimal beteg = 100000 + Random.Shared.Next(1, 899999999);
        string nev = "Nagy Ödön " + Run;
        decimal history;
        using (var scope = web.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
            // Two VAT rows, 27 and 0 percent, and two currencies, HUF as base and EUR, which the
            // items and proformas below refer to.
            db.AddRange(new AFA { ID_AFA = "27", SZAZALEK = 27 }, new AFA { ID_AFA = "TAM", SZAZALEK = 0 },
                new DEVIZA { ID_DEVIZA = "HUF", MEGNEV = "Forint", ARCHIV = "N", ALAP = "I" }, new DEVIZA { ID_DEVIZA = "EUR", MEGNEV = "Euró", ARCHIV = "N", ALAP = "N" },
                new BETEG { ID_BETEG = beteg, BETEGNEV = nev, TAJ = "123456788", VAROS = "Pécs", CIM = "Király utca 5.", SZULDAT = new DateTime(1980, 4, 2), FI_FELVIVO = 1, FI_KEZELO = 1, MODDATUM = DateTime.Now });
            var h = new HISTORY { FI_BETEG = beteg, FI_EGYSEG = unit, FI_FELVIVO = 1, ERKEZESIDO = DateTime.Now, FI_KEZELO = 1, MODDATUM = DateTime.Now };
            db.Add(h);
            await db.SaveChangesAsync();
            // The visit key is read after saving, as the database assigns it.
            history = h.ID_HISTORY;
        }
        var browser = web.Browser();
        await SignIn(browser, "proformas" + Run, unit);
        string page = await browser.GetStringAsync("/Proforma/Proforma");
        string token = Token(page);
        // Every handler call reuses the one token from the page.
        Task<HttpResponseMessage> Post(string handler, params (string, string)[] f) => browser.PostAsync("/Proforma/Proforma?handler=" + handler, Form(token, f));

        // Two templates, listed; an item of the first with a HUF and an EUR amount.
        foreach (string t in new[] { "Alapcsomag", "Laborcsomag" })
            Assert.Equal("", await Value(await Post("GetEloszlakCSave", ("getEloszlaRec.Id_eloszla", "0"), ("getEloszlaRec.Megnev", t), ("getEloszlaRec.Erv_tol", DateTime.Today.ToString("yyyy-MM-dd")), ("getEloszlaRec.Archiv", "N"))));
        string lista = await (await Post("GetEloszla", ("getNNRec.Ertek1", "0"), ("getNNRec.Ertek2", "0"))).Content.ReadAsStringAsync();
        string eloszla;
        using (var scope = web.Services.CreateScope())
            eloszla = (await scope.ServiceProvider.GetRequiredService<EloDbContext>().ELOSZLA.SingleAsync(e => e.MEGNEV == "Alapcsomag")).ID_ELOSZLA.ToString();
        Assert.Contains($"<tr data-id=\"{eloszla}\">", lista);
        Assert.Contains("<td>Laborcsomag</td>", lista);
        // One item of the first template carries two amounts, 3000 in HUF and 8 in EUR.
        Assert.Equal("", await Value(await SaveTetel(browser, token, new { If_eloszla = decimal.Parse(eloszla), Id_bsrsz = 0, Afa = "27", Megnev = "Vérkép" },
            new[] { new { Id = 0, Fi_eloszla = decimal.Parse(eloszla), Fi_deviza = "HUF", Osszeg = 3000m, Fi_bsrsz = 0 }, new { Id = 0, Fi_eloszla = decimal.Parse(eloszla), Fi_deviza = "EUR", Osszeg = 8m, Fi_bsrsz = 0 } })));
        string tetelek = await (await Post("GetEloszlaTetel", ("getNRec.Ertek", eloszla))).Content.ReadAsStringAsync();
        await WebSignInTests.AssertReferencedFilesAnswer(browser, tetelek);
        Assert.Contains(">EUR</td>", tetelek);

        // A new header for the visit, items from the template in EUR, and two pro-formas saved:
        // both number their items from 1.
        Assert.Contains(nev, await (await Post("BetegProformaFejNew", ("getNRec.Ertek", history.ToString()))).Content.ReadAsStringAsync());
        // Items from the template in EUR must carry the EUR amount, so the price field holds 8,
        // not 3000.
        string sorok = await (await Post("ProfTetelNewSablon", ("SablonRequest.Ertek1", eloszla), ("SablonRequest.Ertek2", "EUR"))).Content.ReadAsStringAsync();
        Assert.Contains("value=\"Vérkép\"", sorok);
        Assert.Contains("name=\"ProformaTetelek[0].EGYSEGAR\" value=\"8\"", sorok);
        (string, string)[] Fej(string deviza, string szoveg, string ar) =>
        [
            ("Proforma.ProformaFej.ID_PROF", "0"), ("Proforma.ProformaFej.FI_EGYSEG", unit.ToString()), ("Proforma.ProformaFej.FI_BETEG", beteg.ToString()),
            ("Proforma.ProformaFej.FI_HISTORY", history.ToString()), ("Proforma.ProformaFej.PARTNERNEV", nev), ("Proforma.ProformaFej.IRSZ", "7621"),
            ("Proforma.ProformaFej.PARTNERHELY", "Pécs"), ("Proforma.ProformaFej.PARTNERCIM", "Király utca 5."), ("Proforma.ProformaFej.email", "odon@example.hu"),
            ("Proforma.ProformaFej.FI_DEVIZA", deviza), ("Proforma.ProformaTetelek[0].ID_BSRSZ", "1"), ("Proforma.ProformaTetelek[0].IF_PROF", "0"),
            ("Proforma.ProformaTetelek[0].TETELSZOVEG", szoveg), ("Proforma.ProformaTetelek[0].MENNYISEG", "2"), ("Proforma.ProformaTetelek[0].EGYSEGAR", ar),
            ("Proforma.ProformaTetelek[0].FI_AFA", "27"),
        ];
        // With ID_PROF 0 each save makes a new header, each holding a single item numbered 1.
        Assert.Equal("", await Value(await Post("ProformaSave", Fej("EUR", "Vérkép", "8"))));
        Assert.Equal("", await Value(await Post("ProformaSave", Fej("HUF", "Konzultáció", "5000"))));
        string proformak = await (await Post("BetegProformaLista", ("getNRec.Ertek", history.ToString()))).Content.ReadAsStringAsync();
        // One edit link is expected per proforma of the visit.
        Assert.Equal(2, Regex.Matches(proformak, "BetegProformaFejEdit").Count);
        using (var scope = web.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
            // Joins the visit's proformas to their items, keeping each item's currency, number and
            // totals.
            var items = await db.PROF.Where(p => p.FI_HISTORY == history)
                .Join(db.PROFTETEL, p => p.ID_PROF, t => t.IF_PROF, (p, t) => new { p.FI_DEVIZA, t.ID_BSRSZ, t.TETELOSSZEG, t.AFAOSSZEG }).ToListAsync();
            Assert.Equal(2, items.Count);
            Assert.All(items, i => Assert.Equal(1, i.ID_BSRSZ));
            var huf = items.Single(i => i.FI_DEVIZA == "HUF");
            // Two units at 5000 give a net of 10000, and 27 percent of that is 2700.
            Assert.Equal((10000m, 2700m), (huf.TETELOSSZEG.Value, huf.AFAOSSZEG.Value));
        }

        // The patient goes to Dorlenix as a partner, once however often it is sent.
        Assert.Equal("", await Value(await Post("ImxToProforma", Fej("HUF", "Konzultáció", "5000"))));
        Assert.Equal("", await Value(await Post("ImxToProforma", Fej("HUF", "Konzultáció", "5000"))));
        var found = await browser.GetFromJsonAsync<JsonElement>("/api/DorlenixApi/search-partner?name=" + Uri.EscapeDataString(nev));
        // The name holds the run suffix, so exactly one partner of any run can match.
        Assert.Equal(1, found.GetProperty("count").GetInt32());
        Assert.Equal("odon@example.hu", found.GetProperty("partners")[0].GetProperty("email").GetString());
    }

    [Fact]
    public async Task DorlenixApi_PartnerAndProformaAt27Percent_StatusAndPdf_PartnerWithoutNameRefused()
    {
        var api = web.Browser();
        string nev = "Kovács Éva " + Run;
        // Property names are already lower case, so the JSON fields are sent under exactly these
        // names.
        var created = await api.PostAsJsonAsync("/api/DorlenixApi/partner", new { nev, email = "eva@example.hu", telefon = "+36301234567", iranyitoszam = "1111", varos = "Budapest", utca = "Bartók Béla", hazszam = "12" });
        Assert.Equal(HttpStatusCode.Created, created.StatusCode);
        // The partner id in the Created answer is used for the read-back and as the buyer id of
        // the proforma.
        int id = (await created.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("partnerId").GetInt32();
        var partner = await api.GetFromJsonAsync<JsonElement>($"/api/DorlenixApi/partner/{id}");
        Assert.Equal(nev, partner.GetProperty("nev").GetString());
        Assert.Equal("Budapest", partner.GetProperty("cimek").GetProperty("szamlazasiCim").GetProperty("telepules").GetString());

        string azon = "PF-" + Run;
        // A proforma id unique per run, with two net items, 15000 and 333, for the VAT total
        // checked in the PDF.
        var proforma = await api.PostAsJsonAsync("/api/DorlenixApi/proforma", new { azonosito = azon, vevoNev = nev, vevoId = id.ToString(), tetelek = new[] { new { szoveg = "Vizsgálat", nettoOsszeg = 15000m }, new { szoveg = "Vérkép", nettoOsszeg = 333m } } });
        Assert.Equal(HttpStatusCode.Created, proforma.StatusCode);
        Assert.Equal("NYITOTT", (await api.GetFromJsonAsync<JsonElement>($"/api/DorlenixApi/proforma/{azon}")).GetProperty("statusz").GetString());
        var pdf = await api.GetAsync($"/api/DorlenixApi/proforma/{azon}/pdf");
        Assert.Equal("application/pdf", pdf.Content.Headers.ContentType.MediaType);
        // Latin1 maps every byte to one character, so the PDF's text operators can be searched as
        // a string.
        string text = Encoding.Latin1.GetString(await pdf.Content.ReadAsByteArrayAsync());
        Assert.StartsWith("%PDF-1.4", text);
        // The label is padded left in 20 columns and the amount right in 20, as the line must
        // appear in the PDF text.
        Assert.Contains($"({"ÁFA összesen:",-20} {"4 140,00",20} HUF) Tj", text); // 27% of 15000 and of 333 (89.91 rounded)
        Assert.EndsWith("%%EOF\n", text);

        var nameless = await api.PostAsJsonAsync("/api/DorlenixApi/partner", new { nev = "", email = "x@example.hu" });
        // An empty name is refused with status 500, and the JSON error code names the missing
        // field.
        Assert.Equal(HttpStatusCode.InternalServerError, nameless.StatusCode);
        Assert.Equal("P_NEV", (await nameless.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("hibakod").GetString());
        // An unknown proforma id answers 404.
        Assert.Equal(HttpStatusCode.NotFound, (await api.GetAsync("/api/DorlenixApi/proforma/NINCS-" + Run)).StatusCode);
    }

    [Fact]
    public async Task DorlenixExamplePage_ConnectionAndPartnerFromTheForm_NamelessPartnerShowsTheServiceError()
    {
        decimal unit = await web.StaffAsync("dorlenixadmin" + Run, "Pénzügy");
        using (var scope = web.Services.CreateScope())
        {
            var users = scope.ServiceProvider.GetRequiredService<UserManager<Felhasznalo>>();
            // The Administrators role is added before signing in, so the sign-in below carries it.
            Assert.True((await users.AddToRoleAsync(await users.FindByNameAsync("dorlenixadmin" + Run), "Administrators")).Succeeded);
        }
        var browser = web.Browser();
        await SignIn(browser, "dorlenixadmin" + Run, unit);
        // The TestConnection handler is called with GET, and its answer page holds the connection
        // result.
        string page = await browser.GetStringAsync("/Examples/DorlenixExample?handler=TestConnection");
        Assert.Contains("Sikeres kapcsolat. API verzió:", page);

        (string, string)[] Partner(string nev) =>
            [("nev", nev), ("email", "ilona@example.hu"), ("telefon", "+36201112233"), ("iranyitoszam", "9021"), ("varos", "Győr"), ("utca", "Baross"), ("hazszam", "1")];
        // The nameless form must show the service's message with its P_NEV code, not a generic
        // error.
        var nameless = await browser.PostAsync("/Examples/DorlenixExample?handler=CreatePartner", Form(Token(page), Partner("")));
        Assert.Contains("A partner neve kötelező. (Kód: P_NEV)", await nameless.Content.ReadAsStringAsync());
        var created = await browser.PostAsync("/Examples/DorlenixExample?handler=CreatePartner", Form(Token(page), Partner("Fekete Ilona " + Run)));
        Assert.Contains("Partner sikeresen létrehozva. ID:", await created.Content.ReadAsStringAsync());
        // The search term is lower case and only part of the name, so finding the partner shows
        // the search matches parts of names regardless of case.
        string found = await (await browser.PostAsync("/Examples/DorlenixExample?handler=SearchPartner", Form(Token(page), ("searchTerm", "ilona " + Run)))).Content.ReadAsStringAsync();
        Assert.Contains("1 partner találat", found);
        Assert.Contains("<td>Fekete Ilona " + Run + "</td>", found);
    }
}
