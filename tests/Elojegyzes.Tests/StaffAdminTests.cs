/*
 * Drives the staff administration pages (FelhasznaloToKezelo, KezeloKarb, KezeloList, OrvosKereso)
 * over HTTP as a signed-in staff member. StaffAdminWebFactory runs the program on its own
 * database, dropped before the host starts. Each test creates a staff member with a unit and
 * rights, signs in through the login form and the unit choice, and keeps the home page's
 * antiforgery token in a Browser that posts page handlers with it. Handlers that take ids get them
 * encrypted under a key fetched just before from KezeloKarb's IdKey handler, and the Db helper
 * seeds rows and checks results through a fresh scoped context.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.PostgresStandIn;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;

namespace Elojegyzes.Tests;

/// <summary>
/// For FelhasznaloToKezelo, KezeloKarb, KezeloList and OrvosKereso: the program as WebFactory
/// starts it, on a database of its own (ELOJEGYZES_WEBTEST_DB's name + "_kezelo", dropped first).
/// </summary>
public class StaffAdminWebFactory : WebFactory, IAsyncLifetime
{
    /// <summary>
    /// The base test database name with "_kezelo" appended, on the same server with the same
    /// credentials.
    /// </summary>
    public static readonly string Db = new NpgsqlConnectionStringBuilder(ConnectionString)
        { Database = new NpgsqlConnectionStringBuilder(ConnectionString).Database + "_kezelo" }.ConnectionString;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        // Data, log and DbLogger connections all point to the own database.
        builder.UseSetting("ConnectionStrings:DefaultConnection", Db);
        builder.UseSetting("ConnectionStrings:LogConnection", Db);
        builder.UseSetting("DbLogger:ConnectionString", Db);
    }

    /// <summary>
    /// Explicit interface implementation that xUnit calls through IAsyncLifetime: it drops the
    /// previous run's database, then reading Services starts the host on the empty one.
    /// </summary>
    async Task IAsyncLifetime.InitializeAsync()
    {
        using var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(Db).Options as DbContextOptions<EloDbContext>);
        await db.Database.EnsureDeletedAsync();
        _ = Services;
    }

    /// <summary>
    /// Nothing to clean up when the fixture ends; the database is dropped at the next start
    /// instead.
    /// </summary>
    Task IAsyncLifetime.DisposeAsync() => Task.CompletedTask;
}

public class StaffAdminTests(StaffAdminWebFactory web) : IClassFixture<StaffAdminWebFactory>
{
    const string Karb = "/Admin/KezeloKarb/KezeloKarb";
    /// <summary>
    /// The four rights the pages check; the last test signs in without any of them.
    /// </summary>
    static readonly string[] AllRights = ["Kezelő_karb", "kezelolistpage", "orvoskeresoPage", "FelhToKez"];

    /// <summary>
    /// Expects the attributes in the order name, type, value as rendered; a page without a token
    /// gives an empty string.
    /// </summary>
    static string Token(string html) =>
        Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;

    /// <summary>
    /// Appends the token after the given fields.
    /// </summary>
    static FormUrlEncodedContent Form(string token, params (string, string)[] fields) =>
        new(fields.Append(("__RequestVerificationToken", token)).Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)));

    /// <summary>A browser signed in as the staff member, in the unit; with the page's antiforgery token.</summary>
    sealed class Browser(HttpClient client, string token)
    {
        /// <summary>
        /// Exposed for plain GET requests, which need no token.
        /// </summary>
        public HttpClient Client => client;

        /// <summary>
        /// The handler goes in the query string, where Razor Pages selects it.
        /// </summary>
        public Task<HttpResponseMessage> Post(string page, string handler, params (string, string)[] fields) =>
            client.PostAsync($"{page}?handler={handler}", Form(token, fields));

        /// <summary>Encrypts the values with a fresh key of OnPostIdKey, as the page's script does.</summary>
        public async Task<string[]> Encrypt(params object[] values)
        {
            // Each call fetches a new key, so all values of one call share a key; the tests call
            // Encrypt right before each handler that needs encrypted ids.
            string key = Value(await Post(Karb, "IdKey"));
            return values.Select(v => AesCryptoJsCompat.EncryptToCryptoJs(v.ToString(), key)).ToArray();
        }

        /// <summary>
        /// Asserts 200 before returning the body, so an error page fails here rather than in a
        /// later string check.
        /// </summary>
        public async Task<string> Html(string page, string handler, params (string, string)[] fields)
        {
            var r = await Post(page, handler, fields);
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            return await r.Content.ReadAsStringAsync();
        }

        public async Task<string> Json(string page, string handler, params (string, string)[] fields) =>
            Value(await Post(page, handler, fields));

        /// <summary>
        /// Reads a handler's JSON answer: a JSON string is returned as it is, an object gives its
        /// "value" property or, lacking one, its "message"; {"value":""} gives "" and
        /// {"message":"x"} gives x.
        /// </summary>
        static string Value(HttpResponseMessage r)
        {
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            var root = JsonDocument.Parse(r.Content.ReadAsStringAsync().Result).RootElement;
            return root.ValueKind == JsonValueKind.String ? root.GetString() : root.GetProperty(root.TryGetProperty("value", out _) ? "value" : "message").GetString();
        }
    }

    /// <summary>
    /// Posts the login form, follows its redirect to the unit choice, picks the unit, and keeps the
    /// home page's antiforgery token for all later posts.
    /// </summary>
    async Task<Browser> SignIn(string user, decimal unit)
    {
        var client = web.Browser();
        string login = await client.GetStringAsync("/Identity/Account/Login");
        // The password the other web tests sign their staff members in with.
        var signIn = await client.PostAsync("/Identity/Account/Login", Form(Token(login), ("Input.UserName", user), ("Input.Password", WebSignInTests.Password)));
        string choice = await client.GetStringAsync(signIn.Headers.Location);
        var chosen = await client.PostAsync("/Login/LoginKezeloEgysegBox", Form(Token(choice), ("Egyseg", unit.ToString())));
        Assert.Equal("/", chosen.Headers.Location.OriginalString);
        return new Browser(client, Token(await client.GetStringAsync("/")));
    }

    /// <summary>
    /// A new scope per call, so each read sees saved data rather than entities cached by an earlier
    /// context.
    /// </summary>
    async Task<T> Db<T>(Func<EloDbContext, Task<T>> work)
    {
        using var scope = web.Services.CreateScope();
        return await work(scope.ServiceProvider.GetRequiredService<EloDbContext>());
    }

    /// <summary>
    /// Inserts an active staff row, type O unless given, without unit or Identity user, and returns
    /// its generated id.
    /// </summary>
    async Task<decimal> StaffRow(string code, string name, string tip = "O")
    {
        return await Db(async db =>
        {
            var k = new KEZELO { BELEPOKOD = code, KEZELONEV = name, AKTIVKEZELO = "I", KEZELOTIP = tip, ELOJEGYZES = "I", MODDATUM = DateTime.Now };
            db.Add(k);
            await db.SaveChangesAsync();
            return k.ID_KEZELO;
        });
    }

    /// <summary>
    /// Links an Identity user to a staff row through ActiveUser, then makes that user an
    /// administrator through UserAdminAdd.
    /// </summary>
    [Fact]
    public async Task FelhasznaloToKezelo_LinksAUserToAStaffRowAndGrantsAdministrators()
    {
        decimal unit = await web.StaffAsync("felh8", "Felvétel 8", AllRights);
        var b = await SignIn("felh8", unit);
        decimal staff = await StaffRow("link8", "Link Elek");
        // The Identity user gets the staff row's login name; CreateAsync must succeed, so the
        // password has to pass the program's password rules.
        using (var scope = web.Services.CreateScope())
            Assert.True((await scope.ServiceProvider.GetRequiredService<UserManager<Felhasznalo>>()
                .CreateAsync(new Felhasznalo { UserName = "link8", Email = "link8@localhost", Nev = "Link Elek" }, WebSignInTests.Password)).Succeeded);
        int user = await Db(db => db.Users.Where(u => u.UserName == "link8").Select(u => u.Id).SingleAsync());

        string page = await b.Client.GetStringAsync("/Administrator/FelhasznaloToKezelo");
        // The unlinked staff row is offered as "code - name".
        Assert.Contains($"<option value=\"{staff}\">link8 - Link Elek</option>", page);
        // ActiveUser takes the staff id in Ertek1 and the user id in Ertek2 and answers with the
        // linked staff row's data.
        var linked = JsonDocument.Parse(await (await b.Post("/Administrator/FelhasznaloToKezelo", "ActiveUser",
            ("getNumberTwo.Ertek1", staff.ToString()), ("getNumberTwo.Ertek2", user.ToString()))).Content.ReadAsStringAsync()).RootElement;
        Assert.Equal("Link Elek", linked.GetProperty("kezelonev").GetString());
        // The link table stores the staff id as long, hence the cast.
        Assert.True(await Db(db => db.FelhKezelo.AnyAsync(f => f.FI_KEZELO == (long)staff && f.FI_Felhasznalo == user)));

        Assert.Equal("Sikerült a szerepkör hozzáadása!", await b.Json("/Administrator/FelhasznaloToKezelo", "UserAdminAdd", ("idClass.Id", user.ToString())));
        // Matches the user's table row lazily up to its first </tr>, across line breaks, and
        // expects "Igen" in it.
        Assert.Contains("<span>Igen</span>", Regex.Match(await b.Client.GetStringAsync("/Administrator/FelhasznaloToKezelo"), $"<tr id=\"felh{user}\">.*?</tr>", RegexOptions.Singleline).Value);
    }

    /// <summary>
    /// A new staff member is saved, assigned two units and a role in both, and the role's right is
    /// shown for one unit.
    /// </summary>
    [Fact]
    public async Task KezeloKarb_NewStaffMemberGetsUnitsAndARoleInThemShownWithTheRolesRights()
    {
        decimal unit = await web.StaffAsync("karb8", "Karbantartás 8", AllRights);
        var b = await SignIn("karb8", unit);
        decimal unit2 = await Db(async db => { var e = new EGYSEG { BELSOKOD = "K82", EGYSEGNEV = "Második 8", AKTIVEGYSEG = "I" }; db.Add(e); await db.SaveChangesAsync(); return e.ID_EGYSEG; });
        // Two saves because the rights item needs the group's generated id.
        decimal role = await Db(async db =>
        {
            var j = new JOGCSOPORT { MEGNEV = "Asszisztens 8" };
            db.Add(j);
            await db.SaveChangesAsync();
            db.Add(new JOGTETELEK { FI_JOGCSOPORT = j.ID_JOGCSOPORT, FI_MODUL = "H", FI_JOGPAR = "orvoskeresoPage" });
            await db.SaveChangesAsync();
            return j.ID_JOGCSOPORT;
        });

        // Id 0 together with isNewKezelo=true asks for a new row.
        var id = await b.Encrypt(0);
        string saved = await b.Html(Karb, "KezeloSave", ("ID_KEZELO_", id[0]), ("isNewKezelo", "true"), ("kezeloKarb.BELEPOKOD", "uj8"),
            ("kezeloKarb.KEZELONEV", "Új Kezelő"), ("kezeloKarb.AKTIVKEZELO", "I"), ("kezeloKarb.KEZELOTIP", "A"), ("kezeloKarb.orvos_azon_tip", "PECSET"));
        // The new id is read from the data-kezelo attribute of the returned HTML; a missing
        // attribute makes the parse throw.
        decimal staff = decimal.Parse(Regex.Match(saved, "data-kezelo=\"(\\d+)\"").Groups[1].Value);
        Assert.True(staff > 0);
        string core = await b.Html(Karb, "Kezelo_C", ("Ertek", (await b.Encrypt(staff))[0]));
        Assert.Contains("value=\"Új Kezelő\"", core);
        Assert.Contains("name=\"kezeloKarb.orvos_azon_tip\" value=\"PECSET\"", core);

        // Repeated IdsToSave fields carry both unit ids; an empty answer means saved.
        Assert.Equal("", await b.Json(Karb, "KezeloEgysegekSave", ("Ertek", (await b.Encrypt(staff))[0]), ("IdsToSave", unit.ToString()), ("IdsToSave", unit2.ToString())));
        var ids = await b.Encrypt(staff, role);
        // Staff and role go encrypted under one key; the units go as plain comma-separated ids.
        Assert.Equal("", await b.Json(Karb, "KezeloMoreSzerep", ("Ertek1", ids[0]), ("Ertek2", ids[1]), ("Ertek3", $"{unit},{unit2}")));
        string units = await b.Html(Karb, "KezeloEgyseg", ("Ertek", (await b.Encrypt(staff))[0]));
        // One "Igen" cell per unit, two in all.
        Assert.Equal(2, Regex.Matches(units, "<td>Igen</td>").Count);

        ids = await b.Encrypt(unit2, staff);
        // The unit comes first and the staff id second in this handler's fields.
        string roles = await b.Html(Karb, "KezeloActualSzerep", ("Ertek1", ids[0]), ("Ertek2", ids[1]));
        Assert.Contains("<td>Asszisztens 8</td>", roles);
        Assert.Contains("<td>orvoskeresoPage</td>", roles);
    }

    /// <summary>
    /// A specialist examination given to two staff members is removed from one, and an empty save
    /// clears the other's.
    /// </summary>
    [Fact]
    public async Task KezeloKarb_DeletingASpecialistExaminationTakesItFromThatStaffMemberOnly()
    {
        decimal unit = await web.StaffAsync("szakv8", "Szakvizsga 8", AllRights);
        var b = await SignIn("szakv8", unit);
        decimal anna = await StaffRow("sz8a", "Szak Anna"), bela = await StaffRow("sz8b", "Szak Béla");
        await Db(async db => { db.Add(new _SZAKVIZSGA { ID_SZAKVIZSGA = "CS8", SZAKVIZSGA = "Családorvostan" }); return await db.SaveChangesAsync(); });
        // Each save encrypts the staff id afresh.
        foreach (decimal k in new[] { anna, bela })
            Assert.Equal("", await b.Json(Karb, "KezeloSzakvSave", ("Ertek", (await b.Encrypt(k))[0]), ("IdsToSaveString", "CS8")));

        await b.Html(Karb, "DeleteSzakvizsga", ("Ertek", (await b.Encrypt(bela))[0]), ("stringRec.Ertek", "CS8"));

        // Only the first staff member still has CS8.
        Assert.Equal([anna], await Db(db => db.KEZELO_SZAK.Where(s => s.FI_SZAKVIZSGA == "CS8").Select(s => s.FI_KEZELO).ToListAsync()));
        // A second click finds nothing to take: the message, not an error page.
        Assert.Contains("Nem található a szakvizsga!", await b.Html(Karb, "DeleteSzakvizsga", ("Ertek", (await b.Encrypt(bela))[0]), ("stringRec.Ertek", "CS8")));

        // No IdsToSaveString field at all: the save empties that staff member's list.
        Assert.Equal("", await b.Json(Karb, "KezeloSzakvSave", ("Ertek", (await b.Encrypt(anna))[0])));
        Assert.False(await Db(db => db.KEZELO_SZAK.AnyAsync(s => s.FI_KEZELO == anna)));
    }

    /// <summary>
    /// The AVB password is set, checked and changed; the check accepts only the current password.
    /// </summary>
    [Fact]
    public async Task KezeloKarb_AvbPasswordIsChangedOnlyWithTheRightOldOne()
    {
        decimal unit = await web.StaffAsync("avb8", "AVB 8", AllRights);
        var b = await SignIn("avb8", unit);
        decimal staff = await StaffRow("avb8x", "Aláíró Ádám");
        (string, string)[] Avb(string old, string uj, string repwd = "") =>
            [("Avb.Id_kezelo", "0"), ("Avb.AVBJOG", "I"), ("Avb.AVBKOD", "A8"), ("Avb.AVBJOGCIM", "dr."), ("Avb.AVBJELSZO", old), ("Avb.Newpwd", uj), ("Avb.Repwd", repwd)];
        // Every post carries the staff id freshly encrypted in Ertek, which is why Avb sends
        // Id_kezelo as 0.
        async Task<string> Post(string handler, (string, string)[] f) =>
            await b.Json(Karb, handler, f.Append(("Ertek", (await b.Encrypt(staff))[0])).ToArray());

        // With Newpwd empty the save stores the first password as it is.
        Assert.Equal("", await Post("KezeloAvbSave", Avb("hosszu-jelszo-1", "")));
        Assert.Equal("Nem megfelelő a régi jelszó!", await Post("KezeloAvbPwdEll", Avb("rossz-jelszo", "uj-hosszu-jelszo")));
        Assert.Equal("", await Post("KezeloAvbPwdEll", Avb("hosszu-jelszo-1", "uj-hosszu-jelszo")));
        // With Newpwd and a Repwd field the save switches to the new password; from then on only
        // that one passes the check.
        Assert.Equal("", await Post("KezeloAvbSave", Avb("hosszu-jelszo-1", "uj-hosszu-jelszo", "**999**")));
        Assert.Equal("Nem megfelelő a régi jelszó!", await Post("KezeloAvbPwdEll", Avb("hosszu-jelszo-1", "x")));
        Assert.Equal("", await Post("KezeloAvbPwdEll", Avb("uj-hosszu-jelszo", "x")));
    }

    /// <summary>
    /// Bookable examinations are saved for a practitioner and for a unit and come back as checked
    /// boxes.
    /// </summary>
    [Fact]
    public async Task KezeloList_BookableExaminationsOfAPractitionerAndOfAUnitAreSavedAndShown()
    {
        decimal unit = await web.StaffAsync("lista8", "Lista 8", AllRights);
        var b = await SignIn("lista8", unit);
        decimal doc = await StaffRow("orv8", "Orvos Olga");
        // Two examination types, used below by their generated ids.
        var (ekg, labor) = await Db(async db =>
        {
            var v1 = new ELVEGEZHETO_VIZSGALAT_TIPUSOK { MEGNEV = "EKG 8", ARCHIV = "N" };
            var v2 = new ELVEGEZHETO_VIZSGALAT_TIPUSOK { MEGNEV = "Labor 8", ARCHIV = "N" };
            db.AddRange(v1, v2);
            await db.SaveChangesAsync();
            return (v1.ID_V_TIPUS, v2.ID_V_TIPUS);
        });
        const string Page = "/Admin/KezeloList";

        Assert.Contains("Orvos Olga (orv8)", await b.Client.GetStringAsync(Page));
        // The value is the checked ids, a pipe, then the owner: here one examination for the
        // practitioner.
        Assert.Equal("", await b.Json(Page, "KezeloToVizsgSave", ("gSr.Ertek", $"{labor}|{doc}")));
        string list = await b.Html(Page, "KezeloToVizsg", ("Ertek", (await b.Encrypt(doc))[0]));
        Assert.Matches($"value=\"{labor}\" checked=\"checked\" /> Labor 8", list);
        // The unsaved type is listed without checked.
        Assert.Matches($"value=\"{ekg}\" /> EKG 8", list);

        // The unit's value starts with a "title" entry before the ids; both types are saved for
        // the unit.
        Assert.Equal("", await b.Json(Page, "EgysegToVizsgSave", ("gSr.Ertek", $"title,{ekg},{labor}|{unit}")));
        list = await b.Html(Page, "EgysegToVizsg", ("Ertek", (await b.Encrypt(unit))[0]));
        Assert.Matches($"value=\"{ekg}\" checked=\"checked\" /> EKG 8", list);
        Assert.Matches($"value=\"{labor}\" checked=\"checked\" /> Labor 8", list);
    }

    /// <summary>
    /// OrvosKereso lists a practitioner's consulting days inside the searched range.
    /// </summary>
    [Fact]
    public async Task OrvosKereso_ShowsThePractitionersOpeningDaysInTheRange()
    {
        decimal unit = await web.StaffAsync("keres8", "Kereső 8", AllRights);
        var b = await SignIn("keres8", unit);
        decimal doc = await StaffRow("ok8", "Kereső Kata");
        await Db(async db =>
        {
            // Three four-hour days, each with 16 places split into taken and free; the third lies
            // after the searched range.
            foreach (var (nap, foglalt) in new[] { (new DateTime(2027, 3, 1, 8, 0, 0), 3), (new DateTime(2027, 3, 20, 8, 0, 0), 7), (new DateTime(2027, 4, 2, 8, 0, 0), 9) })
                db.Add(new Rendelesi_Nap { Kezd = nap, Vege = nap.AddHours(4), Foglalt = foglalt, Szabad = 16 - foglalt, DolgozoId = (int)doc, Idopont = "08:00-12:00", StartDatum = nap, StopDatum = nap.AddHours(4), EgysegId = (int)unit });
            return await db.SaveChangesAsync();
        });

        string page = await b.Client.GetStringAsync("/Admin/OrvosKereso");
        Assert.Contains($"<option value=\"{doc}\">Kereső Kata (ok8)</option>", page);
        // The search runs from midnight of the first day to midnight of the first of the next
        // month, so two of the three days fall in it.
        var r = await b.Client.PostAsync("/Admin/OrvosKereso?handler=Keres", Form(Token(page),
            ("Id_Kezelo", doc.ToString()), ("Kezd", "2027-03-01T00:00"), ("Vege", "2027-04-01T00:00")));
        string found = await r.Content.ReadAsStringAsync();
        Assert.Equal(2, Regex.Matches(found, "<td>08:00-12:00</td>").Count);
        Assert.Contains("<td>2027.03.20 08:00</td>", found);
        Assert.DoesNotContain("2027.04.02", found);
    }

    /// <summary>
    /// A staff member without any of the rights is sent home from each page, and two handlers
    /// answer with a fixed string instead of doing their work.
    /// </summary>
    [Fact]
    public async Task WithoutTheRightsThePagesSendHomeAndTheHandlersRefuse()
    {
        decimal unit = await web.StaffAsync("nincs8", "Jog nélkül 8");
        var b = await SignIn("nincs8", unit);
        // Each page answers 302 with "/" as Location.
        foreach (string page in new[] { "/Admin/KezeloKarb/KezeloKarb", "/Admin/KezeloList", "/Admin/OrvosKereso", "/Administrator/FelhasznaloToKezelo" })
        {
            var r = await b.Client.GetAsync(page);
            Assert.Equal(HttpStatusCode.Redirect, r.StatusCode);
            Assert.Equal("/", r.Headers.Location.OriginalString);
        }
        // Both handlers answer the same string, compared exactly.
        Assert.Equal("a1s2d3", await b.Json(Karb, "KezeloEgysegekSave", ("Ertek", (await b.Encrypt(1))[0]), ("IdsToSave", unit.ToString())));
        Assert.Equal("a1s2d3", await b.Json("/Admin/KezeloList", "KezeloToVizsgSave", ("gSr.Ertek", "1|1")));
    }
}
