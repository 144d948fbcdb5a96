/*
 * Exercises the employer administration page over HTTP, one test per level of the employer, site,
 * plant and job role hierarchy, plus the exposures, protective equipment, measurements and
 * inspection texts hung on it. Each test signs in its own staff member and loads the page once. It
 * then posts to named handlers, always passing that first HTML to PostForm with the fields. The
 * helpers create a row by saving it with id 0. They then find the new id by its name in the list
 * handler's answer. Handlers that take encrypted ids get ciphertexts made with a key fetched from
 * /IdKey just before use.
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
/// The program on a database of its own (the web test database's name + "_munkaado"), so that it can
/// run beside the other web tests.
/// </summary>
public class MunkaadoFactory : WebFactory, IAsyncLifetime
{
    /// <summary>
    /// Both builders parse the same ConnectionString and only the database name changes, gaining
    /// the suffix (for example "elo" becomes "elo_munkaado"); host, user and other settings stay as
    /// they were. Being static, it is computed once and shared by ConfigureWebHost and
    /// InitializeAsync.
    /// </summary>
    public static readonly string Database = new NpgsqlConnectionStringBuilder(ConnectionString)
        { Database = new NpgsqlConnectionStringBuilder(ConnectionString).Database + "_munkaado" }.ConnectionString;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        // The base setup runs first, so the three settings below replace any value it gives the
        // same keys.
        base.ConfigureWebHost(builder);
        // Data, the log connection and the database logger all point at the one database, so
        // nothing written by these tests lands in the shared web test database.
        builder.UseSetting("ConnectionStrings:DefaultConnection", Database);
        builder.UseSetting("ConnectionStrings:LogConnection", Database);
        builder.UseSetting("DbLogger:ConnectionString", Database);
    }

    /// <summary>
    /// Because the class lists IAsyncLifetime itself, xUnit calls this method before the class's
    /// tests. The order matters: the old database is dropped through a short-lived context before
    /// the host is built.
    /// </summary>
    public new async Task InitializeAsync()
    {
        using var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(Database).Options as DbContextOptions<EloDbContext>);
        await db.Database.EnsureDeletedAsync();
        // Reading Services forces the factory to build and start the server here rather than on
        // the first request.
        _ = Services;
    }
}

/// <summary>
/// The employer dictionary (Admin/Munkaado), one test per level, through the page's
/// handlers as a signed-in staff member with the right MunkaadoPage. Ids that the page sends
/// encrypted go as its script sends them: a key from /IdKey, CryptoJS AES, URL-safe.
/// </summary>
public class MunkaadoTests(MunkaadoFactory web) : IClassFixture<MunkaadoFactory>
{
    /// <summary>
    /// Used both for the GET that yields the form HTML and as the base of every handler URL.
    /// </summary>
    const string Page = "/Admin/Munkaado";

    /// <summary>
    /// Html is the page as first loaded after sign-in; every later Post reuses it, so all handler
    /// calls send the form data of that one load.
    /// </summary>
    sealed record Browser(HttpClient Client, string Html);

    /// <summary>
    /// Each test passes a distinct user name, so staff members and units never clash in the shared
    /// class database.
    /// </summary>
    async Task<Browser> SignedIn(string user)
    {
        decimal unit = await web.StaffAsync(user, "Munkaegészségügy " + user, "MunkaadoPage");
        var client = web.Browser();
        await WebSignInTests.SignInWithUnit(client, user, unit);
        return new Browser(client, await client.GetStringAsync(Page));
    }

    /// <summary>
    /// Every handler call must answer 200, so a failing handler stops the test here. The body is
    /// returned raw, as JSON or as an HTML fragment depending on the handler.
    /// </summary>
    static async Task<string> Post(Browser b, string handler, params (string, string)[] fields)
    {
        var response = await WebSignInTests.PostForm(b.Client, Page + "?handler=" + handler, b.Html, fields);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return await response.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// Handlers answering JSON are read through the string property "value"; GetProperty throws if
    /// it is missing.
    /// </summary>
    static string Value(string json) => JsonDocument.Parse(json).RootElement.GetProperty("value").GetString();

    /// <summary>Encrypts ids with one key as the page's script does (Elo.encrypt).</summary>
    static async Task<string[]> Encrypt(Browser b, params decimal[] ids)
    {
        // Each call fetches a key and encrypts all given ids with it. This is why the tests call
        // Encrypt again before each handler that needs ciphertexts instead of keeping older ones.
        var response = await WebSignInTests.PostForm(b.Client, "/IdKey", b.Html);
        string key = Value(await response.Content.ReadAsStringAsync());
        return ids.Select(i => AesCryptoJsCompat.EncryptToCryptoJs(i.ToString(), key)).ToArray();
    }

    /// <summary>
    /// A save handler reports success with an empty "value"; any message in it fails the assertion
    /// and is shown as the difference.
    /// </summary>
    static async Task Saved(Task<string> save) => Assert.Equal("", Value(await save));

    /// <summary>The id of the row whose first cell is the text.</summary>
    static decimal Row(string html, string text)
    {
        // The first cell must equal the text exactly, and only whitespace may separate it from the
        // row tag; with several matches the first row wins.
        var m = Regex.Match(html, $"<tr data-id=\"(\\d+)\">\\s*<td>{Regex.Escape(text)}</td>");
        Assert.True(m.Success, text + " is not listed");
        return decimal.Parse(m.Groups[1].Value);
    }

    /// <summary>
    /// Only cells holding no markup match, so cells with buttons or links drop out. Each match is
    /// trimmed and joined with "|", so an empty cell leaves an empty segment, as in
    /// "Zajszint|87|dB||zaj.txt".
    /// </summary>
    static string Cells(string html) => string.Join("|", Regex.Matches(html, "<td>([^<]*)</td>").Select(m => m.Groups[1].Value.Trim()));

    async Task<decimal> Employer(Browser b, string name)
    {
        // Id 0 asks for a new row. Since the id is found by name, employer names must be unique
        // within the class database.
        await Saved(Post(b, "Savemunkaado", ("MunkaadoCreate.Id_munkaado", "0"), ("MunkaadoCreate.Nev", name), ("MunkaadoCreate.Archiv", "N")));
        return Row(await Post(b, "GetMunkaadok"), name);
    }

    async Task<decimal> Site(Browser b, decimal employer, string name)
    {
        await Saved(Post(b, "TelepSave", ("TelepEditRec.Id_telephely", "0"), ("TelepEditRec.Fi_munkaado", employer.ToString()), ("TelepEditRec.Nev", name)));
        // The site list is asked for by the employer's plain id, so only that employer's sites are
        // searched.
        return Row(await Post(b, "Telephelyek", ("Id", employer.ToString())), name);
    }

    async Task<decimal> Plant(Browser b, decimal site, string name)
    {
        await Saved(Post(b, "SaveUzem", ("TelepUzem.Id_uzem", "0"), ("TelepUzem.Fi_telephely", site.ToString()), ("TelepUzem.Nev", name)));
        return Row(await Post(b, "TelepUzemek", ("Id_telep", site.ToString())), name);
    }

    async Task<decimal> JobRole(Browser b, decimal employer, decimal plant, string name)
    {
        await Saved(Post(b, "SaveMunkakor", ("Munkakor.Id_munkakor", "0"), ("Munkakor.Fi_munkaado", employer.ToString()), ("Munkakor.Fi_uzem", plant.ToString()), ("Munkakor.Nev", name)));
        // The job role list is filtered by both employer and plant, so the name is looked up only
        // among roles of that pair.
        return Row(await Post(b, "TelepMunkakorok", ("Id_munkaado", employer.ToString()), ("Id_uzem", plant.ToString())), name);
    }

    async Task<decimal> PlantOfNewEmployer(Browser b, string name)
    {
        decimal employer = await Employer(b, name);
        // The site and plant names are the employer name plus a suffix, so they stay unique
        // whenever the employer name is.
        return await Plant(b, await Site(b, employer, name + " telephely"), name + " üzem");
    }

    [Fact]
    public async Task EmployersGetConsecutiveFeIdentifiersAndAreEditedByTheirEncryptedId()
    {
        var b = await SignedIn("munkaado_ma");
        // Stripping the three-character prefix leaves the number, so "*FE0000041" gives 41; the
        // next two calls must then give "*FE0000042" and "*FE0000043", seven digits with zero
        // padding.
        int first = int.Parse(Value(await Post(b, "Azonosito"))[3..]);
        Assert.Equal($"*FE{first + 1:0000000}", Value(await Post(b, "Azonosito")));
        Assert.Equal($"*FE{first + 2:0000000}", Value(await Post(b, "Azonosito")));

        decimal id = await Employer(b, "Alfa Gépgyár Kft.");
        await Employer(b, "Béta Logisztika Zrt.");
        string[] e = await Encrypt(b, id);
        // EditMunkaado takes the encrypted id under "Ertek" and answers with a form prefilled from
        // the stored row.
        string form = await Post(b, "EditMunkaado", ("Ertek", e[0]));
        Assert.Contains("name=\"MunkaadoCreate.Nev\" value=\"Alfa Gépgyár Kft.\"", form);

        e = await Encrypt(b, id);
        // This save carries the encrypted id but no MunkaadoCreate.Id_munkaado. The asserts below
        // show it updates the existing row: the same id appears under the new name and the old
        // name is gone. The list prints the contract start in dotted year.month.day. form.
        await Saved(Post(b, "Savemunkaado", ("Ertek", e[0]), ("MunkaadoCreate.Nev", "Alfa Gépgyár Zrt."), ("MunkaadoCreate.Fe_azonosito", $"*FE{first:0000000}"),
            ("MunkaadoCreate.SzerzEleje", "2026-01-01"), ("MunkaadoCreate.Archiv", "N")));
        string list = await Post(b, "GetMunkaadok");
        Assert.Equal(id, Row(list, "Alfa Gépgyár Zrt."));
        Assert.DoesNotContain("Alfa Gépgyár Kft.", list);
        Assert.Contains("2026.01.01.", list);
    }

    [Fact]
    public async Task ANewSiteBelongsToItsEmployerAndTheEmptyCheckSaysSo()
    {
        var b = await SignedIn("munkaado_te");
        decimal a = await Employer(b, "Gamma Öntöde Kft."), c = await Employer(b, "Delta Nyomda Bt.");
        // "Nincs record" means the employer has no site and "" means it has one. The second
        // employer is asked afterwards to show that the check is per employer.
        Assert.Equal("Nincs record", Value(await Post(b, "ListTelephelyek", ("Ertek", (await Encrypt(b, a))[0]))));

        await Saved(Post(b, "TelepSave", ("TelepEditRec.Id_telephely", "0"), ("TelepEditRec.Fi_munkaado", a.ToString()), ("TelepEditRec.Nev", "Gamma Miskolc"),
            ("TelepEditRec.Varos", "Miskolc"), ("TelepEditRec.Szerzodes_e", "2026-02-01"), ("TelepEditRec.Szerzodes_v", "2027-01-31")));
        Assert.Equal("", Value(await Post(b, "ListTelephelyek", ("Ertek", (await Encrypt(b, a))[0]))));
        Assert.Equal("Nincs record", Value(await Post(b, "ListTelephelyek", ("Ertek", (await Encrypt(b, c))[0]))));

        decimal site = Row(await Post(b, "Telephelyek", ("Id", a.ToString())), "Gamma Miskolc");
        // TelepEdit takes the plain site id, and its form shows the stored date in ISO form.
        string form = await Post(b, "TelepEdit", ("Id_telep", site.ToString()));
        Assert.Contains("name=\"TelepEditRec.Szerzodes_e\" value=\"2026-02-01\"", form);
        // This update sends no Fi_munkaado, yet the site is still listed under the same employer,
        // so an update keeps the employer link.
        await Saved(Post(b, "TelepSave", ("TelepEditRec.Id_telephely", site.ToString()), ("TelepEditRec.Nev", "Gamma Miskolc-Dél"), ("TelepEditRec.Szerzodes_e", "2026-02-01")));
        Assert.Equal(site, Row(await Post(b, "Telephelyek", ("Id", a.ToString())), "Gamma Miskolc-Dél"));
    }

    [Fact]
    public async Task PlantsOfASiteAreListedAndEdited()
    {
        var b = await SignedIn("munkaado_uz");
        decimal site = await Site(b, await Employer(b, "Epszilon Vegyi Kft."), "Epszilon Kazincbarcika");
        Assert.Equal("Nincs record", Value(await Post(b, "IsUzemListEmpty", ("Ertek", (await Encrypt(b, site))[0]))));
        decimal plant = await Plant(b, site, "Festőüzem");
        await Plant(b, site, "Csomagoló");
        Assert.Equal("", Value(await Post(b, "IsUzemListEmpty", ("Ertek", (await Encrypt(b, site))[0]))));

        // The plant is renamed and given a code by its plain id; two rows remaining at the end
        // show that this save updated a row rather than adding one.
        await Saved(Post(b, "SaveUzem", ("TelepUzem.Id_uzem", plant.ToString()), ("TelepUzem.Fi_telephely", site.ToString()), ("TelepUzem.Nev", "Festő- és lakkozóüzem"), ("TelepUzem.Fi_kod", "F1")));
        string form = await Post(b, "UzemEdit", ("Id_uzem", plant.ToString()), ("Id_telep", site.ToString()));
        Assert.Contains("name=\"TelepUzem.Nev\" value=\"Festő- és lakkozóüzem\"", form);
        Assert.Contains("name=\"TelepUzem.Fi_kod\" value=\"F1\"", form);
        Assert.Equal(2, Regex.Matches(await Post(b, "TelepUzemek", ("Id_telep", site.ToString())), "<tr data-id").Count);
    }

    [Fact]
    public async Task JobRolesAreThoseOfTheEmployerAtThePlant()
    {
        var b = await SignedIn("munkaado_mk");
        decimal a = await Employer(b, "Zéta Építő Kft."), other = await Employer(b, "Éta Kölcsönző Kft.");
        decimal plant = await Plant(b, await Site(b, a, "Zéta Debrecen"), "Betonüzem");
        // One key encrypts both ids; Ertek1 carries the employer and Ertek2 the plant.
        string[] e = await Encrypt(b, a, plant);
        Assert.Equal("Nincs record", Value(await Post(b, "IsMunkakorListEmpty", ("Ertek1", e[0]), ("Ertek2", e[1]))));

        decimal role = await JobRole(b, a, plant, "Betonkeverő-kezelő");
        // A role of another employer at the same plant must not show in the first employer's list.
        await JobRole(b, other, plant, "Kölcsönzött segédmunkás");
        e = await Encrypt(b, a, plant);
        Assert.Equal("", Value(await Post(b, "IsMunkakorListEmpty", ("Ertek1", e[0]), ("Ertek2", e[1]))));
        string list = await Post(b, "TelepMunkakorok", ("Id_munkaado", a.ToString()), ("Id_uzem", plant.ToString()));
        Assert.DoesNotContain("Kölcsönzött", list);

        await Saved(Post(b, "SaveMunkakor", ("Munkakor.Id_munkakor", role.ToString()), ("Munkakor.Fi_munkaado", a.ToString()), ("Munkakor.Fi_uzem", plant.ToString()),
            ("Munkakor.Nev", "Betonkeverő-gépkezelő"), ("Munkakor.Fi_feor", "8193")));
        Assert.Contains("name=\"Munkakor.Fi_feor\" value=\"8193\"", await Post(b, "MunkakorEdit", ("Id_munkakor", role.ToString())));
        Assert.Contains("<textarea", await Post(b, "MkorLeirEdit", ("Id_munkakor", role.ToString())));
    }

    [Fact]
    public async Task ExposuresOfAPlantShowTheirCategoryAndType()
    {
        // The exposure category and types are seeded straight into the database through a scope of
        // the host's services. Their fixed ids are also the option values the page must render.
        using (var scope = web.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
            db.Add(new FE_EXPOZICIO_KATEGORIA { ID_EXP_KAT = 901, NEV = "Fizikai kóroki tényező", SSZ = 1, ERVENYES = "I" });
            db.Add(new FE_EXPOZICIO_TIPUS { ID_EXP_TIPUS = 9011, FI_EXP_KAT = 901, NEV = "Zaj", SSZ = 1, ERVENYES = "I" });
            db.Add(new FE_EXPOZICIO_TIPUS { ID_EXP_TIPUS = 9012, FI_EXP_KAT = 901, NEV = "Kéz-kar rezgés", SSZ = 2, ERVENYES = "I" });
            await db.SaveChangesAsync();
        }
        var b = await SignedIn("munkaado_ex");
        decimal plant = await PlantOfNewEmployer(b, "Théta Fémmegmunkáló Kft.");
        Assert.Equal("Nincs record", Value(await Post(b, "IsUzemExpListEmpty", ("Id_uzem", plant.ToString()))));
        // The create form lists the seeded types as options keyed by their ids.
        Assert.Contains("<option value=\"9012\">Kéz-kar rezgés</option>", await Post(b, "ExpozicioCreate"));

        await Saved(Post(b, "ExpozicioMentes", ("ExpozicioRec.Id_expozicio", "0"), ("ExpozicioRec.Fi_uzem", plant.ToString()), ("ExpozicioRec.Fi_exp_tip", "9011"), ("ExpozicioRec.Idoszak_e", "2026-03-01")));
        Assert.Equal("", Value(await Post(b, "IsUzemExpListEmpty", ("Id_uzem", plant.ToString()))));
        string list = await Post(b, "UzemExpList", ("Id_uzem", plant.ToString()));
        // The cells are category, type, an empty cell, and a period with only its start, so its
        // end side stays open after the dash.
        Assert.Equal("Fizikai kóroki tényező|Zaj||2026.03.01. –", Cells(list));

        // Only one exposure exists for the plant, so the first row's id is the one just saved.
        decimal id = decimal.Parse(Regex.Match(list, "<tr data-id=\"(\\d+)\"").Groups[1].Value);
        await Saved(Post(b, "ExpozicioMentes", ("ExpozicioRec.Id_expozicio", id.ToString()), ("ExpozicioRec.Fi_uzem", plant.ToString()), ("ExpozicioRec.Fi_exp_tip", "9012")));
        // After the type is changed to the second one, the edit form must show that option as
        // selected.
        Assert.Contains("<option value=\"9012\" selected=\"selected\">", await Post(b, "ExpozicioEdit", ("Id_exp", id.ToString()), ("Id_uzem", plant.ToString())));
    }

    [Fact]
    public async Task ProtectiveEquipmentOfAPlantAndOfAJobRoleAreKeptApart()
    {
        using (var scope = web.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
            db.Add(new FE_VEDOFELSZ_TIPUS { ID_VED_FELSZ_TIP = 801, NEV = "Fülvédő", ERVENYES = "I" });
            db.Add(new FE_VEDOFELSZ_TIPUS { ID_VED_FELSZ_TIP = 802, NEV = "Védőkesztyű", ERVENYES = "I" });
            await db.SaveChangesAsync();
        }
        var b = await SignedIn("munkaado_vf");
        decimal employer = await Employer(b, "Ióta Fűrészüzem Kft.");
        decimal plant = await Plant(b, await Site(b, employer, "Ióta Zalaegerszeg"), "Gatteres csarnok");
        decimal role = await JobRole(b, employer, plant, "Gatterkezelő");
        // 0 in the first slot stands for no job role, so this checks the plant's equipment alone;
        // the later call with role and 0 checks the role alone.
        string[] e = await Encrypt(b, 0, plant);
        Assert.Equal("Nincs record", Value(await Post(b, "IsVedofListEmpty", ("Ertek1", e[0]), ("Ertek2", e[1]))));

        // One item is tied to the plant only and the other to the role only, with different types
        // and mandatory flags, so each list can be shown to hold just its own.
        await Saved(Post(b, "VedoFelszMentes", ("Vedofelsz.Id_vedofelsz", "0"), ("Vedofelsz.Fi_uzem", plant.ToString()), ("Vedofelsz.Fi_ved_felsz_tip", "801"), ("Vedofelsz.Kotelezo", "I")));
        await Saved(Post(b, "VedoFelszMentes", ("Vedofelsz.Id_vedofelsz", "0"), ("Vedofelsz.Fi_munkakor", role.ToString()), ("Vedofelsz.Fi_ved_felsz_tip", "802"), ("Vedofelsz.Kotelezo", "N")));
        e = await Encrypt(b, 0, plant);
        Assert.Equal("", Value(await Post(b, "IsVedofListEmpty", ("Ertek1", e[0]), ("Ertek2", e[1]))));
        e = await Encrypt(b, role, 0);
        Assert.Equal("", Value(await Post(b, "IsVedofListEmpty", ("Ertek1", e[0]), ("Ertek2", e[1]))));

        Assert.Equal("Fülvédő|I|–", Cells(await Post(b, "UzemVedFelszList", ("Id_uzem", plant.ToString()))));
        string roleList = await Post(b, "MkVedfelszList", ("Id_munkakor", role.ToString()));
        Assert.Equal("Védőkesztyű|N|–", Cells(roleList));
        // The row's id appears only as the argument of the felszSzerk script call with 'mkkor', so
        // it is read from there.
        decimal id = decimal.Parse(Regex.Match(roleList, "felszSzerk\\((\\d+), 'mkkor'\\)").Groups[1].Value);
        Assert.Contains("selected=\"selected\">Védőkesztyű", await Post(b, "MkVedFelszEdit", ("Id_vedfelsz", id.ToString()), ("Id_munkakor", role.ToString())));
        // KeresHelye "mkkor" makes the create handler render the role's form, identified by its
        // element id.
        Assert.Contains("id=\"mkkorVedFelszEdit\"", await Post(b, "MkVedFelszCreate", ("KeresHelye", "mkkor")));
    }

    [Fact]
    public async Task MeasurementsOfAPlantAndOfAJobRoleKeepTheirFile()
    {
        var b = await SignedIn("munkaado_me");
        decimal employer = await Employer(b, "Kappa Textil Kft.");
        decimal plant = await Plant(b, await Site(b, employer, "Kappa Szombathely"), "Szövöde");
        decimal role = await JobRole(b, employer, plant, "Szövőgépkezelő");
        Assert.Equal("Nincs record", Value(await Post(b, "IsMunkakorMeresListEmpty", ("Ertek", (await Encrypt(b, role))[0]))));

        // The file content is sent as a Base64 string of UTF-8 bytes in an ordinary form field.
        string file = Convert.ToBase64String(Encoding.UTF8.GetBytes("zajmérési jegyzőkönyv"));
        await Saved(Post(b, "MunkakorMeresSave", ("Meres.Id_meres", "0"), ("Meres.Fi_uzem", plant.ToString()), ("Meres.Nev", "Zajszint"), ("Meres.Ertek_num", "87"), ("Meres.Me", "dB"),
            ("Meres.Fajl", file), ("Meres.Fajl_path", "zaj.txt")));
        // A role measurement has a text value instead of a number, and no unit or file.
        await Saved(Post(b, "MunkakorMeresSave", ("Meres.Id_meres", "0"), ("Meres.Fi_munkakor", role.ToString()), ("Meres.Nev", "Porterhelés"), ("Meres.Ertek_szov", "határérték alatt")));
        Assert.Equal("", Value(await Post(b, "IsMunkakorMeresListEmpty", ("Ertek", (await Encrypt(b, role))[0]))));

        // The cells are name, numeric value, unit, an empty text value and the file path.
        Assert.Equal("Zajszint|87|dB||zaj.txt", Cells(await Post(b, "UzemMeresList", ("Id_uzem", plant.ToString()))));
        // The edit form returns the same Base64 string, so the file content comes back unchanged.
        Assert.Contains($"name=\"Meres.Fajl\" value=\"{file}\"", await Post(b, "UzemMeresEdit", ("Id_uzem", plant.ToString())));
        string roleList = await Post(b, "MunkakorMeresList", ("Id_munkakor", role.ToString()));
        // The role row shows name and text value, then three empty cells for the missing number,
        // unit and file.
        Assert.Equal("Porterhelés|határérték alatt|||", Cells(roleList));
        decimal id = decimal.Parse(Regex.Match(roleList, "mkMeresSzerk\\((\\d+)\\)").Groups[1].Value);
        Assert.Contains("name=\"Meres.Nev\" value=\"Porterhelés\"", await Post(b, "MunkakorMeresEdit", ("Id_mkkormeres", id.ToString())));
    }

    [Fact]
    public async Task InspectionTextsAreStoredInCodePage1250()
    {
        var b = await SignedIn("munkaado_bj");
        decimal plant = await PlantOfNewEmployer(b, "Lambda Malom Kft.");
        Assert.Equal("Nincs record", Value(await Post(b, "IsUzembejarListEmpty", ("Ertek", (await Encrypt(b, plant))[0]))));

        // The text is encoded to code page 1250 bytes and then to Base64 before posting.
        byte[] text = Encoding.GetEncoding(1250).GetBytes("Őrlőüzem bejárása: porelszívás működik, fűtés rendben.");
        await Saved(Post(b, "BejarasMent", ("UzemBejar.Id_bejaras", "0"), ("UzemBejar.Fi_uzem", plant.ToString()), ("UzemBejar.Datum", "2026-05-04"), ("UzemBejar.Szoveg", Convert.ToBase64String(text))));
        Assert.Equal("", Value(await Post(b, "IsUzembejarListEmpty", ("Ertek", (await Encrypt(b, plant))[0]))));
        // The list shows the same Hungarian text as was encoded, accented letters included, so the
        // stored bytes are read back with the same code page.
        Assert.Equal("2026.05.04.|Őrlőüzem bejárása: porelszívás működik, fűtés rendben.", Cells(await Post(b, "UzemBejarasList", ("Id_uzem", plant.ToString()))));
        Assert.Contains("name=\"UzemBejar.Datum\" value=\"2026-05-04\"", await Post(b, "UzemBejarasEdit", ("Id_uzem", plant.ToString())));
    }
}
