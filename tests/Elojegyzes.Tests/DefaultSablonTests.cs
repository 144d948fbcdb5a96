/*
 * Tests the default examination template page on a database of its own. SignedIn seeds a fresh
 * unit with two bookable examination types, a visit form with two sections, two diagnoses and a
 * procedure, then signs in and keeps the page's HTML. Handler calls take unit, type and item ids
 * encrypted with one key per call, and their JSON answers are read through Value, where an empty
 * string means success. The text-saving handler takes a JSON body instead of a form, so SaveTexts
 * builds that body and sends the verification token header itself. Listings are read back from the
 * returned HTML by regex.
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
/// The program on a database of its own (the web test database's name + "_sablon"), so that it can
/// run beside the other web tests.
/// </summary>
public class DefaultSablonFactory : WebFactory, IAsyncLifetime
{
    /// <summary>
    /// The same connection string with _sablon added to the database name.
    /// </summary>
    public static readonly string Database = new NpgsqlConnectionStringBuilder(ConnectionString)
        { Database = new NpgsqlConnectionStringBuilder(ConnectionString).Database + "_sablon" }.ConnectionString;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        builder.UseSetting("ConnectionStrings:DefaultConnection", Database);
        builder.UseSetting("ConnectionStrings:LogConnection", Database);
        builder.UseSetting("DbLogger:ConnectionString", Database);
    }

    /// <summary>
    /// Drops the private database, then reading Services starts the host on it before the first
    /// test.
    /// </summary>
    public new async Task InitializeAsync()
    {
        using var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(Database).Options as DbContextOptions<EloDbContext>);
        await db.Database.EnsureDeletedAsync();
        _ = Services;
    }
}

/// <summary>
/// The default examination templates (Admin/DefaultSablon) through the page's handlers as
/// a signed-in staff member with the right defaultsablon. The unit has two bookable examination
/// types, a visit form of two sections, two diagnoses and a procedure of its own; ids go encrypted
/// as the page's script sends them.
/// </summary>
public class DefaultSablonTests(DefaultSablonFactory web) : IClassFixture<DefaultSablonFactory>
{
    const string Page = "/Admin/DefaultSablon/DefaultSablon";

    sealed record Unit(decimal Id, decimal TypeA, decimal TypeB, decimal Section1, decimal Section2, decimal Bno1, decimal Bno2, decimal Beav);

    sealed record Browser(HttpClient Client, string Html);

    /// <summary>
    /// Seed for the diagnosis ids, which are set by hand rather than generated; each SignedIn call
    /// moves it by 10 atomically.
    /// </summary>
    static int next = 700;

    async Task<(Browser, Unit)> SignedIn(string user)
    {
        decimal unit = await web.StaffAsync(user, "Foglalkozás-egészségügy " + user, "defaultsablon");
        // On the first call 700 plus 10 gives n = 710, so the diagnoses get ids 711 and 712, and
        // later calls never overlap them.
        int n = Interlocked.Add(ref next, 10);
        Unit u;
        using (var scope = web.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
            var typeA = new ELVEGEZHETO_VIZSGALAT_TIPUSOK { MEGNEV = "Előzetes alkalmassági " + user, ARCHIV = "N" };
            var typeB = new ELVEGEZHETO_VIZSGALAT_TIPUSOK { MEGNEV = "Időszakos alkalmassági " + user, ARCHIV = "N" };
            var form = new _HISTMINTA { MINTATIPUS = "F", MINTANEV = "Alkalmassági lap " + user };
            var bno1 = new _BNO { ID_BNO = n + 1, BNOKOD = "Z1000", BNONEV = "Foglalkozás-egészségügyi vizsgálat", BNOERV = "I" };
            var bno2 = new _BNO { ID_BNO = n + 2, BNOKOD = "Z0200", BNONEV = "Alkalmassági vizsgálat", BNOERV = "I" };
            var beav = new _BEAV { BEAVKOD = "11040", BEAVNEV = "Teljes fizikális vizsgálat " + user, BEAVERV = "I" };
            db.AddRange(typeA, typeB, form, bno1, bno2, beav);
            // Saved first so that the form, the types and the procedure have generated ids before
            // the sections and unit links point at them.
            await db.SaveChangesAsync();
            var section1 = new _LEIRAS { FI_HISTMINTA = form.ID_HISTMINTA, BELSOSRSZ = 1, LEIRASNEV = "Anamnézis" };
            var section2 = new _LEIRAS { FI_HISTMINTA = form.ID_HISTMINTA, BELSOSRSZ = 2, LEIRASNEV = "Státusz" };
            // The sections, the unit's bookable types, its diagnoses and its procedure need those
            // ids, so they go in a second save, together with pointing the unit at the new form
            // whose two sections the page then lists.
            db.AddRange(section1, section2,
                new EGYSEG_VIZSG_TIPUS_ELOJEGYZ { FI_EGYSEG = unit, FI_V_TIPUS = typeA.ID_V_TIPUS },
                new EGYSEG_VIZSG_TIPUS_ELOJEGYZ { FI_EGYSEG = unit, FI_V_TIPUS = typeB.ID_V_TIPUS },
                new EGYSBNO { IF_EGYSEG = unit, IF_BNO = bno1.ID_BNO, LATIN = bno1.BNONEV },
                new EGYSBNO { IF_EGYSEG = unit, IF_BNO = bno2.ID_BNO, LATIN = bno2.BNONEV },
                new EGYSBEAV { IF_EGYSEG = unit, IF_BEAV = beav.ID_BEAV });
            (await db.EGYSEG.FindAsync(unit)).FI_HISTMINTA = form.ID_HISTMINTA;
            await db.SaveChangesAsync();
            u = new Unit(unit, typeA.ID_V_TIPUS, typeB.ID_V_TIPUS, section1.ID_LEIRAS, section2.ID_LEIRAS, bno1.ID_BNO, bno2.ID_BNO, beav.ID_BEAV);
        }
        var client = web.Browser();
        await WebSignInTests.SignInWithUnit(client, user, unit);
        // The page HTML is kept for its verification token and for the pickers the second test
        // checks.
        return (new Browser(client, await client.GetStringAsync(Page)), u);
    }

    static async Task<string> Post(Browser b, string handler, params (string, string)[] fields)
    {
        var response = await WebSignInTests.PostForm(b.Client, Page + "?handler=" + handler, b.Html, fields);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return await response.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// Reads the string property value of a JSON answer; GetString throws if value is neither a
    /// string nor null.
    /// </summary>
    static string Value(string json) => JsonDocument.Parse(json).RootElement.GetProperty("value").GetString();

    /// <summary>Encrypts ids with one key as the page's script does (Elo.encrypt).</summary>
    static async Task<string[]> Encrypt(Browser b, params decimal[] ids)
    {
        var response = await WebSignInTests.PostForm(b.Client, "/IdKey", b.Html);
        string key = Value(await response.Content.ReadAsStringAsync());
        return ids.Select(i => AesCryptoJsCompat.EncryptToCryptoJs(i.ToString(), key)).ToArray();
    }

    /// <summary>
    /// Sends the unit and the type encrypted with one key and returns the raw HTML fragment,
    /// whereas Three returns the JSON value.
    /// </summary>
    static async Task<string> Two(Browser b, string handler, decimal unit, decimal type)
    {
        string[] e = await Encrypt(b, unit, type);
        return await Post(b, handler, ("getNumberTwoRecH.Ertek1", e[0]), ("getNumberTwoRecH.Ertek2", e[1]));
    }

    static async Task<string> Three(Browser b, string handler, decimal unit, decimal type, decimal item)
    {
        string[] e = await Encrypt(b, unit, type, item);
        return Value(await Post(b, handler, ("get3NRecH.Ertek1", e[0]), ("get3NRecH.Ertek2", e[1]), ("get3NRecH.Ertek3", e[2])));
    }

    /// <summary>RovatTetelSave as the page's script calls it: comma-joined JSON objects in a JSON string.</summary>
    static async Task<string> SaveTexts(Browser b, Unit u, decimal type, params (decimal Section, decimal Id, string Text)[] rows)
    {
        // All ids with one key, as the handler decodes them with one.
        string[] e = await Encrypt(b, rows.SelectMany(r => new[] { r.Section, type, u.Id, r.Id }).ToArray());
        // Row i uses ciphertexts 4i to 4i+3: with two rows, eight ids are encrypted and the second
        // row takes e[4] to e[7]. With no rows, the joined text is empty.
        var parts = rows.Select((r, i) => JsonSerializer.Serialize(new { Szoveg = r.Text, idleiras = e[4 * i], vizsgid = e[4 * i + 1], egyseg = e[4 * i + 2], id = e[4 * i + 3] }));
        // The comma-joined objects are serialized once more, so the body is a JSON string holding
        // them, not a JSON array.
        var request = new HttpRequestMessage(HttpMethod.Post, Page + "?handler=RovatTetelSave")
        {
            Content = new StringContent(JsonSerializer.Serialize(string.Join(",", parts)), Encoding.UTF8, "application/json")
        };
        // No form is posted here, so the antiforgery token taken from the page goes in the header.
        request.Headers.Add("RequestVerificationToken", WebSignInTests.Token(b.Html));
        var response = await b.Client.SendAsync(request);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return Value(await response.Content.ReadAsStringAsync());
    }

    /// <summary>The sections as listed: (section id, item id, text).</summary>
    static List<(string Section, string Id, string Text)> Sections(string html) =>
        Regex.Matches(html, "data-leiras=\"(\\d+)\"[^>]*data-id=\"(\\d+)\">([^<]*)</textarea>")
            .Select(m => (m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value)).ToList();

    [Fact]
    public async Task SectionTextsOfATemplateAreSavedAndReadBack()
    {
        var (b, u) = await SignedIn("sablon_rovat");
        string[] e = await Encrypt(b, u.Id);
        string list = await Post(b, "EloVizsgSablonList", ("idClassH.Id", e[0]));
        // Each bookable type shows an open call with its type id first, then the unit id.
        Assert.Contains($"sablon.nyit({u.TypeA}, {u.Id}, this)", list);
        Assert.Contains($"sablon.nyit({u.TypeB}, {u.Id}, this)", list);
        // The van marker appears only after some text is saved, which the end of the test checks.
        Assert.DoesNotContain(">van<", list);
        Assert.Equal(new[] { (u.Section1.ToString(), "0", ""), (u.Section2.ToString(), "0", "") }, Sections(await Two(b, "GetEloVizsRovatTetel", u.Id, u.TypeA)));

        // Nothing to save is the code's own message.
        Assert.Equal("Nincs mit menteni!", await SaveTexts(b, u, u.TypeA));
        // Id 0 creates a new item, so the read-back must then carry a generated id.
        Assert.Equal("", await SaveTexts(b, u, u.TypeA, (u.Section1, 0, "Panaszmentes, gyógyszert nem szed.")));
        var saved = Sections(await Two(b, "GetEloVizsRovatTetel", u.Id, u.TypeA));
        Assert.Equal("Panaszmentes, gyógyszert nem szed.", saved[0].Text);
        Assert.NotEqual("0", saved[0].Id);
        Assert.Equal((u.Section2.ToString(), "0", ""), saved[1]);

        // Saved again, the section's text is replaced; the other type's template stays empty.
        Assert.Equal("", await SaveTexts(b, u, u.TypeA, (u.Section1, decimal.Parse(saved[0].Id), "Panaszmentes."), (u.Section2, 0, "Ép bőr, tiszta tüdő.")));
        // The save just before passed the saved id for section 1, replacing its text, and id 0 for
        // section 2, adding a new item in the same call.
        var again = Sections(await Two(b, "GetEloVizsRovatTetel", u.Id, u.TypeA));
        Assert.Equal(new[] { (u.Section1.ToString(), saved[0].Id, "Panaszmentes."), (u.Section2.ToString(), again[1].Id, "Ép bőr, tiszta tüdő.") }, again);
        // Texts are kept per examination type, so type B's sections stay empty.
        Assert.All(Sections(await Two(b, "GetEloVizsRovatTetel", u.Id, u.TypeB)), s => Assert.Equal("", s.Text));
        Assert.Contains(">van<", await Post(b, "EloVizsgSablonList", ("idClassH.Id", (await Encrypt(b, u.Id))[0])));
    }

    [Fact]
    public async Task DiagnosesAndProceduresOfATemplateAreAddedAndRemoved()
    {
        var (b, u) = await SignedIn("sablon_bno");
        // The page lists the unit's diagnoses with a pick action and its procedures as options,
        // taken from the seeded EGYSBNO and EGYSBEAV rows.
        Assert.Contains($"data-diagkod=\"{u.Bno2}\" onclick=\"diagnozisFelvesz(this)\"", b.Html);
        Assert.Contains($"<option value=\"{u.Beav}\">11040", b.Html);

        // Deleting a diagnosis not yet on the template returns the page's message instead of an
        // empty value.
        Assert.Equal("Nincs mit törölni!", await Three(b, "BnoTetelDel", u.Id, u.TypeB, u.Bno1));
        Assert.Equal("", await Three(b, "BnoTetelSave", u.Id, u.TypeB, u.Bno1));
        Assert.Equal("", await Three(b, "BnoTetelSave", u.Id, u.TypeB, u.Bno2));
        string diagnoses = await Two(b, "GetEloVizsBNOTetel", u.Id, u.TypeB);
        Assert.Contains($"data-diagkod=\"{u.Bno1}\"", diagnoses);
        Assert.Contains("<td>Z0200</td>", diagnoses);
        // Diagnoses are kept per examination type: adding them to type B leaves type A without
        // them.
        Assert.DoesNotContain("<td>Z0200</td>", await Two(b, "GetEloVizsBNOTetel", u.Id, u.TypeA));

        Assert.Equal("", await Three(b, "BnoTetelDel", u.Id, u.TypeB, u.Bno1));
        diagnoses = await Two(b, "GetEloVizsBNOTetel", u.Id, u.TypeB);
        Assert.DoesNotContain($"data-diagkod=\"{u.Bno1}\"", diagnoses);
        Assert.Contains($"data-diagkod=\"{u.Bno2}\"", diagnoses);

        Assert.Equal("", await Three(b, "BeavTetelSave", u.Id, u.TypeB, u.Beav));
        Assert.Contains($"data-beav=\"{u.Beav}\"", await Two(b, "GetEloVizsBeavTetel", u.Id, u.TypeB));
        Assert.Equal("", await Three(b, "BeavTetelDel", u.Id, u.TypeB, u.Beav));
        Assert.DoesNotContain("data-beav=", await Two(b, "GetEloVizsBeavTetel", u.Id, u.TypeB));
        // Called with no ids, this variant lists no rows.
        Assert.DoesNotContain("<tr>", await Post(b, "GetEloVizsBNOTetel1"));
    }
}
