/*
 * Checks the Excel exports of api/Xls end to end by seeding rows in PostgreSQL, posting to the
 * export actions through a signed-in client, and reading the returned workbooks back as text rows.
 * Each test first calls SignInAsync, or the factory's DoctorAsync, to get a cookie-carrying client
 * and an antiforgery token. It then seeds data with Sql and checks the workbook's sheet name,
 * header and data rows as parsed by Workbook. All tests share one XlsExportFactory host and its
 * database, so they keep apart by using distinct ids and user names.
 */
using System.Net;
using System.Text;
using ClosedXML.Excel;
using Elojegyzes.Data.Entities;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;

namespace Elojegyzes.Tests;

/// <summary>
/// Gives this class its own web host fixture, built by SuffixedWebFactory with the "_xls" suffix.
/// </summary>
public class XlsExportFactory() : SuffixedWebFactory("_xls");

/// <summary>
/// The Excel exports of api/Xls (XlsController) as a signed-in staff member calls them: JSON body,
/// the antiforgery token in the RequestVerificationToken header. Outside referrals (VIZSKER) and invoice
/// templates (ELOSZLA) are made with SQL, the templates' items (ELOSZLATETEL with their amounts per currency)
/// through the template editor's save; each workbook is opened with ClosedXML.
/// </summary>
[Collection("web")]
public class XlsExportTests(XlsExportFactory web) : IClassFixture<XlsExportFactory>
{
    /// <summary>
    /// Runs raw SQL on a fresh connection to the test database and discards any result; the callers
    /// pass several statements in one string.
    /// </summary>
    async Task Sql(string sql)
    {
        await using var conn = new NpgsqlConnection(web.ConnectionString);
        await conn.OpenAsync();
        await using var cmd = new NpgsqlCommand(sql, conn);
        await cmd.ExecuteNonQueryAsync();
    }

    /// <summary>Sign-in user, staff row and a unit (EGYSKEZEL) with the given id; signs in with it. Returns the browser and the token.</summary>
    async Task<(HttpClient, string)> SignInAsync(string user, int unit)
    {
        // UserManager is a scoped Identity service, so it is resolved from a created scope that is
        // disposed right after the user is made.
        using (var scope = web.Services.CreateScope())
        {
            var users = scope.ServiceProvider.GetRequiredService<UserManager<Felhasznalo>>();
            // Uses the shared WebSignInTests password so that SignInWithUnit can sign in as this
            // user.
            Assert.True((await users.CreateAsync(new Felhasznalo { UserName = user, Email = user + "@localhost", Nev = user }, WebSignInTests.Password)).Succeeded);
        }
        // The same number is used as both the unit id and the staff id, and egyskezel links the
        // two. The user name is pasted into the SQL unquoted, so it must hold no apostrophe.
        await Sql($"""
            INSERT INTO egyseg (id_egyseg, belsokod, egysegnev, aktivegyseg, rendszertipus) VALUES ({unit}, '{user}', 'Üzemorvos {user}', 'I', 'F');
            INSERT INTO kezelo (id_kezelo, belepokod, kezelonev, aktivkezelo, moddatum, kezelooldalavb) VALUES ({unit}, '{user}', 'Dr. {user}', 'I', now(), 0);
            INSERT INTO egyskezel (if_kezelo, if_egyseg) VALUES ({unit}, {unit});
            """);
        // Cookies are kept so the sign-in and antiforgery cookies travel with later posts.
        // Redirects are off so the sign-in helper sees the raw responses.
        var browser = web.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false, HandleCookies = true });
        string home = await WebSignInTests.SignInWithUnit(browser, user, unit);
        // The token is read from the signed-in home page and must go in the
        // RequestVerificationToken header of every export post.
        return (browser, WebSignInTests.Token(home));
    }

    /// <summary>
    /// A null json sends no body, which the template export uses. A null token leaves out the
    /// header, which the refusal test uses.
    /// </summary>
    static async Task<HttpResponseMessage> Post(HttpClient browser, string token, string action, string json)
    {
        var request = new HttpRequestMessage(HttpMethod.Post, "/api/Xls/" + action);
        if (json != null)
            request.Content = new StringContent(json, Encoding.UTF8, "application/json");
        if (token != null)
            request.Headers.Add("RequestVerificationToken", token);
        return await browser.SendAsync(request);
    }

    /// <summary>The workbook's single sheet as text rows (header first), every used column of each row.</summary>
    static async Task<(string Sheet, List<string[]> Rows)> Workbook(HttpResponseMessage answer)
    {
        // Fails fast unless the answer is a 200 xlsx download, before any parsing.
        Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
        Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", answer.Content.Headers.ContentType.MediaType);
        using var workbook = new XLWorkbook(new MemoryStream(await answer.Content.ReadAsByteArrayAsync()));
        var sheet = Assert.Single(workbook.Worksheets);
        // The width comes from the last used column of the whole sheet, so every row array has the
        // same length and blank cells read as "". For example, request 12 has an empty Törzsszám
        // and Pályázószám.
        int columns = sheet.LastColumnUsed().ColumnNumber();
        // RowsUsed skips empty rows. GetFormattedString returns the displayed text, which is why
        // dates compare as "2026.12.01 09:30".
        var rows = sheet.RowsUsed().Select(r => Enumerable.Range(1, columns).Select(c => r.Cell(c).GetFormattedString()).ToArray()).ToList();
        return (sheet.Name, rows);
    }

    [Fact]
    public async Task ReferralListsHoldTheRequestsOfTheChosenUnitsInThePeriodAndAnEmptyPeriodOnlyTheHeader()
    {
        // Unit 32001 is the requesting unit (egy_id_egyseg) that the exports below filter on
        // through ErtekIa1.
        var (browser, token) = await SignInAsync("xlsbeut", 32001);
        // Unit 32002 is another requesting unit; 32101/32102 are the target units. Request 11 is made at a FESZ visit
        // (visit type E, examination character A), 12 at a plain visit, 13 by the other unit, 14 deleted, 15 before the period.
        await Sql("""
            INSERT INTO egyseg (id_egyseg, belsokod, egysegnev, aktivegyseg, rendszertipus) VALUES
             (32002, 'BEL2', 'Belgyógyászat B', 'I', 'J'), (32101, 'RTG', 'Radiológia', 'I', 'R'), (32102, 'LAB', 'Központi labor', 'I', 'L');
            INSERT INTO beteg (id_beteg, betegnev, taj, torzsszam, szuldat, fi_felvivo, fi_kezelo, moddatum) VALUES
             (32701, 'Kovács Anna', '111111110', 'B-1', date '1980-02-03', 32001, 32001, now()),
             (32702, 'Szabó Béla', '222222220', NULL, date '1975-06-07', 32001, 32001, now());
            INSERT INTO fe_v_jelleg_tip (kod, nev) VALUES ('E', 'Előzetes');
            INSERT INTO fe_v_jelleg (jelleg_kod, nev) VALUES ('A', 'Alkalmassági');
            INSERT INTO history (id_history, fi_beteg, fi_egyseg, fi_felvivo, erkezesido, fi_kezelo, moddatum, naplo, fi_fe_v_jelleg_tipkod) VALUES
             (32801, 32701, 32001, 32001, timestamp '2026-12-01 09:00', 32001, now(), '555', 'E'),
             (32802, 32702, 32001, 32001, timestamp '2026-12-02 09:00', 32001, now(), '556', NULL);
            INSERT INTO fe_vizsgalat (id_vizsgalat, fi_history, jelleg_kod, torzsszam, palyazoszam) VALUES (32901, 32801, 'A', 'T-100', 'P-7');
            INSERT INTO _egyedi (id_egyedi, id_egyseg, egyedi, egyedi_nev, alap_menny, kieg_rec, kerheto_kor_kezd, kerheto_kor_vege, perc) VALUES
             (32301, 32101, 'MRTG', 'Mellkas RTG', 1, 0, 0, 120, 10);
            INSERT INTO vizsker (id_vizsker, id_egyseg, egy_id_egyseg, id_history, id_beteg, keres_datum, minta_datum, k_sorsz, naplo, minta_ok) VALUES
             (11, 32101, 32001, 32801, 32701, timestamp '2026-12-01 09:30', timestamp '2026-12-01 09:30', 1, '1.234,5', NULL),
             (12, 32102, 32001, 32802, 32702, timestamp '2026-12-02 10:00', timestamp '2026-12-02 10:00', 2, '77', NULL),
             (13, 32101, 32002, NULL, 32702, timestamp '2026-12-02 11:00', timestamp '2026-12-02 11:00', 3, '78', NULL),
             (14, 32101, 32001, 32801, 32701, timestamp '2026-12-02 12:00', timestamp '2026-12-02 12:00', 4, '79', 'T'),
             (15, 32101, 32001, 32801, 32701, timestamp '2026-11-01 12:00', timestamp '2026-11-01 12:00', 5, '80', NULL);
            INSERT INTO ker_ido (id_kerido, fi_vizsker, fi_egyedi, kerido, egyedi) VALUES (32401, 11, 32301, now(), 'MRTG'), (32402, 12, 0, now(), 'Vérkép');
            """);
        // ErtekIa1 lists the requesting units. The two dates bound the request date.
        const string december = """{"ErtekIa1":[32001],"ErtekDt1Kezd":"2026-12-01","ErtekDt2Vege":"2026-12-31"}""";

        // Only request 11 survives here. It alone is linked to a history row with a visit type and
        // to an fe_vizsgalat row, which supply the Jelleg and Név columns.
        var fesz = await Post(browser, token, "KulsoBeutFESZ_XLS", december);
        Assert.Equal("KulsoBeutListaFESZ_2026-12-01-2026-12-31.xlsx", fesz.Content.Headers.ContentDisposition.FileName);
        var (sheet, rows) = await Workbook(fesz);
        Assert.Equal("Beutalások", sheet);
        Assert.Equal(["Típus", "Egység neve", "Egység belsőkódja", "Név", "Jelleg", "Vizsgálat neve", "Kérés dátuma", "Beteg neve", "Törzsszám", "Pályázószám", "Naplószám", "ID"], rows[0]);
        Assert.Equal(2, rows.Count);
        // Törzsszám T-100 comes from the examination row, not the patient's B-1. The journal text
        // '1.234,5' is exported as 12345.
        Assert.Equal(["R", "Radiológia", "RTG", "Előzetes", "Alkalmassági", "Mellkas RTG", "2026.12.01 09:30", "Kovács Anna", "T-100", "P-7", "12345", "11"], rows[1]);

        (_, rows) = await Workbook(await Post(browser, token, "KulsoBeut_XLS", december));
        // The plain list drops the Név and Jelleg columns, and it keeps request 12 as well as 11.
        Assert.Equal(["Típus", "Egység neve", "Egység belsőkódja", "Vizsgálat neve", "Kérés dátuma", "Beteg neve", "Törzsszám", "Pályázószám", "Naplószám", "ID"], rows[0]);
        Assert.Equal(3, rows.Count);
        // Request 12 sorts before 11 although it was made later, so the order is not by request
        // date or id. Its test name Vérkép is the ker_ido row's own text, because fi_egyedi 0 has
        // no _egyedi row.
        Assert.Equal(["L", "Központi labor", "LAB", "Vérkép", "2026.12.02 10:00", "Szabó Béla", "", "", "77", "12"], rows[1]);
        Assert.Equal(["R", "Radiológia", "RTG", "Mellkas RTG", "2026.12.01 09:30", "Kovács Anna", "T-100", "P-7", "12345", "11"], rows[2]);

        (_, rows) = await Workbook(await Post(browser, token, "KulsoBeut_XLS", """{"ErtekIa1":[32001],"ErtekDt1Kezd":"2025-01-01","ErtekDt2Vege":"2025-01-31"}"""));
        // A period with no requests still yields a workbook, holding just the header row.
        Assert.Equal("Típus", Assert.Single(rows)[0]);
    }

    [Fact]
    public async Task InvoiceTemplateExportHoldsTheItemsStillValidWithTheAmountsTheEditorSaved()
    {
        var (unit, _) = await web.DoctorAsync("xlssablon", ["proforma"]);
        var browser = web.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false, HandleCookies = true });
        // The token is taken from the home page returned by the unit sign-in.
        string token = WebSignInTests.Token(await WebSignInTests.SignInWithUnit(browser, "xlssablon", unit));
        // Template 21 has two items valid today, 22 one valid and one ended, 23 none.
        await Sql("""
            INSERT INTO eloszla (id_eloszla, megnev, erv_tol, megnev_nav) VALUES
             (21, 'Alkalmassági csomag', date '2026-01-01', 'Alk'), (22, 'Labor csomag', date '2026-03-01', 'Lab'), (23, 'Üres sablon', date '2026-01-01', 'Ures');
            """);
        // Each item as the editor's script posts it to Proforma's EloszlaTetelCMentes (numbered within its template).
        async Task Tetel(decimal eloszla, string afa, DateTime? ig, string megnev, string nav, string fszla, string kontir, params (string, decimal)[] osszegek)
        {
            // Posts one item with its per-currency amounts through the template editor's save, the
            // same path the page uses.
            var saved = await ProformaDorlenixTests.SaveTetel(browser, token, new { If_eloszla = eloszla, Id_bsrsz = 0, Afa = afa, Erv_ig = ig, Megnev = megnev, Megnev_nav = nav, Fszla = fszla, Kontir = kontir },
                osszegek.Select(o => new { Fi_eloszla = eloszla, Fi_deviza = o.Item1, Osszeg = o.Item2 }));
            // A successful save is expected to answer with an empty value.
            Assert.Equal("", FeszWorkspace.Value(await saved.Content.ReadAsStringAsync()));
        }
        await Tetel(21, "27", null, "Orvosi vizsgálat", "Orvosi vizsgálat díja", "9111", "K1", ("HUF", 12000m));
        // This item ends today and must still appear, while the one ending yesterday must not.
        await Tetel(21, "27", DateTime.Today, "Látásvizsgálat", "Látásvizsgálat díja", "9112", "K2", ("EUR", 9m), ("HUF", 3500m));
        await Tetel(22, "AAM", null, "Vérkép", "Vérkép díja", "9113", "K3", ("HUF", 2500m));
        await Tetel(22, "27", DateTime.Today.AddDays(-1), "Régi tétel", "Régi", "9114", "K4", ("HUF", 999m));

        // The template export takes no body.
        var answer = await Post(browser, token, "EloszlaExport", null);
        // The file name carries today's date.
        Assert.Equal($"Arlista_Beolvasasra_{DateTime.Now:yyyy-MM-dd}-ig.xlsx", answer.Content.Headers.ContentDisposition.FileName);
        var (sheet, rows) = await Workbook(answer);
        Assert.Equal("Számlasablonok megadása BEOLV", sheet);
        // Only the first header cell is checked; the data rows are checked in full below.
        Assert.Equal("Sablon megnevezése", rows[0][0]);
        // Rows are joined and sorted ordinally, so the export's own row order does not matter.
        // Template 23 has no items and gives no row. Only the HUF amount is shown, 3500 rather
        // than EUR 9. The last two columns are the template id and the item number, which follows
        // the save order.
        Assert.Equal(["Alkalmassági csomag|2026.01.01|Látásvizsgálat|Látásvizsgálat díja|3500|27|K2|9112|21|2",
                      "Alkalmassági csomag|2026.01.01|Orvosi vizsgálat|Orvosi vizsgálat díja|12000|27|K1|9111|21|1",
                      "Labor csomag|2026.03.01|Vérkép|Vérkép díja|2500|AAM|K3|9113|22|1"],
            rows.Skip(1).Select(r => string.Join("|", r)).Order(StringComparer.Ordinal));
    }

    [Fact]
    public async Task ExportWithoutTheTokenOrWithoutUnitsIsRefused()
    {
        var (browser, token) = await SignInAsync("xlshiba", 32004);
        const string body = """{"ErtekIa1":[32004],"ErtekDt1Kezd":"2026-12-01","ErtekDt2Vege":"2026-12-31"}""";
        // With a valid body but no token, the post is refused.
        Assert.Equal(HttpStatusCode.BadRequest, (await Post(browser, null, "KulsoBeut_XLS", body)).StatusCode);
        // With the token but without ErtekIa1, the post is refused with a fixed message.
        var missing = await Post(browser, token, "KulsoBeutFESZ_XLS", """{"ErtekDt1Kezd":"2026-12-01","ErtekDt2Vege":"2026-12-31"}""");
        Assert.Equal(HttpStatusCode.BadRequest, missing.StatusCode);
        Assert.Equal("Input data is missing.", await missing.Content.ReadAsStringAsync());
        // The same body that failed without the token succeeds with it, so the first refusal came
        // from the missing token alone.
        Assert.Equal(HttpStatusCode.OK, (await Post(browser, token, "KulsoBeut_XLS", body)).StatusCode);
    }
}
