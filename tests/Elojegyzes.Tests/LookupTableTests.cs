/*
 * Integration tests for the lookup-table editor, the patient ID-document type page and the UI
 * translation page, run against their own database. LookupTableFactory redirects all three
 * connection settings to that database and deletes it before the host starts, so every table
 * begins empty. The tests sign in through the real login and unit-choice pages and keep the same
 * HttpClient so its cookies carry the session. Token scrapes the antiforgery token that PostForm
 * adds to form posts, and PostRows sends it in a header with the JSON body the editor's script
 * uses. Open and Delete post the editor's Szotar and SzotarDel handlers, and Values reads column
 * values back out of the returned HTML.
 */
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Elojegyzes.Data;
using Elojegyzes.PostgresStandIn;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace Elojegyzes.Tests;

/// <summary>
/// The program on a database of its own (the web test database's name + "_szotar"), so that it can
/// run beside the sign-in tests.
/// </summary>
public class LookupTableFactory : WebFactory, IAsyncLifetime
{
    /// <summary>
    /// A second builder reads the database name, and a copy of the base string gets that name plus
    /// "_szotar"; for example, a base database elo becomes elo_szotar on the same server.
    /// </summary>
    public static readonly string Database = new NpgsqlConnectionStringBuilder(ConnectionString)
        { Database = new NpgsqlConnectionStringBuilder(ConnectionString).Database + "_szotar" }.ConnectionString;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        // The settings come after the base call, so they take the place of any values the base
        // configuration gives the same keys.
        base.ConfigureWebHost(builder);
        builder.UseSetting("ConnectionStrings:DefaultConnection", Database);
        builder.UseSetting("ConnectionStrings:LogConnection", Database);
        builder.UseSetting("DbLogger:ConnectionString", Database);
    }

    /// <summary>
    /// Declared new and listed under IAsyncLifetime by this class, so xUnit calls it before the
    /// fixture's tests run.
    /// </summary>
    public new async Task InitializeAsync()
    {
        // EnsureDeletedAsync drops the database if it exists and does nothing otherwise. Touching
        // Services afterwards builds the host, so the program starts on the emptied database.
        using var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(Database).Options as DbContextOptions<EloDbContext>);
        await db.Database.EnsureDeletedAsync();
        _ = Services;
    }
}

/// <summary>
/// The lookup-table editor (Szotarak/Szotarak), patient ID-document types and the UI
/// translations, through the program as a signed-in staff member with the pages' rights.
/// </summary>
public class LookupTableTests(LookupTableFactory web) : IClassFixture<LookupTableFactory>
{
    /// <summary>
    /// Captures the value of the hidden antiforgery input; the pattern depends on the attributes
    /// appearing in this order.
    /// </summary>
    static string Token(string html) =>
        Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;

    /// <summary>
    /// The token is appended as the form field the antiforgery check reads, so callers pass only
    /// their own fields.
    /// </summary>
    static Task<HttpResponseMessage> PostForm(HttpClient browser, string url, string html, params (string, string)[] fields) =>
        browser.PostAsync(url, new FormUrlEncodedContent(fields.Append(("__RequestVerificationToken", Token(html)))
            .Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))));

    /// <summary>A staff member with the rights, signed in with the unit chosen.</summary>
    async Task<HttpClient> SignedIn(string user, params string[] rights)
    {
        // Creates the staff member with the given rights and gets back the unit to pick on the
        // unit-choice page.
        decimal unit = await web.StaffAsync(user, "Egység " + user, rights);
        var browser = web.Browser();
        string login = await browser.GetStringAsync("/Identity/Account/Login");
        var signIn = await PostForm(browser, "/Identity/Account/Login", login, ("Input.UserName", user), ("Input.Password", WebSignInTests.Password));
        // Following the login redirect's Location leads to the unit choice, whose form supplies
        // the token for the next post.
        string choice = await browser.GetStringAsync(signIn.Headers.Location);
        var chosen = await PostForm(browser, "/Login/LoginKezeloEgysegBox", choice, ("Egyseg", unit.ToString()));
        // A redirect to the root shows that the unit was accepted.
        Assert.Equal("/", chosen.Headers.Location.OriginalString);
        // The home page is loaded once, as a browser would after that redirect, before the client
        // is handed out.
        await browser.GetStringAsync("/");
        return browser;
    }

    /// <summary>What the page's script sends: rows as comma-joined JSON objects, a comma, the table name.</summary>
    static async Task<string> PostRows(HttpClient browser, string token, string handler, string table, params object[] rows)
    {
        // Rows {"a":1} and {"b":2} with table T give {"a":1},{"b":2},T; with no rows the text is
        // ",T". The whole text is then serialized again, so the request body is one JSON string,
        // not an array.
        string body = string.Join(",", rows.Select(r => JsonSerializer.Serialize(r))) + "," + table;
        var request = new HttpRequestMessage(HttpMethod.Post, "/Szotarak/Szotarak?handler=" + handler)
        {
            Content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json")
        };
        // The body is JSON rather than a form, so the token has to travel in this header.
        request.Headers.Add("RequestVerificationToken", token);
        var response = await browser.SendAsync(request);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return await response.Content.ReadAsStringAsync();
    }

    static async Task<string> Open(HttpClient browser, string page, string table)
    {
        var response = await PostForm(browser, "/Szotarak/Szotarak?handler=Szotar", page, ("Szoveg.Ertek", table));
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return await response.Content.ReadAsStringAsync();
    }

    static async Task<string> Delete(HttpClient browser, string page, string key, string table)
    {
        var response = await PostForm(browser, "/Szotarak/Szotarak?handler=SzotarDel", page, ("getISRec.Ertek1", key), ("getISRec.Ertek2", table));
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return await response.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// Matches inputs named szotar.&lt;column&gt; whose value attribute comes after the name, and
    /// returns the values in page order.
    /// </summary>
    static string[] Values(string html, string column) =>
        Regex.Matches(html, $"name=\"szotar\\.{column}\"[^>]*value=\"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();

    [Fact]
    public async Task DrivingLicenceTypesGetKeysFromTheCounterAndAreSavedAndDeleted()
    {
        var browser = await SignedIn("szotar1", "SzotarPage");
        string page = await browser.GetStringAsync("/Szotarak/Szotarak");
        string token = Token(page);
        // The factory deleted the database, so the table starts with no rows.
        Assert.Empty(Values(await Open(browser, page, "FE_JOGSI_TIPUS"), "ID_JTIPUS"));

        // Each new row takes the next number of the ID_OSZTO counter (a row of Seed/seed.sql).
        string one = await PostRows(browser, token, "SzotarNewRow", "FE_JOGSI_TIPUS");
        // Reads the key of the single new row.
        string first = Values(one, "ID_JTIPUS")[0];
        // The existing row is posted back, so the answer holds both rows. The new row gets the
        // next counter value and is listed first: for example, if first is 100, the keys come back
        // as 101 then 100.
        string two = await PostRows(browser, token, "SzotarNewRow", "FE_JOGSI_TIPUS", new { ID_JTIPUS = first, NEV = "", ERVENYES = "I", KOD = "" });
        string second = (int.Parse(first) + 1).ToString();
        Assert.Equal(new[] { second, first }, Values(two, "ID_JTIPUS"));

        string saved = await PostRows(browser, token, "SaveSzotar", "FE_JOGSI_TIPUS",
            new { ID_JTIPUS = second, NEV = "Tehergépkocsi", ERVENYES = "I", KOD = "C" },
            new { ID_JTIPUS = first, NEV = "Személygépkocsi", ERVENYES = "I", KOD = "B" });
        // This table answers in Hungarian, while _JOGPAR below answers "SUCCESS!", which is why
        // the loop over all tables accepts either.
        Assert.Equal("Sikeres mentés!", JsonDocument.Parse(saved).RootElement.GetProperty("value").GetString());
        string list = await Open(browser, page, "FE_JOGSI_TIPUS");
        // Sorted, because the test does not fix the listing order.
        Assert.Equal(new[] { "B", "C" }, Values(list, "KOD").Order());

        string after = await Delete(browser, page, second, "FE_JOGSI_TIPUS");
        Assert.Equal(new[] { "B" }, Values(after, "KOD"));
        // The remaining row's delete link calls Menudel with its key and the table name, the same
        // pair that Delete posts.
        Assert.Contains($"Menudel('{first}','FE_JOGSI_TIPUS')", after);
        // The delete cell's icon (<i class="fa-solid fa-trash">) is drawn by the Font Awesome script the layout loads.
        Assert.Contains("<i class=\"fa-solid fa-trash\"></i>", after);
        // After the page's referenced files answer, the test follows the script's src, including
        // any query string, and checks that the script really contains the icon class names.
        await WebSignInTests.AssertReferencedFilesAnswer(browser, page);
        Assert.Contains("fa-solid", await browser.GetStringAsync(Regex.Match(page, "src=\"(/lib/fontawesome-free/js/all.min.js[^\"]*)\"").Groups[1].Value));
    }

    [Fact]
    public async Task RightPairsAreDeletedByBothPartsOfTheirKey()
    {
        var browser = await SignedIn("szotar2", "SzotarPage");
        string page = await browser.GetStringAsync("/Szotarak/Szotarak");
        // The two rows share ID_JOGPAR and differ only in IF_MODUL, so only the pair identifies a
        // row.
        string saved = await PostRows(browser, Token(page), "SaveSzotar", "_JOGPAR",
            new { IF_MODUL = "X", ID_JOGPAR = "ProbaJog", JOGPARNEV = "Próba X", AKTIV = "I" },
            new { IF_MODUL = "Y", ID_JOGPAR = "ProbaJog", JOGPARNEV = "Próba Y", AKTIV = "N" });
        Assert.Equal("SUCCESS!", JsonDocument.Parse(saved).RootElement.GetProperty("value").GetString());
        // The delete link joins the two key parts with a bar, ID_JOGPAR first.
        Assert.Contains("Menudel('ProbaJog|Y','_JOGPAR')", await Open(browser, page, "_JOGPAR"));

        // Deleting ProbaJog|X leaves ProbaJog|Y and the table's other rows.
        string after = await Delete(browser, page, "ProbaJog|X", "_JOGPAR");
        Assert.DoesNotContain("Menudel('ProbaJog|X','_JOGPAR')", after);
        Assert.Contains("Menudel('ProbaJog|Y','_JOGPAR')", after);
        Assert.Contains("Menudel('SzotarPage|H','_JOGPAR')", after);
    }

    [Fact]
    public async Task ASystemParameterWithoutKeyIsRefusedAndNothingOfTheBatchIsSaved()
    {
        var browser = await SignedIn("szotar3", "SzotarPage");
        string page = await browser.GetStringAsync("/Szotarak/Szotarak");
        // The first row is valid and the second has an empty key.
        string saved = await PostRows(browser, Token(page), "SaveSzotar", "_RENPAR",
            new { ID_RENPAR = "NAPOK", RENPARNEV = "Napok", RENPARERTEK = "5" },
            new { ID_RENPAR = "", RENPARNEV = "Kulcs nélkül", RENPARERTEK = "x" });
        Assert.Equal("Nem lehet üres az ID mező!", JsonDocument.Parse(saved).RootElement.GetProperty("value").GetString());
        // Even the valid NAPOK row is missing, so the batch is saved entirely or not at all.
        Assert.Empty(Values(await Open(browser, page, "_RENPAR"), "ID_RENPAR"));
    }

    [Fact]
    public async Task RowsWithNumericKeysAreDeleted()
    {
        var browser = await SignedIn("szotar6", "SzotarPage");
        string page = await browser.GetStringAsync("/Szotarak/Szotarak");
        // The keys are sent as JSON numbers, while Delete posts them as form text.
        await PostRows(browser, Token(page), "SaveSzotar", "ALKOHOL", new { ID_ALKOHOL = 7, MEGNEV = "Alkalmi" }, new { ID_ALKOHOL = 8, MEGNEV = "Rendszeres" });
        Assert.Equal(new[] { "Rendszeres" }, Values(await Delete(browser, page, "7", "ALKOHOL"), "MEGNEV"));
        // A second delete of the same key returns JSON with a message instead of the table HTML.
        Assert.NotEmpty(JsonDocument.Parse(await Delete(browser, page, "7", "ALKOHOL")).RootElement.GetProperty("value").GetString());

        // The row is sent with key 0, and the key it ends up with is then read from its delete
        // link.
        await PostRows(browser, Token(page), "SaveSzotar", "_GONDTIP", new { ID_GONDTIP = 0, GONDTIPNEV = "Otthoni ápolás" });
        string key = Regex.Match(await Open(browser, page, "_GONDTIP"), "Menudel\\('([0-9]+)','_GONDTIP'\\)").Groups[1].Value;
        Assert.Empty(Values(await Delete(browser, page, key, "_GONDTIP"), "GONDTIPNEV"));
    }

    [Fact]
    public async Task EveryTableOfTheListOpensTakesANewRowAndSaves()
    {
        var browser = await SignedIn("szotar4", "SzotarPage");
        string page = await browser.GetStringAsync("/Szotarak/Szotarak");
        // Each option of the page's table dropdown is one table, and the count of 56 pins the
        // list.
        var tables = Regex.Matches(page, "<option value=\"(\\w+)\">").Select(m => m.Groups[1].Value).ToList();
        Assert.Equal(56, tables.Count);
        foreach (string table in tables)
        {
            // The opened table's hidden szotaradat input carries the table name.
            Assert.Contains($"id=\"szotaradat\" name=\"adat\" value=\"{table}\"", await Open(browser, page, table));
            Assert.Contains("szotartable", await PostRows(browser, Token(page), "SzotarNewRow", table));
            // A save with no rows must still succeed for every table.
            string saved = await PostRows(browser, Token(page), "SaveSzotar", table);
            Assert.True(JsonDocument.Parse(saved).RootElement.GetProperty("value").GetString() is "SUCCESS!" or "Sikeres mentés!", table + ": " + saved);
        }
    }

    [Fact]
    public async Task IdDocumentTypesAreAddedSavedAndDeleted()
    {
        var browser = await SignedIn("igtipus", "PaciensIgTipPage");
        string page = await browser.GetStringAsync("/Szotarak/PaciensIgazolvanyTipusRec");
        // Posting New with only the token returns the page with an empty row at index 0.
        var added = await PostForm(browser, "/Szotarak/PaciensIgazolvanyTipusRec?handler=New", page);
        string withRow = await added.Content.ReadAsStringAsync();
        Assert.Contains("name=\"IgazolvanyTipus[0].Megnev\" value=\"\"", withRow);

        // Both rows go in with id 0 as new rows, one not archived (N) and one archived (I).
        await PostForm(browser, "/Szotarak/PaciensIgazolvanyTipusRec?handler=Save", withRow,
            ("IgazolvanyTipus[0].Id_igazolvany_tipus", "0"), ("IgazolvanyTipus[0].Megnev", "Útlevél"), ("IgazolvanyTipus[0].Archiv", "N"),
            ("IgazolvanyTipus[1].Id_igazolvany_tipus", "0"), ("IgazolvanyTipus[1].Megnev", "Személyi igazolvány"), ("IgazolvanyTipus[1].Archiv", "I"));
        string list = await browser.GetStringAsync("/Szotarak/PaciensIgazolvanyTipusRec");
        // Captures each row's index, id and name into a dictionary keyed by name; two rows with
        // the same name would make ToDictionary throw.
        var rows = Regex.Matches(list, "name=\"IgazolvanyTipus\\[(\\d)\\].Id_igazolvany_tipus\" value=\"(\\d+)\" />\\s*<input type=\"text\" name=\"IgazolvanyTipus\\[\\d\\].Megnev\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[3].Value, m => (Index: int.Parse(m.Groups[1].Value), Id: m.Groups[2].Value));
        Assert.Equal(new[] { "Személyi igazolvány", "Útlevél" }, rows.Keys.Order());
        // No id is still 0, so the save gave both rows keys.
        Assert.DoesNotContain("0", rows.Values.Select(r => r.Id));

        // All rows are posted back with their indexes, and Recno picks the row to delete counting
        // from 1: if Útlevél sits at index 1, Recno is 2.
        var posted = rows.SelectMany(r => new[] { ($"IgazolvanyTipus[{r.Value.Index}].Id_igazolvany_tipus", r.Value.Id), ($"IgazolvanyTipus[{r.Value.Index}].Megnev", r.Key) });
        var deleted = await PostForm(browser, "/Szotarak/PaciensIgazolvanyTipusRec?handler=Del", list,
            posted.Append(("Recno", (rows["Útlevél"].Index + 1).ToString())).ToArray());
        Assert.Equal(HttpStatusCode.Redirect, deleted.StatusCode);
        string after = await browser.GetStringAsync("/Szotarak/PaciensIgazolvanyTipusRec");
        Assert.Contains("value=\"Személyi igazolvány\"", after);
        Assert.DoesNotContain("value=\"Útlevél\"", after);
    }

    [Fact]
    public async Task ASavedTranslationIsListedAndShownInTheNextSession()
    {
        // The file is read from the working directory, and its earlier content is kept so that the
        // finally block can restore it or, if it did not exist, delete it.
        string file = "Resource-HU.json";
        string original = File.Exists(file) ? File.ReadAllText(file) : null;
        try
        {
            var browser = await SignedIn("fordito", "LanguagePage");
            string page = await browser.GetStringAsync("/Szotarak/Language?nyelv=HU");
            Assert.Contains("<option value=\"EN\">English</option>", page);
            var saved = await PostForm(browser, "/Szotarak/Language?handler=Save", page,
                ("Nyelv", "HU"), ("Lang[0].text", "Főoldal"), ("Lang[0].value", "Kezdőlap"), ("Lang[1].text", "Kilépés"), ("Lang[1].value", "Kilépés"));
            // After saving, the page redirects back to the same language.
            Assert.Equal("/Szotarak/Language?nyelv=HU", saved.Headers.Location.OriginalString);
            string listed = await browser.GetStringAsync(saved.Headers.Location);
            // The key text is a hidden field followed by its visible label, and the translation is
            // an editable value.
            Assert.Contains("<input type=\"hidden\" name=\"Lang[0].text\" value=\"Főoldal\" />Főoldal", listed);
            Assert.Contains("name=\"Lang[0].value\" value=\"Kezdőlap\"", listed);

            // A new session reads the file at its first page.
            string home = await web.Browser().GetStringAsync("/");
            // The home page title now shows the translation of Főoldal.
            Assert.Contains("<title>Kezdőlap - Előjegyzés</title>", home);
        }
        finally
        {
            if (original == null) File.Delete(file); else File.WriteAllText(file, original);
        }
    }
}
