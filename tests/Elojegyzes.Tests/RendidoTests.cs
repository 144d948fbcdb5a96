/*
 * Drives the opening-hours pages end to end over HTTP. Each test creates a staff member with the
 * pages' rights and signs in through a client that keeps its cookies. It then saves, copies or
 * activates weekly rows through the page handlers and reads the laid-out slots back through a
 * scoped context. All tests of the class share one host and one database, which the fixture drops
 * once before the first test, so every test builds its own staff, doctor or unit under a distinct
 * code. Dates are counted from W1 so that every layout lies ahead, and a doctor's slot length
 * comes from his IDOTARTAM.
 */
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.PostgresStandIn;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;

namespace Elojegyzes.Tests;

/// <summary>
/// For Rendido/RendidoOrvos, RendOrv and Rendidoorvosupd: the program as WebFactory starts it, on a
/// database of its own (ELOJEGYZES_WEBTEST_DB's name + "_rendido", dropped first).
/// </summary>
public class RendidoWebFactory : WebFactory, IAsyncLifetime
{
    /// <summary>
    /// The builder keeps the server and credentials of the shared connection string and only
    /// appends the suffix to its database name, so this class's rows never mix with another web
    /// test class's rows.
    /// </summary>
    public static readonly string Db = new NpgsqlConnectionStringBuilder(ConnectionString)
        { Database = new NpgsqlConnectionStringBuilder(ConnectionString).Database + "_rendido" }.ConnectionString;

    /// <summary>
    /// Runs after the base setup, so these three settings override whatever the base gave the main,
    /// log and logger connections, and all three point at the same database.
    /// </summary>
    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        builder.UseSetting("ConnectionStrings:DefaultConnection", Db);
        builder.UseSetting("ConnectionStrings:LogConnection", Db);
        builder.UseSetting("DbLogger:ConnectionString", Db);
    }

    /// <summary>
    /// xUnit calls this once before the class's first test. The drop clears whatever an earlier run
    /// left, and only then does reading Services build and start the host, so the program starts on
    /// the emptied database.
    /// </summary>
    async Task IAsyncLifetime.InitializeAsync()
    {
        // A context built outside the host, so the drop can run before reading Services starts the
        // host.
        using var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(Db).Options as DbContextOptions<EloDbContext>);
        await db.Database.EnsureDeletedAsync();
        _ = Services;
    }

    /// <summary>
    /// Nothing is torn down; the database stays until the next run drops it.
    /// </summary>
    Task IAsyncLifetime.DisposeAsync() => Task.CompletedTask;
}

/// <summary>
/// Opening hours as the front desk sets them: signed in with the pages' rights, through the handlers the
/// pages' script and forms post to; the slots are what the stand-in's activation trigger lays out.
/// </summary>
public class RendidoTests(RendidoWebFactory web) : IClassFixture<RendidoWebFactory>
{
    const string Page = "/Rendido/RendidoOrvos";
    /// <summary>
    /// The three rights that let the signed-in member into all three pages and their handlers; the
    /// last test signs in without them.
    /// </summary>
    static readonly string[] Rights = ["RendidoOrvosPage", "RendOrvPage", "RendidoOrvosUpd"];

    /// <summary>Monday of next week: every day the tests lay out lies ahead.</summary>
    static readonly DateTime W1 = Monday(DateTime.Today.AddDays(7));
    /// <summary>
    /// Steps back to the Monday of d's week. Sunday counts as the last day of the week (−6), and
    /// any other day goes back DayOfWeek − 1 days, e.g. Wednesday gives 1 − 3 = −2. Applied to
    /// today + 7, it always yields a Monday 1 to 7 days ahead.
    /// </summary>
    static DateTime Monday(DateTime d) => d.AddDays(d.DayOfWeek == DayOfWeek.Sunday ? -6 : 1 - (int)d.DayOfWeek);
    /// <summary>
    /// Local date and time without an offset, the form in which the rows' JSON carries Kezd and
    /// Moddatum.
    /// </summary>
    static string Iso(DateTime d) => d.ToString("yyyy-MM-ddTHH:mm:ss");

    /// <summary>
    /// Reads the antiforgery token from the hidden input Razor writes; the attributes must appear
    /// in this order. With no match, Groups[1].Value is an empty string.
    /// </summary>
    static string Token(string html) =>
        Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;

    /// <summary>
    /// Builds a url-encoded body with the token appended as the last field. Repeated keys are kept
    /// as separate pairs, which the Rendidoorvosupd test relies on for its checkbox pair.
    /// </summary>
    static FormUrlEncodedContent Form(string token, params (string, string)[] fields) =>
        new(fields.Append(("__RequestVerificationToken", token)).Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)));

    /// <summary>
    /// Pairs a signed-in client with the token of its session, so every JSON and form post of one
    /// test carries the same token.
    /// </summary>
    sealed class Browser(HttpClient client, string token)
    {
        public HttpClient Client => client;

        /// <summary>A [FromBody] string handler of RendidoOrvos, as the page's script posts: the rows as JSON objects joined by commas.</summary>
        public async Task<string> Rows(string handler, decimal owner, params string[] rows)
        {
            // The handler binds a single JSON string, so the comma-joined row objects are
            // serialized once more as a string literal. Two rows therefore arrive as one quoted
            // string holding {…},{…}, not as a JSON array.
            var body = new StringContent(JsonSerializer.Serialize(string.Join(",", rows)), Encoding.UTF8, "application/json");
            // A JSON body has no form field to carry the token, so it goes in the
            // RequestVerificationToken header, as the page's script sends it.
            body.Headers.Add("RequestVerificationToken", token);
            // Id_kezelo in the query names the doctor or unit whose rows the handler works on.
            var r = await client.PostAsync($"{Page}?handler={handler}&Id_kezelo={owner}", body);
            // A non-200 answer fails the test at the post itself rather than at a later assertion
            // on the HTML.
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            return await r.Content.ReadAsStringAsync();
        }

        /// <summary>
        /// Posts a form with the session's token and returns the response unchecked, so callers can
        /// assert redirects.
        /// </summary>
        public Task<HttpResponseMessage> Post(string url, params (string, string)[] fields) => client.PostAsync(url, Form(token, fields));
    }

    /// <summary>
    /// Signs the new client in on the given unit. It then takes the token from the home page, so
    /// the token belongs to the signed-in session.
    /// </summary>
    async Task<Browser> SignIn(string user, decimal unit)
    {
        var client = web.Browser();
        await WebSignInTests.SignInWithUnit(client, user, unit);
        return new Browser(client, Token(await client.GetStringAsync("/")));
    }

    /// <summary>
    /// Each call gets a fresh scope and context, so entities tracked in one check cannot leak into
    /// the next, and every read sees what the handlers committed.
    /// </summary>
    async Task<T> Db<T>(Func<EloDbContext, Task<T>> work)
    {
        using var scope = web.Services.CreateScope();
        return await work(scope.ServiceProvider.GetRequiredService<EloDbContext>());
    }

    /// <summary>
    /// Inserts a bookable doctor whose IDOTARTAM sets the slot length of his laid-out hours; 20
    /// gives 08:00, 08:20 and 08:40 in the first test. The key is read back after the save fills
    /// it.
    /// </summary>
    Task<decimal> Doctor(string code, int minutes) => Db(async db =>
    {
        var k = new KEZELO { BELEPOKOD = code, KEZELONEV = "Dr. " + code, AKTIVKEZELO = "I", KEZELOTIP = "O", ELOJEGYZES = "I", IDOTARTAM = minutes, MODDATUM = DateTime.Now };
        db.Add(k);
        await db.SaveChangesAsync();
        return k.ID_KEZELO;
    });

    /// <summary>A row of the editor as the page's script sends it (a new row: Id_rend 0).</summary>
    static string Row(decimal owner, DayOfWeek day, string from, string to, DateTime start, int weeks = 1, int room = 1, int id = 0) =>
        JsonSerializer.Serialize(new Dictionary<string, object>
        {
            ["Id_rend"] = id, ["Nap"] = (int)day, ["Napnev"] = "", ["Mettol"] = $"{W1:yyyy-MM-dd}T{from}:00", ["Meddig"] = $"{W1:yyyy-MM-dd}T{to}:00",
            ["Fi_kezelo"] = owner, ["Kezelo"] = "", ["Archiv"] = "N", ["Het"] = weeks, ["Kezd"] = Iso(DateTime.Now), ["Moddatum"] = Iso(DateTime.Now),
            ["Aktiv"] = "N", ["Vege"] = null, ["Paros"] = 0, ["Fi_kezeloszoba"] = room, ["Id_temp"] = 0, ["plusz"] = $"{start:yyyy.MM.dd}|{weeks}|0"
        });

    /// <summary>A doctor's (unit null) or a unit's slots, by start.</summary>
    Task<List<(DateTime Kezd, DateTime Vege, int Szabad, int? Szoba, int Id)>> Slots(decimal? doctor, decimal? unit) => Db(async db =>
    {
        // A cast from a null decimal? throws, so one of the two must be given. The owner id is
        // compared as an int with DolgozoId and EgysegId.
        int owner = (int)(doctor ?? unit);
        // A doctor's own slots are those with no unit, so a unit's slots never turn up in a
        // doctor's list; a unit's slots are matched on the unit alone.
        var q = unit == null ? db.Rendelesi_Nap.Where(n => n.DolgozoId == owner && n.EgysegId == null) : db.Rendelesi_Nap.Where(n => n.EgysegId == owner);
        // The rows are materialised as anonymous objects first, because C# expression trees cannot
        // hold tuple literals; the tuples are built in memory afterwards.
        return (await q.OrderBy(n => n.Kezd).Select(n => new { n.Kezd, n.Vege, n.Szabad, n.FI_KEZELOSZOBA, n.Id }).ToListAsync())
            .Select(n => (n.Kezd, n.Vege, n.Szabad, n.FI_KEZELOSZOBA, n.Id)).ToList();
    });

    [Fact]
    public async Task RendidoOrvos_ADoctorsSavedWeekIsActivatedIntoSlotsOfHisLength_ARowEndingBeforeItStartsGivesNone()
    {
        // StaffAsync returns the member's unit, and the sign-in then picks that unit.
        decimal unit = await web.StaffAsync("rend17a", "Rendelő 17a", Rights);
        var b = await SignIn("rend17a", unit);
        decimal doc = await Doctor("kiss17", 20);
        // The page opened with the doctor's id, type O and his name shows his header; the hours
        // table later checked is on this same page.
        string page = await b.Client.GetStringAsync($"{Page}?id_kezelo={doc}&tipus=O&nev=Dr.%20kiss17");
        Assert.Contains("<h1>Rendelési idő: Dr. kiss17</h1>", page);

        // The Wednesday row ends at 12:00, before its 13:00 start. It is still saved, as the two
        // ids read next show, but it lays out nothing.
        await b.Rows("RendidoSave", doc, Row(doc, DayOfWeek.Monday, "08:00", "09:00", W1), Row(doc, DayOfWeek.Wednesday, "13:00", "12:00", W1));
        // The RendidoOrvos handler answers with the doctor's saved, not yet activated rows, each
        // with its Id_rend in a numeric input.
        string pending = await (await b.Post($"{Page}?handler=RendidoOrvos", ("idClass.Id", doc.ToString()))).Content.ReadAsStringAsync();
        var ids = Regex.Matches(pending, "data-field=\"Id_rend\" data-num value=\"(\\d+)\"").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
        Assert.Equal(2, ids.Length);

        // The same rows go again, now with their saved ids. The activation therefore works on
        // those rows rather than on new ones with Id_rend 0.
        await b.Rows("RendidoActiveStart", doc, Row(doc, DayOfWeek.Monday, "08:00", "09:00", W1, id: ids[0]), Row(doc, DayOfWeek.Wednesday, "13:00", "12:00", W1, id: ids[1]));

        page = await b.Client.GetStringAsync($"{Page}?id_kezelo={doc}&tipus=O&nev=Dr.%20kiss17");
        // Only Monday is listed, with its start date and 08:00–09:00; the reversed Wednesday row
        // leaves no entry.
        Assert.Matches($"<td>Hétfő</td>\\s*<td>{W1:yyyy.MM.dd} 08:00</td>\\s*<td>09:00</td>", page);
        Assert.DoesNotContain("<td>Szerda</td>", page);
        // Sixty minutes at IDOTARTAM 20 give three slots with Szabad 1, at 08:00, 08:20 and 08:40,
        // in the start order Slots returns.
        Assert.Equal([(W1.AddHours(8), 1), (W1.AddHours(8).AddMinutes(20), 1), (W1.AddHours(8).AddMinutes(40), 1)],
            (await Slots(doc, null)).Select(s => (s.Kezd, s.Szabad)));
        // Once activated, the doctor has no rows left in the pending list.
        Assert.DoesNotContain("data-field=\"Id_rend\"", await (await b.Post($"{Page}?handler=RendidoOrvos", ("idClass.Id", doc.ToString()))).Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task RendidoOrvos_AUnitsLaterPeriodReplacesItsHoursFromItsWeek_ABookedSlotStaysWithItsBooking()
    {
        decimal unit = await web.StaffAsync("rend17b", "Labor 17b", Rights);
        var b = await SignIn("rend17b", unit);
        // The week after W1, where the second period starts.
        DateTime w2 = W1.AddDays(7);

        // Two weeks of Monday 07:00–07:30 for the unit, in room 0, through the unit variant of the
        // handler. The slots that follow are five minutes long: six on W1 and six on w2.
        await b.Rows("RendidoActiveEgysegStart", unit, Row(unit, DayOfWeek.Monday, "07:00", "07:30", W1, weeks: 2, room: 0));
        // The w2 slot at 07:10 gets the booking; its id and times are kept to compare after the
        // replacement.
        var booked = (await Slots(null, unit)).First(s => s.Kezd == w2.AddHours(7).AddMinutes(10));
        int booking = await Db(async db =>
        {
            // The booking points at the slot both as ID_REND and as ID_REND_FO.
            var e = new BETEG_ELOJEGYZETTEK { ID_REND = booked.Id, ID_REND_FO = booked.Id, KEZD = booked.Kezd, VEGE = booked.Vege, FI_BETEG = 1, FI_VIZSG = 1, FI_EGYSEG = unit, PERC = 5, TIPUS = "E" };
            db.Add(e);
            await db.SaveChangesAsync();
            // Szabad is set to 0 by a bulk update, outside the change tracker, so the slot reads
            // as taken when the next period is activated.
            await db.Rendelesi_Nap.Where(n => n.Id == booked.Id).ExecuteUpdateAsync(n => n.SetProperty(x => x.Szabad, 0));
            return e.ID_ELO;
        });

        // A one-week period from w2 with Monday 09:00–09:15 replaces the unit's hours from that
        // week on, while W1 keeps its own.
        await b.Rows("RendidoActiveEgysegStart", unit, Row(unit, DayOfWeek.Monday, "09:00", "09:15", w2, room: 0));

        var slots = await Slots(null, unit);
        // W1 still holds its six 07:00–07:30 slots.
        Assert.Equal(6, slots.Count(s => s.Kezd.Date == W1));
        // On w2 the free 07:00–07:30 slots are gone except the booked 07:10. The new 09:00, 09:05
        // and 09:10 follow it: four starts in all.
        Assert.Equal([w2.AddHours(7).AddMinutes(10), w2.AddHours(9), w2.AddHours(9).AddMinutes(5), w2.AddHours(9).AddMinutes(10)],
            slots.Where(s => s.Kezd.Date == w2).Select(s => s.Kezd));
        // The booked slot keeps its id and stays at Szabad 0, so the booking's two links checked
        // next still point at a slot that exists.
        Assert.Equal((booked.Id, 0), slots.Where(s => s.Kezd == booked.Kezd).Select(s => (s.Id, s.Szabad)).Single());
        var link = await Db(db => db.BETEG_ELOJEGYZETTEK.Where(e => e.ID_ELO == booking).Select(e => new { e.ID_REND, e.ID_REND_FO }).SingleAsync());
        Assert.Equal((booked.Id, booked.Id), (link.ID_REND, link.ID_REND_FO));
        // A unit's page takes the unit's id as id with type E, and lists the new period from w2.
        string page = await b.Client.GetStringAsync($"{Page}?id={unit}&tipus=E&nev=Labor");
        Assert.Contains($"<td>{w2:yyyy.MM.dd} 09:00</td>", page);
    }

    [Fact]
    public async Task RendidoOrvos_CopyingActiveHoursGivesNewRowsOfTheirWeekdaysAndTimes()
    {
        decimal unit = await web.StaffAsync("rend17c", "Rendelő 17c", Rights);
        var b = await SignIn("rend17c", unit);
        decimal doc = await Doctor("masol17", 15);
        // Describes an active period as the copy handler reads it: the old start and end
        // date-times, the owner, and a plusz carrying W1's date as Row's does.
        string old(DateTime from, DateTime to) => JsonSerializer.Serialize(new { Fi_kezelo = doc, StartDateOld = Iso(from), EndDateOld = Iso(to), plusz = $"{W1:yyyy.MM.dd}|0|2" });

        // Copies a Tuesday 09:00–11:00 period and a Friday 14:00–15:00 period; the answer is
        // editor rows in HTML, and nothing is saved.
        string rows = await b.Rows("RendidoMasol", doc, old(W1.AddDays(1).AddHours(9), W1.AddDays(1).AddHours(11)), old(W1.AddDays(4).AddHours(14), W1.AddDays(4).AddHours(15)));

        // Each copied row must show its weekday as the selected option, then its times, then
        // Id_rend 0, which makes it a new row. W1 + 1 gives 2 and W1 + 4 gives 5, the DayOfWeek
        // numbers. Carriage returns are removed, and Singleline lets .*? cross line breaks within
        // one row.
        Assert.Equal(["2 09:00-11:00", "5 14:00-15:00"], Regex.Matches(rows.Replace("\r", ""),
                "<option value=\"(\\d)\" selected=\"selected\">.*?data-field=\"Mettol\"[^>]*value=\"([0-9:]+)\".*?data-field=\"Meddig\"[^>]*value=\"([0-9:]+)\".*?data-field=\"Id_rend\" data-num value=\"0\"", RegexOptions.Singleline)
            .Select(m => $"{m.Groups[1].Value} {m.Groups[2].Value}-{m.Groups[3].Value}"));
        // Both new rows belong to the doctor the periods came from.
        Assert.Equal(2, Regex.Matches(rows, $"data-field=\"Fi_kezelo\" data-num value=\"{doc}\"").Count);
    }

    [Fact]
    public async Task RendOrv_TheOlderFormSavesAndActivatesTheWeekAndOpensTheDoctorsPage()
    {
        decimal unit = await web.StaffAsync("rend17d", "Rendelő 17d", Rights);
        var b = await SignIn("rend17d", unit);
        decimal doc = await Doctor("regi17", 30);
        // The form page is fetched only for its antiforgery token; this page posts a plain form.
        string form = await b.Client.GetStringAsync("/Rendido/RendOrv");
        // The prefix under which ASP.NET Core binds the first element of the RendidoOrvos list.
        string p = "RendidoOrvos[0].";
        // AktivSave 1 makes the save activate as well. The single row is Nap 4 with 10:00–11:00,
        // starting W1 for one week.
        var saved = await b.Client.PostAsync("/Rendido/RendOrv?handler=Mentes", Form(Token(form), ("Id_kezelo", doc.ToString()), ("Start", $"{W1:yyyy-MM-dd}"), ("AktivSave", "1"),
            (p + "Id_rend", "0"), (p + "Nap", "4"), (p + "Napnev", ""), (p + "Mettol", "10:00"), (p + "Meddig", "11:00"), (p + "Fi_kezelo", doc.ToString()), (p + "Kezelo", ""),
            (p + "Archiv", "N"), (p + "Het", "1"), (p + "Kezd", Iso(DateTime.Now)), (p + "Moddatum", Iso(DateTime.Now)), (p + "Aktiv", "N"), (p + "Vege", ""),
            (p + "Paros", "0"), (p + "Fi_kezeloszoba", "0"), (p + "Id_temp", "0"), (p + "plusz", $"{W1:yyyy.MM.dd}|1|0")));

        // A successful save answers with a redirect to the doctor's RendidoOrvos page rather than
        // with a page.
        Assert.Equal(HttpStatusCode.Redirect, saved.StatusCode);
        Assert.Equal($"/Rendido/RendidoOrvos?id_kezelo={doc}", saved.Headers.Location.OriginalString);
        // Nap 4 lands on W1 + 3, the Thursday of that week, as the page behind the redirect lists
        // it.
        Assert.Contains($"<td>{W1.AddDays(3):yyyy.MM.dd} 10:00</td>", await b.Client.GetStringAsync(saved.Headers.Location.OriginalString));
        // Sixty minutes at IDOTARTAM 30 give two slots, 10:00 and 10:30.
        Assert.Equal([W1.AddDays(3).AddHours(10), W1.AddDays(3).AddHours(10).AddMinutes(30)], (await Slots(doc, null)).Select(s => s.Kezd));
        // The saved row ends with Aktiv M, the value the booking tests' WorldAsync writes for
        // active hours.
        Assert.Equal(["M"], await Db(db => db.RendelesiIdo.Where(r => r.FI_KEZELO == doc).Select(r => r.Aktiv).ToListAsync()));
    }

    [Fact]
    public async Task Rendidoorvosupd_AOneOffChangeGivesTheDayItsNewHoursAndRoom_ABookedSlotStays()
    {
        decimal unit = await web.StaffAsync("rend17e", "Rendelő 17e", Rights);
        var b = await SignIn("rend17e", unit);
        decimal doc = await Doctor("egyedi17", 30);
        await b.Client.GetStringAsync($"{Page}?id_kezelo={doc}&tipus=O");
        // Tuesday and Thursday 08:00–10:00 in room 1 are activated directly, without a pending
        // save: four 30-minute slots each.
        await b.Rows("RendidoActiveStart", doc, Row(doc, DayOfWeek.Tuesday, "08:00", "10:00", W1, room: 1), Row(doc, DayOfWeek.Thursday, "08:00", "10:00", W1, room: 1));
        DateTime tue = W1.AddDays(1);
        // The Tuesday 08:00 slot is picked to be marked taken in the table.
        int booked = (await Slots(doc, null)).Single(s => s.Kezd == tue.AddHours(8)).Id;
        await Db(db => db.Rendelesi_Nap.Where(n => n.Id == booked).ExecuteUpdateAsync(n => n.SetProperty(x => x.Szabad, 0)));

        string form = await b.Client.GetStringAsync("/Rendido/Rendidoorvosupd");
        // Posting the doctor's id lists one editable line per active day; the two here are Tuesday
        // and Thursday, each with a Kezd_alap field.
        string list = await (await b.Client.PostAsync("/Rendido/Rendidoorvosupd", Form(Token(form), ("Id_kezelo", doc.ToString())))).Content.ReadAsStringAsync();
        Assert.Equal(2, Regex.Matches(list, "name=\"RendidoUpd\\[\\d\\]\\.Kezd_alap\"").Count);
        string p = "RendidoUpd[0].";
        var r = await b.Client.PostAsync("/Rendido/Rendidoorvosupd?handler=Save", Form(Token(list), ("Id_kezelo", doc.ToString()),
            (p + "Mod", "true"), (p + "Mod", "false"), (p + "Torol", "false"), (p + "Nap", "2"), (p + "Kezd", "09:00"), (p + "vege", "11:00"), (p + "Fi_szoba", "2"),
            (p + "Kezd_alap", Iso(tue.AddHours(8))), (p + "Vege_alap", Iso(tue.AddHours(10))),
            ("RendidoUpd[1].Mod", "false"), ("RendidoUpd[1].Torol", "false"), ("RendidoUpd[1].Nap", "4"), ("RendidoUpd[1].Kezd", "08:00"), ("RendidoUpd[1].vege", "10:00"),
            ("RendidoUpd[1].Fi_szoba", "1"), ("RendidoUpd[1].Kezd_alap", Iso(W1.AddDays(3).AddHours(8))), ("RendidoUpd[1].Vege_alap", Iso(W1.AddDays(3).AddHours(10)))));

        string after = await r.Content.ReadAsStringAsync();
        Assert.Contains("name=\"RendidoUpd[0].Kezd\" value=\"09:00\"", after);
        var slots = await Slots(doc, null);
        // Tuesday keeps the booked 08:00 slot at Szabad 0 and gains four free slots from 09:00 to
        // 10:30: 120 minutes at 30 each.
        Assert.Equal([(8, 0, 0), (9, 0, 1), (9, 30, 1), (10, 0, 1), (10, 30, 1)],
            slots.Where(s => s.Kezd.Date == tue).Select(s => (s.Kezd.Hour, s.Kezd.Minute, s.Szabad)));
        // Every Tuesday slot is now in room 2, the kept booked slot included.
        Assert.All(slots.Where(s => s.Kezd.Date == tue), s => Assert.Equal(2, s.Szoba));
        // Thursday was left unticked, so it keeps its four slots in room 1.
        Assert.Equal(4, slots.Count(s => s.Kezd.Date == W1.AddDays(3) && s.Szoba == 1));
    }

    [Fact]
    public async Task WithoutTheRightsTheOpeningHoursPagesSendHome()
    {
        // No rights are passed, so the member has none of the pages' rights.
        decimal unit = await web.StaffAsync("rend17x", "Rendelő 17x");
        var b = await SignIn("rend17x", unit);
        // Each page answers with a redirect to home instead of rendering.
        foreach (string page in new[] { $"{Page}?id_kezelo=1", "/Rendido/RendOrv", "/Rendido/Rendidoorvosupd" })
        {
            var r = await b.Client.GetAsync(page);
            Assert.Equal(HttpStatusCode.Redirect, r.StatusCode);
            Assert.Equal("/", r.Headers.Location.OriginalString);
        }
    }
}
