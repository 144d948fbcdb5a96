/*
 * Exercises the EESZT helper console, the drug catalogue refresh and the family history popup over
 * HTTP, as a signed-in browser would. Console creates a user with the needed rights, signs in with
 * a unit, and keeps the console page, whose RequestVerificationToken every later post carries. It
 * also looks up the user's KEZELO id. Encrypt turns ids into the form the page's script posts, so
 * handlers that take encrypted ids can be called directly. The prescription and catalogue tests
 * rely on the EESZT agent answering the queue tables, and poll or read the database for its
 * results.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Elojegyzes.Tests;

/// <summary>
/// The EESZT helper console (Admin/EesztSeged), the drug catalogue refresh
/// (Admin/PuphaDownload) and the family history popup (EESZT/EHR/eCsaladiAnam/FoglEuEHR), through the
/// program, with the EESZT agent stand-in (stubs/eeszt, started by .ci/run) answering the queue tables
/// of the web test database. Its seed knows the EESZT user dr.kovacs.anna (password Anna-Eeszt-24) and
/// the patient with TAJ 123 456 788, who has a prescription dispensed elsewhere.
/// </summary>
[Collection("web")]
public class EesztTests(WebFactory web) : IClassFixture<WebFactory>
{
    const string EesztUser = "dr.kovacs.anna", EesztPassword = "Anna-Eeszt-24";

    /// <summary>
    /// Returns the signed-in client, the console page's HTML (the source of the verification token)
    /// and the user's ID_KEZELO, which the encrypted form fields need.
    /// </summary>
    async Task<(HttpClient Browser, string Page, decimal Kezelo)> Console(string user)
    {
        // The last two strings are the rights granted to the new user; without them the console
        // page or the catalogue handlers would not be reachable.
        decimal unit = await web.StaffAsync(user, "EESZT egység " + user, "EESZTsegedPage", "Pupha betoltes");
        var browser = web.Browser();
        // The user/password sign-in waits for the agent without a limit (as written): no agent, no hang here.
        browser.Timeout = TimeSpan.FromSeconds(90);
        await WebSignInTests.SignInWithUnit(browser, user, unit);
        // The page is loaded only once per test; its token stays valid for all of that client's
        // later posts.
        string page = await browser.GetStringAsync("/Admin/EesztSeged");
        using var scope = web.Services.CreateScope();
        // SingleAsync throws when no row or more than one row has this BELEPOKOD, so each test
        // signs in under a user name of its own.
        decimal kezelo = await scope.ServiceProvider.GetRequiredService<EloDbContext>().KEZELO.Where(k => k.BELEPOKOD == user).Select(k => k.ID_KEZELO).SingleAsync();
        return (browser, page, kezelo);
    }

    static async Task<JsonElement> Json(HttpResponseMessage response)
    {
        // The status is checked before parsing, so an error page fails here with its status
        // instead of as a JSON parse error.
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
    }

    /// <summary>What the page's script does for ids: the one-time key of /IdKey, CryptoJS AES, URL-safe base64 with its padding.</summary>
    static async Task<string[]> Encrypt(HttpClient browser, string page, params decimal[] values)
    {
        // A fresh key is fetched on every call, so all values passed together are encrypted with
        // one key. A form whose ids come from one call therefore stays consistent.
        var request = new HttpRequestMessage(HttpMethod.Post, "/IdKey");
        request.Headers.Add("RequestVerificationToken", WebSignInTests.Token(page));
        string key = (await Json(await browser.SendAsync(request))).GetProperty("value").GetString();
        // Each decimal is encrypted as its ToString text, for example 0 as "0". Padding example:
        // an encrypted string of length 22 gets (4 - 22 % 4) % 4 = 2 '=' characters, while one of
        // length 24 gets none.
        return values.Select(v => AesCryptoJsCompat.EncryptToCryptoJs(v.ToString(), key))
            .Select(s => s + new string('=', (4 - s.Length % 4) % 4)).ToArray();   // CryptoJS keeps the padding
    }

    /// <summary>
    /// Returns the handler's "value" text: "I" on a successful sign-in, otherwise a message.
    /// </summary>
    static async Task<string> SignInToEeszt(HttpClient browser, string page, string password) =>
        (await Json(await WebSignInTests.PostForm(browser, "/Admin/EesztSeged?handler=EesztTokenLogin", page,
            ("eesztLoginRec.User", EesztUser), ("eesztLoginRec.Pwd", password)))).GetProperty("value").GetString();

    /// <summary>
    /// Adds a new BETEG and returns the ID_BETEG that SaveChangesAsync fills in. Every call adds
    /// another row, so callers use a TAJ no other test uses.
    /// </summary>
    async Task<decimal> Patient(string taj, string name)
    {
        using var scope = web.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
        var beteg = new BETEG { TAJ = taj, BETEGNEV = name, SZULDAT = new DateTime(1970, 5, 5), FI_ORSZAG = "HU", FI_FEOR = "", SZULSULY = "", MODDATUM = DateTime.Now };
        db.Add(beteg);
        await db.SaveChangesAsync();
        return beteg.ID_BETEG;
    }

    [Fact]
    public async Task EesztSignInWithTheRightPasswordOpensTheSessionAndAWrongTokenCodeIsRefused()
    {
        var (browser, page, kezelo) = await Console("eeszt1");
        // "I" is the success answer of the EesztTokenLogin handler.
        Assert.Equal("I", await SignInToEeszt(browser, page, EesztPassword));
        using (var scope = web.Services.CreateScope())
        {
            // A fresh scope and AsNoTracking read the row as the sign-in left it, not a cached
            // copy.
            var staff = await scope.ServiceProvider.GetRequiredService<EloDbContext>().KEZELO.AsNoTracking().SingleAsync(k => k.ID_KEZELO == kezelo);
            Assert.Equal(EesztUser, staff.EESZT_USER);
            // VALID_TIME must have been set within the last minute, which proves this sign-in
            // wrote it.
            Assert.True(staff.VALID_TIME > DateTime.Now.AddMinutes(-1));
        }

        // Same user and password, now with a token code, which the handler refuses.
        var refused = await Json(await WebSignInTests.PostForm(browser, "/Admin/EesztSeged?handler=EesztTokenLogin", page,
            ("eesztLoginRec.User", EesztUser), ("eesztLoginRec.Pwd", EesztPassword), ("eesztLoginRec.Token", "000000")));
        // EndsWith, because the refusal may carry text before the fixed message.
        Assert.EndsWith("Hibás token kód!", refused.GetProperty("value").GetString());
    }

    [Fact]
    public async Task AQueuedPrescriptionListIsAnsweredAndADispensedPrescriptionCannotBeDeleted()
    {
        var (browser, page, kezelo) = await Console("eeszt2");
        decimal beteg = await Patient("123 456 788", "Minta Péter");
        // Posts one EESZT request for the given module and function. The five ids are encrypted in
        // one call: e[0] the KEZELO id, e[1] history 0, e[2] vizsker 0, e[3] unit 0, e[4] the
        // patient.
        async Task<string> Send(string modul, string fuggveny)
        {
            var e = await Encrypt(browser, page, kezelo, 0, 0, 0, beteg);
            return (await Json(await WebSignInTests.PostForm(browser, "/Admin/EesztSeged?handler=EesztProcess", page,
                ("processH.Il_kezelo", e[0]), ("processH.Modul", modul), ("processH.Fuggveny", fuggveny), ("processH.Il_history", e[1]),
                ("processH.ExtraParam", ""), ("processH.Il_vizsker", e[2]), ("processH.Il_egyseg", e[3]), ("processH.Close", "false"),
                ("processH.Il_beteg", e[4])))).GetProperty("value").GetString();
        }

        Assert.Equal("Nem sikerult az EESZT_USER értékének lekérése.", await Send("REC", "GetPrescriptionList"));   // never signed in to EESZT
        Assert.Equal("I", await SignInToEeszt(browser, page, EesztPassword));
        // After the EESZT sign-in the same request answers with an empty value, which means
        // success.
        Assert.Equal("", await Send("REC", "GetPrescriptionList"));
        // An unknown function is refused with its module and function named in the message.
        Assert.Equal("Ismeretlen EESZT kérés: REC/nincsIlyen", await Send("REC", "nincsIlyen"));

        decimal row;
        // The agent's answer must already be stored when the request above returns: SingleAsync
        // throws if the prescription row is missing or appears twice.
        using (var scope = web.Services.CreateScope())
            row = await scope.ServiceProvider.GetRequiredService<EloDbContext>().EESZT_RECEPT_LISTA
                .Where(r => r.FI_BETEG == beteg && r.FI_KEZELO == kezelo && r.RECEPTID == "240311000011").Select(r => r.ID_EESZT_RECEPT_LISTA).SingleAsync();
        var id = await Encrypt(browser, page, row);
        // The details handler takes the row id encrypted and answers with an HTML fragment, not
        // JSON.
        var data = await WebSignInTests.PostForm(browser, "/Admin/EesztSeged?handler=EesztReceptAdatok", page, ("idClassH.Id", id[0]));
        string html = await data.Content.ReadAsStringAsync();
        Assert.Contains("<dd id=\"eesztReceptId\">240311000011</dd>", html);
        Assert.Contains("<dd>Amlodipin 5 mg tabletta</dd>", html);

        // Ertek1 is 0 and Ertek2 the row, both encrypted; Ertek3 carries the prescription id in
        // plain text.
        var del = await Encrypt(browser, page, 0, row);
        var refused = await Json(await WebSignInTests.PostForm(browser, "/Admin/EesztSeged?handler=EesztReceptDel", page,
            ("GetNNSRecH.Ertek1", del[0]), ("GetNNSRecH.Ertek2", del[1]), ("GetNNSRecH.Ertek3", "240311000011")));
        Assert.Equal("A kiváltott e-recept nem törölhető!", refused.GetProperty("value").GetString());
    }

    [Fact]
    public async Task TheDrugCatalogueIsDownloadedThroughTheQueueAndLoadedIntoTheDrugList()
    {
        var (browser, page, _) = await Console("pupha");
        // Nothing downloaded yet: SP_PUPHA_BETOLT refuses, the page answers "0".
        var early = await WebSignInTests.PostForm(browser, "/Admin/PuphaDownload?handler=Ready", page);
        Assert.Equal("0", (await Json(early)).GetString());

        // The download page's GET starts the catalogue download, and its HTML supplies the token
        // for the Refresh posts.
        string download = await browser.GetStringAsync("/Admin/PuphaDownload");
        string state = "";
        // Polls at most 40 times, 250 ms apart, so about 10 seconds; if the finished text never
        // appears, the asserts below fail on the last state.
        for (int i = 0; i < 40 && !state.Contains("A letöltés kész"); i++)
        {
            await Task.Delay(250);
            state = await (await WebSignInTests.PostForm(browser, "/Admin/PuphaDownload?handler=Refresh", download)).Content.ReadAsStringAsync();
        }
        // The state table lists the PUPHAX_TERMEK load with a count of 4, matching the four drugs
        // checked below.
        Assert.Contains("<td>PUPHAX_TERMEK</td>", state);
        Assert.Contains("<td>4</td>", state);

        // With the download finished, the same Ready handler that answered "0" now answers "1" and
        // fills PUPHA_GYOGYSZ.
        Assert.Equal("1", (await Json(await WebSignInTests.PostForm(browser, "/Admin/PuphaDownload?handler=Ready", download))).GetString());
        using var scope = web.Services.CreateScope();
        var drugs = await scope.ServiceProvider.GetRequiredService<EloDbContext>().PUPHA_GYOGYSZ.AsNoTracking().OrderBy(g => g.ID).ToListAsync();
        Assert.Equal(new[] { 200000011m, 200000012m, 200000013m, 300000021m }, drugs.Select(d => d.ID));
        Assert.Equal(new[] { "I", "I", "N", "I" }, drugs.Select(d => d.ERV));                  // 200000013 ended in 2019
        Assert.Equal("Gyógyszergyár Zrt.", drugs[0].FORGALMAZ);
        // Compared after Trim, so blanks around the stored value do not matter.
        Assert.Equal("12 06 06", drugs[3].OEP_ISO.Trim());
    }

    [Fact]
    public async Task FamilyHistoryIsSavedReadBackAndUpdatedInPlace()
    {
        var (browser, page, _) = await Console("csalad");
        decimal beteg = await Patient("987 654 322", "Teszt Júlia");
        // Posts the rows as indexed fields eCsaladiAnamnezis[0], [1] and so on, which bind to a
        // list. An Id of 0 means a new row. Returns the "hiba" text, which is empty on success.
        async Task<string> Save(params (decimal Id, string Rokon, string Kor, string Betegseg, string Bno)[] rows) =>
            (await Json(await WebSignInTests.PostForm(browser, "/EESZT/EHR/eCsaladiAnam/FoglEuEHR?handler=CsaladiAnamSave", page,
                rows.SelectMany((r, i) => new[]
                {
                    ($"eCsaladiAnamnezis[{i}].ID_CSALADIANAMNEZIS", r.Id.ToString()), ($"eCsaladiAnamnezis[{i}].IF_BETEG", beteg.ToString()),
                    ($"eCsaladiAnamnezis[{i}].RokonsagiFok", r.Rokon), ($"eCsaladiAnamnezis[{i}].EletkorTart", r.Kor),
                    ($"eCsaladiAnamnezis[{i}].BetegsegKod", r.Betegseg), ($"eCsaladiAnamnezis[{i}].BnoKod", r.Bno),
                }).ToArray()))).GetProperty("hiba").GetString();
        // The load handler answers with HTML whose script assigns the rows to serverData. The
        // lazy, Singleline pattern takes the first bracketed array even across lines. If no match
        // is found, the group is empty and Parse throws.
        async Task<JsonElement> Load()
        {
            var html = await (await WebSignInTests.PostForm(browser, "/EESZT/EHR/eCsaladiAnam/FoglEuEHR?handler=CsaladiAnamLoad", page,
                ("numberRec.Ertek", beteg.ToString()))).Content.ReadAsStringAsync();
            return JsonDocument.Parse(Regex.Match(html, @"var serverData = (\[.*?\]);", RegexOptions.Singleline).Groups[1].Value).RootElement;
        }

        Assert.Equal("", await Save((0, "anya", "50-59", "D001", "I10"), (0, "apa", "60-69", "D002", "E11")));
        var loaded = await Load();
        // Order() makes the check independent of the order the rows come back in.
        Assert.Equal(new[] { "anya|50-59|D001|I10", "apa|60-69|D002|E11" },
            loaded.EnumerateArray().Select(r => $"{r.GetProperty("rokonsagiFok")}|{r.GetProperty("eletkorTart")}|{r.GetProperty("betegsegKod")}|{r.GetProperty("bnoKod")}").Order());

        // Saved again with the ids the popup holds: the rows are updated, none added.
        decimal[] ids = loaded.EnumerateArray().OrderBy(r => r.GetProperty("rokonsagiFok").GetString()).Select(r => r.GetProperty("iD_CSALADIANAMNEZIS").GetDecimal()).ToArray();
        // The ids were sorted by rokonsagiFok, and "anya" sorts before "apa", so ids[0] is the
        // first row and ids[1] the second. Only the first row's age changes.
        Assert.Equal("", await Save((ids[0], "anya", "55-59", "D001", "I10"), (ids[1], "apa", "60-69", "D002", "E11")));
        // Still exactly two rows, with the new age on the first, so the save updated rows and
        // added none.
        Assert.Equal(new[] { "55-59", "60-69" }, (await Load()).EnumerateArray().Select(r => r.GetProperty("eletkorTart").GetString()).Order());

        // An id 1000 above an existing one matches no row, so the save is refused rather than a
        // row being added.
        Assert.Equal("Nincs ilyen rekord az adatbázisban!", await Save((ids[1] + 1000, "apa", "60-69", "D002", "E11")));
    }
}
