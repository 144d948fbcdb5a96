/*
 * Exercises the property dictionaries and the pages that tick properties for a room or a doctor,
 * through a signed-in client. Properties are added on a dictionary page, one is deleted and one
 * renamed. A room or doctor is then opened through the form post its list page makes. A save posts
 * the chosen property ids as a comma-separated list, and reading back goes through the property
 * page again, whose checkboxes Ticked parses and checks against the dictionary's ids. Each form
 * post is handed the page returned by the post before it, so the calls in a test run in order.
 */
using System.Net;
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
/// The program as WebFactory starts it, on a database of its own (ELOJEGYZES_WEBTEST_DB's name +
/// "_tulajd", dropped first).
/// </summary>
public class PropertyWebFactory : WebFactory, IAsyncLifetime
{
    /// <summary>
    /// Same server as the shared connection string, with "_tulajd" appended to its database name.
    /// </summary>
    public static readonly string Db = new NpgsqlConnectionStringBuilder(ConnectionString)
        { Database = new NpgsqlConnectionStringBuilder(ConnectionString).Database + "_tulajd" }.ConnectionString;

    /// <summary>
    /// Points all three connections at this class's database, after the base setup.
    /// </summary>
    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        builder.UseSetting("ConnectionStrings:DefaultConnection", Db);
        builder.UseSetting("ConnectionStrings:LogConnection", Db);
        builder.UseSetting("DbLogger:ConnectionString", Db);
    }

    /// <summary>
    /// Drops the database before the class's first test, then starts the host by reading Services.
    /// </summary>
    async Task IAsyncLifetime.InitializeAsync()
    {
        using var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(Db).Options as DbContextOptions<EloDbContext>);
        await db.Database.EnsureDeletedAsync();
        _ = Services;
    }

    Task IAsyncLifetime.DisposeAsync() => Task.CompletedTask;
}

/// <summary>
/// The treatment-room and doctor property dictionaries (Szotarak/KezeloszobaTulajdonsagok,
/// Szotarak/OrvosTulajdonsagok) and the ticking of a room's (Szotarak/KezeloszobaProp, reached from
/// Szotarak/Kezeloszoba) or a doctor's (Szotarak/OrvosProp, reached from Admin/KezeloList) properties.
/// </summary>
public class RoomDoctorPropertyTests(PropertyWebFactory web) : IClassFixture<PropertyWebFactory>
{
    /// <summary>
    /// Creates a staff member whose unit is named after him and who holds the given rights, and
    /// returns a client signed in on that unit; with no rights passed, he holds none.
    /// </summary>
    static async Task<HttpClient> SignedIn(PropertyWebFactory web, string user, params string[] rights)
    {
        decimal unit = await web.StaffAsync(user, "Egység " + user, rights);
        var browser = web.Browser();
        await WebSignInTests.SignInWithUnit(browser, user, unit);
        return browser;
    }

    /// <summary>
    /// Posts a form built from the given page and requires a 200, returning the HTML for the next
    /// post.
    /// </summary>
    static async Task<string> Post(HttpClient browser, string url, string page, params (string, string)[] fields)
    {
        var response = await WebSignInTests.PostForm(browser, url, page, fields);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return await response.Content.ReadAsStringAsync();
    }

    /// <summary>A dictionary page's rows: name → id (the new-row form, id 0, left out).</summary>
    static Dictionary<string, string> Rows(string html, string idField) =>
        Regex.Matches(html, $"name=\"{idField}\" value=\"([1-9][0-9]*)\" />\\s*<input type=\"text\" name=\"Megnev\" value=\"([^\"]*)\"")
            .ToDictionary(m => WebUtility.HtmlDecode(m.Groups[2].Value), m => m.Groups[1].Value);

    /// <summary>A property page's ticked properties, by name; every box's value must be a property id.</summary>
    static string[] Ticked(string html, Dictionary<string, string> properties)
    {
        // Each box has the property id as its value, an optional checked attribute, and its label
        // text. The count check means the page shows every dictionary property and nothing more.
        var boxes = Regex.Matches(html, "<input type=\"checkbox\" value=\"([0-9]+)\"( checked=\"checked\")? /> ([^<]*)</label>");
        Assert.Equal(properties.Count, boxes.Count);
        // Every label must name a dictionary property and carry that property's id; an unknown
        // name throws KeyNotFoundException.
        foreach (Match b in boxes)
            Assert.Equal(properties[WebUtility.HtmlDecode(b.Groups[3].Value)], b.Groups[1].Value);
        // Only checked boxes are kept, sorted by name, so the result compares with sorted expected
        // arrays whatever the page's order.
        return boxes.Where(b => b.Groups[2].Success).Select(b => WebUtility.HtmlDecode(b.Groups[3].Value)).Order().ToArray();
    }

    /// <summary>Adds the properties on a dictionary page; returns the page as the last save shows it.</summary>
    static async Task<string> AddProperties(HttpClient browser, string url, params string[] names)
    {
        // The first save takes its token from this page, and each later save from the page the
        // previous save returned.
        string page = await browser.GetStringAsync(url);
        foreach (string name in names)
            page = await Post(browser, url + "?handler=Mentes", page, ("Id_tulajd", "0"), ("Megnev", name), ("Archiv", "N"));
        return page;
    }

    [Fact]
    public async Task RoomPropertiesAreAddedTickedSavedAndReadBack()
    {
        var browser = await SignedIn(web, "szobas", "KezszobaTulajdPage", "KezeloszobaPage");
        const string dict = "/Szotarak/KezeloszobaTulajdonsagok";
        // Elírt is added only to be deleted.
        string page = await AddProperties(browser, dict, "Ultrahang", "Röntgen", "Akadálymentes", "Elírt");
        var props = Rows(page, "Id_tulajd");
        // Deleting posts nothing but the id to the Torles handler.
        page = await Post(browser, dict + "?handler=Torles", page, ("id", props["Elírt"]));
        // Saving with an existing id renames that property instead of adding one.
        page = await Post(browser, dict + "?handler=Mentes", page, ("Id_tulajd", props["Akadálymentes"]), ("Megnev", "Akadálymentes bejárat"), ("Archiv", "N"));
        props = Rows(page, "Id_tulajd");
        // The keys are sorted because the dictionary follows the page's order.
        Assert.Equal(new[] { "Akadálymentes bejárat", "Röntgen", "Ultrahang" }, props.Keys.Order());

        const string rooms = "/Szotarak/Kezeloszoba";
        string list = await browser.GetStringAsync(rooms);
        // Two rooms are added with id 0 through the room list's Mentes handler.
        foreach (string room in new[] { "1-es rendelő", "2-es rendelő" })
            list = await Post(browser, rooms + "?handler=Mentes", list, ("Id_szoba", "0"), ("Megnev", room), ("Archiv", "N"));
        var szobak = Rows(list, "Id_szoba");
        // A room's row opens its properties by posting the room's Id to KezeloszobaProp through a
        // button's formaction, which Open imitates.
        Assert.Contains($"name=\"Id\" value=\"{szobak["1-es rendelő"]}\" formaction=\"/Szotarak/KezeloszobaProp\"", list);

        async Task<string> Open(string room) => await Post(browser, "/Szotarak/KezeloszobaProp", list, ("Id", szobak[room]));
        // The chosen names are sent as their ids, joined by commas, in kulcs. A save ends with a
        // redirect back to the room list.
        async Task Save(string room, string opened, params string[] names)
        {
            var saved = await WebSignInTests.PostForm(browser, "/Szotarak/KezeloszobaProp?handler=Save", opened,
                ("id", szobak[room]), ("kulcs", string.Join(",", names.Select(n => props[n]))));
            Assert.Equal(HttpStatusCode.Redirect, saved.StatusCode);
            Assert.Equal(rooms, saved.Headers.Location.OriginalString);
        }

        string one = await Open("1-es rendelő");
        // A new room has no ticked property.
        Assert.Empty(Ticked(one, props));
        await Save("1-es rendelő", one, "Ultrahang", "Akadálymentes bejárat");
        await Save("2-es rendelő", await Open("2-es rendelő"), "Röntgen");
        Assert.Equal(new[] { "Akadálymentes bejárat", "Ultrahang" }, Ticked(await Open("1-es rendelő"), props));
        Assert.Equal(new[] { "Röntgen" }, Ticked(await Open("2-es rendelő"), props));

        // A second save replaces the room's set; the other room keeps its own.
        await Save("1-es rendelő", await Open("1-es rendelő"), "Röntgen");
        // Room 1 now holds only Röntgen, so the earlier Ultrahang and Akadálymentes bejárat are
        // gone.
        Assert.Equal(new[] { "Röntgen" }, Ticked(await Open("1-es rendelő"), props));
        Assert.Equal(new[] { "Röntgen" }, Ticked(await Open("2-es rendelő"), props));
        using var scope = web.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
        // Two link rows remain, one per room. Had the saves been appended, room 1 would hold
        // three, and the count would be four.
        Assert.Equal(2, await db.KEZELOSZOBA_PROP.CountAsync());
    }

    [Fact]
    public async Task DoctorPropertiesAreAddedTickedSavedAndReadBack()
    {
        decimal kiss, nagy;
        // The scope is disposed before the web calls, so its context tracks nothing while the
        // pages write.
        using (var scope = web.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
            // BELEPOKOD takes characters 4 to 7 of the name, lower-cased: "Dr. Kiss Anna" gives
            // "kiss" and "Dr. Nagy Péter" gives "nagy".
            var doctors = new[] { "Dr. Kiss Anna", "Dr. Nagy Péter" }.Select(n => new KEZELO
                { BELEPOKOD = n[4..8].ToLower(), KEZELONEV = n, AKTIVKEZELO = "I", KEZELOTIP = "O", ELOJEGYZES = "I", MODDATUM = DateTime.Now }).ToArray();
            db.AddRange(doctors);
            await db.SaveChangesAsync();
            (kiss, nagy) = (doctors[0].ID_KEZELO, doctors[1].ID_KEZELO);
        }
        var browser = await SignedIn(web, "orvosos", "OrvosTulajdPage", "OrvosPropPage", "kezelolistpage");
        const string dict = "/Szotarak/OrvosTulajdonsagok";
        string page = await AddProperties(browser, dict, "Belgyógyász", "Üzemorvos", "Beszél angolul", "Elírt");
        var props = Rows(page, "Id_tulajd");
        page = await Post(browser, dict + "?handler=Torles", page, ("id", props["Elírt"]));
        // Saving with Üzemorvos's id renames that property in place.
        page = await Post(browser, dict + "?handler=Mentes", page, ("Id_tulajd", props["Üzemorvos"]), ("Megnev", "Foglalkozás-egészségügyi szakorvos"), ("Archiv", "N"));
        props = Rows(page, "Id_tulajd");
        Assert.Equal(new[] { "Belgyógyász", "Beszél angolul", "Foglalkozás-egészségügyi szakorvos" }, props.Keys.Order());

        // The doctor list posts the chosen Id_kezelo to OrvosProp.
        string list = await browser.GetStringAsync("/Admin/KezeloList");
        // A doctor's row opens his properties by posting Id_kezelo to OrvosProp through a
        // formaction.
        Assert.Contains("formaction=\"/Szotarak/OrvosProp\"", list);
        async Task<string> Open(decimal doctor) => await Post(browser, "/Szotarak/OrvosProp", list, ("Id_kezelo", doctor.ToString()));
        async Task Save(decimal doctor, string opened, params string[] names)
        {
            var saved = await WebSignInTests.PostForm(browser, "/Szotarak/OrvosProp?handler=Save", opened,
                ("Id_kezelo", doctor.ToString()), ("kulcs", string.Join(",", names.Select(n => props[n]))));
            // A save ends with a redirect back to the doctor list.
            Assert.Equal(HttpStatusCode.Redirect, saved.StatusCode);
            Assert.Equal("/Admin/KezeloList", saved.Headers.Location.OriginalString);
        }

        string opened = await Open(kiss);
        Assert.Empty(Ticked(opened, props));
        await Save(kiss, opened, "Belgyógyász", "Foglalkozás-egészségügyi szakorvos");
        await Save(nagy, await Open(nagy), "Beszél angolul");
        Assert.Equal(new[] { "Belgyógyász", "Foglalkozás-egészségügyi szakorvos" }, Ticked(await Open(kiss), props));
        Assert.Equal(new[] { "Beszél angolul" }, Ticked(await Open(nagy), props));

        // Nagy gets the set Kiss holds; his old Beszél angolul is replaced, and Kiss's own set
        // stays as it was.
        await Save(nagy, await Open(nagy), "Belgyógyász", "Foglalkozás-egészségügyi szakorvos");
        Assert.Equal(new[] { "Belgyógyász", "Foglalkozás-egészségügyi szakorvos" }, Ticked(await Open(nagy), props));
        Assert.Equal(new[] { "Belgyógyász", "Foglalkozás-egészségügyi szakorvos" }, Ticked(await Open(kiss), props));
    }

    [Fact]
    public async Task StaffWithoutTheRightsIsSentHomeAndNothingIsSaved()
    {
        // A member signed in with no rights at all.
        var browser = await SignedIn(web, "tulajdnelkul");
        foreach (string url in new[] { "/Szotarak/KezeloszobaTulajdonsagok", "/Szotarak/OrvosTulajdonsagok", "/Szotarak/Kezeloszoba", "/Szotarak/KezeloszobaProp" })
        {
            var refused = await browser.GetAsync(url);
            Assert.Equal(HttpStatusCode.Redirect, refused.StatusCode);
            Assert.Equal("/", refused.Headers.Location.OriginalString);
        }
        string home = await browser.GetStringAsync("/");
        // The home page reached through the redirects shows the refusal message.
        Assert.Contains("Nincs joga a funkcióhoz!", home);
        // The post uses the home page's token, so the only thing missing is the right.
        var add = await WebSignInTests.PostForm(browser, "/Szotarak/OrvosTulajdonsagok?handler=Mentes", home, ("Id_tulajd", "0"), ("Megnev", "Tiltott"), ("Archiv", "N"));
        Assert.Equal(HttpStatusCode.Redirect, add.StatusCode);
        // A doctor id that no test creates, so any ORVOS_PROP row with it could only come from
        // this post.
        var save = await WebSignInTests.PostForm(browser, "/Szotarak/OrvosProp?handler=Save", home, ("Id_kezelo", "999999"), ("kulcs", "1"));
        Assert.Equal(HttpStatusCode.Redirect, save.StatusCode);
        Assert.Equal("/", save.Headers.Location.OriginalString);

        using var scope = web.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
        Assert.False(await db.ORVOS_TULAJDONSAGOK.AnyAsync(t => t.MEGNEV == "Tiltott"));
        Assert.False(await db.ORVOS_PROP.AnyAsync(p => p.FI_KEZELO == 999999));
    }
}
