/*
 * Runs the prescription page end to end against a database of its own and checks the HTML, JSON
 * and rows its handlers produce. ReceptWebFactory drops that database and starts the program,
 * which must create the tables before the hand-written drug list and PUPHAX rows go in. Each test
 * then uses SignedIn to create a staff member, a patient and a visit, and gets back a Session that
 * posts named handlers with the page it loaded. Form and With turn a returned partial's form back
 * into fields to post. Sql and Scalar read and write the database directly, outside the program.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Elojegyzes.Data;
using Elojegyzes.PostgresStandIn;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;

namespace Elojegyzes.Tests;

/// <summary>
/// The program as WebFactory starts it, on a database of its own (ELOJEGYZES_WEBTEST_DB's name +
/// "_recept", dropped first), with a small drug list loaded by hand: three drugs (two of them
/// amlodipine, one equivalence group and one normative fixed-price group) and the PUPHAX tables of
/// the metformin one (two subsidy categories, each with its EU point and BNO code, the first EU point
/// needing a specialist).
/// </summary>
public class ReceptWebFactory : WebFactory, IAsyncLifetime
{
    /// <summary>
    /// The base connection string with only its database name changed, so if the base database is
    /// elo_test this points at elo_test_recept on the same server with the same credentials.
    /// </summary>
    public static readonly string Db = new NpgsqlConnectionStringBuilder(ConnectionString)
        { Database = new NpgsqlConnectionStringBuilder(ConnectionString).Database + "_recept" }.ConnectionString;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        // The base settings are applied first so that the three settings below override them; all
        // three point at the test database, so both the program's data and its log writes stay out
        // of the shared test database.
        base.ConfigureWebHost(builder);
        builder.UseSetting("ConnectionStrings:DefaultConnection", Db);
        builder.UseSetting("ConnectionStrings:LogConnection", Db);
        builder.UseSetting("DbLogger:ConnectionString", Db);
    }

    /// <summary>
    /// The order matters: the database is dropped, the host is started, and only then is data
    /// inserted, because the inserts need the tables to exist.
    /// </summary>
    async Task IAsyncLifetime.InitializeAsync()
    {
        // Dropping the database first means rows left by an earlier run cannot change the counts
        // the tests check.
        using (var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(Db).Options as DbContextOptions<EloDbContext>))
            await db.Database.EnsureDeletedAsync();
        // Reading Services builds and starts the host, on the database that was just dropped.
        _ = Services;
        // The _bno ids are what the tests check as diagnosis codes, for example E11 is id 2. Both
        // amlodipine drugs share egyenid 555 and norm_fixid 77, and only metformin has euem_fixid
        // and euem_szaz. setval moves the sequence past the hand-written ids. Metformin's two
        // categories link to EU points 101 (point 12, 70 %) and 102 (point 13, 90 %). Point 101's
        // indications are inserted with ndx 2 before ndx 1, so the expected text only comes out if
        // they are ordered by ndx. Only point 101 has a puphax_eujoghozzar row.
        await Sql("""
            INSERT INTO _bno (id_bno, fi_bnofa, bnokod, bnonev, bnoerv, alsokorhat, felsokorhat) VALUES
             (1, 0, 'I10', 'Essentialis (primaer) hypertonia', 'I', 0, 120),
             (2, 0, 'E11', 'Nem inzulin-dependens cukorbetegség', 'I', 0, 120),
             (3, 0, 'E1190', 'Nem inzulin-dependens cukorbetegség szövődmény nélkül', 'I', 0, 120);
            INSERT INTO pupha_gyogysz (id_gyogysz, id, oep_ttt, oep_nev, oep_ksz, hatoanyag, oep_atc, adagmod, gyforma, egyenid, norm_fixid, euem_fixid,
               oep_fab, norm_szaz, euem_szaz, oep_jc1, oep_jc2, oep_jc5, erv, forgalomban, tipus, kisz_menny) VALUES
             (1001, 1, '201234', 'AMLODIPIN TEVA 5 MG TABLETTA', '30x', 'amlodipine', 'C08CA01', 'orális', 'tabletta', 555, 77, NULL, 1200, 55, NULL, 'I', 'I', 'N', 'I', 1, 'G', 30),
             (1002, 2, '201235', 'NORVASC 5 MG TABLETTA', '30x', 'amlodipine', 'C08CA01', 'orális', 'tabletta', 555, 77, NULL, 1500, 55, NULL, 'I', 'I', 'N', 'I', 1, 'G', 30),
             (1003, 3, '301111', 'METFORMIN SANDOZ 500 MG FILMTABLETTA', '60x', 'metformin', 'A10BA02', 'orális', 'filmtabletta', 777, NULL, 88, 900, NULL, 70, 'I', 'N', 'I', 'I', 1, 'G', 60);
            SELECT setval('pupha_gyogysz_seq', 2000);
            INSERT INTO puphax_kihirdetes (id, erv_datum) VALUES ('1', '2025.01.01');
            INSERT INTO puphax_termek (id, ttt, nev, erv_kezd) VALUES ('T1', '201234', 'AMLODIPIN TEVA', '2024.01.01'), ('T3', '301111', 'METFORMIN SANDOZ', '2024.01.01');
            INSERT INTO puphax_tamalap (id, termek_id, erv_kezd) VALUES ('TA1', 'T1', '2024.01.01'), ('TA3', 'T3', '2024.01.01');
            INSERT INTO puphax_kategtam (id, tamalap_id, kategoria, tamszaz) VALUES ('K1', 'TA1', 'NORMATIV', '55'), ('K3A', 'TA3', 'EUEMELT', '70'), ('K3B', 'TA3', 'EUKIEMELT', '90');
            INSERT INTO puphax_euhozzar (kategtam_id, eupont_id) VALUES ('K3A', '101'), ('K3B', '102');
            INSERT INTO puphax_eupontok (id, pontszam, feliras) VALUES ('101', '12', 'Szakorvos'), ('102', '13', 'Szakorvos');
            INSERT INTO puphax_euindikaciok (id, eupont_id, ndx, leiras) VALUES ('I2', '101', '2', 'diétával nem kezelhető.'), ('I1', '101', '1', '2-es típusú diabetes,'), ('I3', '102', '1', 'Szövődményes diabetes.');
            INSERT INTO puphax_bnohozzar (eupont_id, bno_id) VALUES ('101', 'B1'), ('102', 'B2');
            INSERT INTO puphax_bnokodok (id, kod, leiras) VALUES ('B1', 'E11', 'Nem inzulin-dependens cukorbetegség'), ('B2', 'E1190', 'Szövődmény nélkül');
            INSERT INTO puphax_eujoghozzar (eupont_id, id, szakv_id) VALUES ('101', 1, '0107');
            """);
    }

    /// <summary>
    /// Nothing is cleaned up here; the next run drops the database in InitializeAsync.
    /// </summary>
    Task IAsyncLifetime.DisposeAsync() => Task.CompletedTask;

    public static async Task Sql(string sql, params (string, object)[] args)
    {
        await using var conn = new NpgsqlConnection(Db);
        await conn.OpenAsync();
        await using var cmd = new NpgsqlCommand(sql, conn);
        foreach (var (name, value) in args) cmd.Parameters.AddWithValue(name, value);
        await cmd.ExecuteNonQueryAsync();
    }

    /// <summary>
    /// Returns the first column of the first row, or null when there is no row. PostgreSQL returns
    /// count(*) as bigint, which Npgsql gives as long, so the callers compare against 1L and 0L.
    /// </summary>
    public static async Task<object> Scalar(string sql, params (string, object)[] args)
    {
        await using var conn = new NpgsqlConnection(Db);
        await conn.OpenAsync();
        await using var cmd = new NpgsqlCommand(sql, conn);
        foreach (var (name, value) in args) cmd.Parameters.AddWithValue(name, value);
        return await cmd.ExecuteScalarAsync();
    }
}

/// <summary>
/// Prescriptions on /FESZ/Recept/Recept with the local PUPHAX tables (UseLocalPuphax = I):
/// search (name, substitutes, support group), drug data and dosage, BNO codes and EU points, save,
/// specialist opinion, print with Code 128 barcodes, earlier prescriptions and writing one again,
/// magistral formulas. Each test signs in as its own staff member with a visit of its own patient,
/// made by hand (the visit page is the FESZ visit workspace's).
/// </summary>
public class ReceptTests(ReceptWebFactory web) : IClassFixture<ReceptWebFactory>
{
    /// <summary>
    /// Shared by every test in the class and incremented atomically, so each test gets its own
    /// patient id starting at 101. The same number is used as the visit's id.
    /// </summary>
    static int next = 100;

    /// <summary>A signed-in prescriber on the prescription page of a new patient's visit.</summary>
    sealed class Session(HttpClient browser, string page, decimal unit, int patient)
    {
        public HttpClient Browser = browser;
        /// <summary>
        /// The HTML of the loaded page, which PostForm receives with every handler post.
        /// </summary>
        public string Page = page;
        public decimal Unit = unit;
        public int Patient = patient;
        /// <summary>
        /// The patient id is used as both beteg and esemeny because SignedIn gives the visit the
        /// patient's id.
        /// </summary>
        public string Url => $"/FESZ/Recept/Recept?beteg={Patient}&esemeny={Patient}";

        /// <summary>
        /// Every handler is posted to the same page, selected by ?handler=. The status code is
        /// checked here, so a failed handler fails the test at the call that caused it.
        /// </summary>
        public async Task<string> Post(string handler, params (string, string)[] fields)
        {
            var r = await WebSignInTests.PostForm(Browser, "/FESZ/Recept/Recept?handler=" + handler, Page, fields);
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            return await r.Content.ReadAsStringAsync();
        }

        /// <summary>The drug's data as GyogyszerAdatok answers them, as SelectedDrug.* fields (as recept.js posts them).</summary>
        public async Task<(string, string)[]> Drug(string ttt, string id = "")
        {
            // The details are fetched in the same way as for the popup, but with popup set to
            // false, and the JSON object is read.
            using var doc = JsonDocument.Parse(await Post("GyogyszerAdatok", ("gyInfoPop.DrugTTT", ttt), ("gyInfoPop.DrugId", id), ("gyInfoPop.popup", "false")));
            // Only string and number properties are kept; null, boolean, object and array values
            // are dropped. A property "X":"abc" becomes the field ("SelectedDrug.X", "abc").
            return doc.RootElement.EnumerateObject()
                .Where(p => p.Value.ValueKind is JsonValueKind.String or JsonValueKind.Number)
                .Select(p => ("SelectedDrug." + p.Name, p.Value.ToString())).ToArray();
        }
    }

    /// <summary>
    /// The staff member and the unit are created first, then the patient and the visit in that
    /// unit, then the sign-in, and only then is the page loaded. The page needs all of these to
    /// answer with 200.
    /// </summary>
    async Task<Session> SignedIn(string user, params string[] rights)
    {
        decimal unit = await web.StaffAsync(user, "Rendelő " + user, rights);
        // The counter is unique across parallel tests, so patients and visits never collide.
        int patient = Interlocked.Increment(ref next);
        // The visit's naplo is 'N-' followed by the id. The print and specialist-opinion tests
        // look for exactly this text.
        await ReceptWebFactory.Sql("""
            INSERT INTO beteg (id_beteg, betegnev, szuldat, taj, varos, cim, fi_felvivo, fi_kezelo, moddatum) VALUES (@p, @nev, '1980-05-06', '123456788', 'Budapest', 'Fő utca 1.', 0, 0, now());
            INSERT INTO history (id_history, fi_beteg, fi_egyseg, fi_felvivo, erkezesido, fi_kezelo, moddatum, naplo) VALUES (@p, @p, @u, 0, now(), 0, now(), 'N-' || @p);
            """, ("p", patient), ("nev", "Beteg " + user), ("u", unit));
        var browser = web.Browser();
        await WebSignInTests.SignInWithUnit(browser, user, unit);
        // The Session is created with an empty page because its Url, which needs the patient, is
        // used to load the page.
        var s = new Session(browser, "", unit, patient);
        var page = await browser.GetAsync(s.Url);
        // Staff without the right would be redirected here instead (see the last test).
        Assert.Equal(HttpStatusCode.OK, page.StatusCode);
        s.Page = await page.Content.ReadAsStringAsync();
        return s;
    }

    /// <summary>The form fields of a returned partial's form (inputs, the selected option, textareas).</summary>
    static List<(string, string)> Form(string html, string id)
    {
        // Takes the text from the form's opening tag up to the first closing form tag after it. If
        // the partial has no form with that id, the test fails.
        string f = Regex.Match(html, $"<form id=\"{id}\".*?</form>", RegexOptions.Singleline).Value;
        Assert.NotEqual("", f);
        // Matches only inputs whose attributes come in this order: type, an optional min or step,
        // name, an optional id, then value. Inputs written any other way are skipped without
        // notice. Values are HTML-decoded, so posting them back sends the original text.
        var fields = Regex.Matches(f, "<input type=\"[a-z]+\" (?:min=\"[^\"]*\" |step=\"[^\"]*\" )?name=\"([^\"]+)\"(?: id=\"[^\"]*\")? value=\"([^\"]*)\"")
            .Select(m => (m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value))).ToList();
        foreach (Match sel in Regex.Matches(f, "<select name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            // The option marked selected is used, or the first option if none is marked. A select
            // with no options makes opts[0] throw.
            var opts = Regex.Matches(sel.Groups[2].Value, "<option value=\"([^\"]*)\"( selected=\"selected\")?");
            fields.Add((sel.Groups[1].Value, (opts.FirstOrDefault(o => o.Groups[2].Success) ?? opts[0]).Groups[1].Value));
        }
        // The textarea content is decoded as the browser would submit it, keeping its newlines.
        foreach (Match t in Regex.Matches(f, "<textarea name=\"([^\"]+)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            fields.Add((t.Groups[1].Value, WebUtility.HtmlDecode(t.Groups[2].Value)));
        return fields;
    }

    /// <summary>
    /// Every field whose name appears in changes is removed, even if the form has it more than
    /// once, and then the changes are appended. For example, (A,1),(B,2) with changes (B,5),(C,3)
    /// gives (A,1),(B,5),(C,3).
    /// </summary>
    static (string, string)[] With(List<(string, string)> form, params (string, string)[] changes) =>
        form.Where(f => !changes.Any(c => c.Item1 == f.Item1)).Concat(changes).ToArray();

    /// <summary>
    /// The JSON handlers answer with an object whose "value" is a string. If that property is
    /// missing or is not a string, this throws.
    /// </summary>
    static string Value(string json) => JsonDocument.Parse(json).RootElement.GetProperty("value").GetString();

    /// <summary>The dosage form of a chosen drug (KivalasztottGyogyszer), as GyogyszValaszt in recept.js asks for it.</summary>
    static async Task<string> Choose(Session s, string ttt) =>
        await s.Post("KivalasztottGyogyszer", (await s.Drug(ttt)).Concat(new[] {
            ("GyValasztSzakv.DrugTTT", ttt), ("GyValasztSzakv.BetegId", s.Patient.ToString()), ("GyValasztSzakv.EsemId", s.Patient.ToString()),
            ("gyValaszt.DrugTTT", ttt) }).ToArray());

    /// <summary>
    /// Always prescribes metformin (TTT 301111). It first gets the dosage form for the drug, then
    /// saves that form with the given changes.
    /// </summary>
    static async Task<string> Save(Session s, string adagol, params (string, string)[] changes)
    {
        string form = await Choose(s, "301111");
        // The dosage text is appended last, so it replaces any Adagolas value in the form or in
        // changes. The returned value is expected to be "*" followed by the new id.
        return Value(await s.Post("SaveRecept", With(Form(form, "receptForm"), changes.Append(("saveRecord.Adagolas", adagol)).ToArray())));
    }

    /// <summary>
    /// Returns the trimmed first cell of each row with that class, in the order of the page.
    /// </summary>
    static string[] Names(string html, string rowClass) =>
        Regex.Matches(html, $"<tr class=\"{rowClass}\"[^>]*>\\s*<td>([^<]*)</td>").Select(m => m.Groups[1].Value.Trim()).ToArray();

    [Fact]
    public async Task DrugsAreFoundByNameSubstanceSubstituteAndSupportGroup()
    {
        var s = await SignedIn("keresoorvos", "ReceptPage");
        string kereso = await s.Post("Kereso");
        // The version shown is the erv_datum loaded into puphax_kihirdetes.
        Assert.Contains("<span id=\"puphaxVerzio\">2025.01.01</span>", kereso);
        // Sends the name fragment, the substance fragment and the pretence, with the other two
        // criteria fixed.
        async Task<string> Search(string name, string substance, string pretence = "M") =>
            await s.Post("GyogyszLista", ("Criteria.DrugFraction", name), ("Criteria.ATCFraction", substance), ("Criteria.Pretence", pretence),
                ("Criteria.PublicMedicine", "M"), ("Criteria.IsAvailable", "I"));

        Assert.Equal(new[] { "NORVASC 5 MG TABLETTA" }, Names(await Search("NORV", ""), "gyogyszSor"));
        // Both drugs with the amlodipine substance are found. They are sorted because the test
        // does not depend on the order of the rows.
        Assert.Equal(new[] { "AMLODIPIN TEVA 5 MG TABLETTA", "NORVASC 5 MG TABLETTA" }, Names(await Search("", "amlodipine"), "gyogyszSor").Order());
        // The name field also matches a TTT code.
        Assert.Equal(new[] { "METFORMIN SANDOZ 500 MG FILMTABLETTA" }, Names(await Search("301111", ""), "gyogyszSor"));
        // With this pretence only metformin is found, the only drug with the euem_ columns set.
        Assert.Equal(new[] { "METFORMIN SANDOZ 500 MG FILMTABLETTA" }, Names(await Search("", "", "Eü_emelt"), "gyogyszSor"));
        Assert.Contains("Nincs a feltételeknek megfelelő gyógyszer!", await Search("ASPIRIN", ""));

        // The substitutes of Norvasc (its equivalence group) and the drugs of Amlodipin Teva's fixed-price group.
        string helyett = await s.Post("GetHelyettesith", ("GetStringThreeRec.Ertek1", "555"), ("GetStringThreeRec.Ertek2", "NORVASC"),
            ("GetStringThreeRec.Ertek3", ""), ("HelyettesithList.ValasztottGyNeve", "NORVASC"), ("gyInfoPop.popup", "false"));
        // Equivalence group 555 lists both amlodipine drugs, the chosen drug included.
        Assert.Equal(new[] { "AMLODIPIN TEVA 5 MG TABLETTA", "NORVASC 5 MG TABLETTA" }, Names(helyett, "csoportSor").Order());
        // 77 is the norm_fixid both amlodipine drugs share.
        string csoport = await s.Post("GetTamCsoport", ("GetStringThreeRec.Ertek1", "77"), ("GetStringThreeRec.Ertek2", "1"),
            ("GetStringThreeRec.Ertek3", "AMLODIPIN"), ("TamcsoportList.ValasztottGyNeve", "AMLODIPIN"), ("gyInfoPop.popup", "false"));
        Assert.Equal(2, Names(csoport, "csoportSor").Length);
    }

    [Fact]
    public async Task DrugDataBnoCodesAndEuPointsComeFromTheLocalPuphaxTables()
    {
        var s = await SignedIn("adatorvos", "ReceptPage");
        // The info table shows metformin's euem_szaz of 70 with two decimals.
        string info = await s.Post("KivalasztottGyogyszerInfo", (await s.Drug("301111")).Append(("gyInfoPop.popup", "false")).ToArray());
        Assert.Contains("<tr><th>Eü. emelt támogatás</th><td>70.00 %</td></tr>", info);

        string form = await Choose(s, "301111");
        // Only metformin's TTT has an EU point with a specialist row, so only its form offers a
        // new specialist opinion.
        Assert.Contains("id=\"szakvLetrehozBtn\"", form); // its EU point 12 needs a specialist
        Assert.DoesNotContain("id=\"szakvLetrehozBtn\"", await Choose(s, "201234"));

        // The BNO codes come through the drug's EU points 101 and 102, in that order.
        string bno = await s.Post("GyogyszBno", ("gyValaszt.DrugTTT", "301111"));
        Assert.Equal(new[] { "E11", "E1190" }, Names(bno, "bnoSor"));
        string eu = await s.Post("GyogyszEupontok", ("gyValaszt.DrugTTT", "301111"));
        // Reads the first, third and fourth cells of each EU point row and skips the second.
        var points = Regex.Matches(eu, "<tr class=\"eupontSor\">\\s*<td>([^<]*)</td>\\s*<td>[^<]*</td>\\s*<td>([^<]*)</td>\\s*<td>([^<]*)</td>")
            .Select(m => $"{m.Groups[1].Value}|{m.Groups[2].Value}|{m.Groups[3].Value}").ToArray();
        // Point 12's two indications are joined in ndx order, not in the order they were inserted,
        // and each point carries its category's percentage: 70 for EUEMELT and 90 for EUKIEMELT.
        Assert.Equal(new[] { "12|2-es típusú diabetes, diétával nem kezelhető.|70", "13|Szövődményes diabetes.|90" }, points);
        Assert.Contains("A gyógyszerhez nincs EU pont!", await s.Post("GyogyszEupontok", ("gyValaszt.DrugTTT", "201234")));
    }

    [Fact]
    public async Task APrescriptionIsSavedAndPrintedWithItsBarcode()
    {
        var s = await SignedIn("felirorvos", "ReceptPage");
        string saved = await Save(s, "naponta 2x1 tabletta", ("saveRecord.BnoKod", "E11"), ("saveRecord.FelirtMennyiseg", "2"),
            ("saveRecord.Jogcim", "6"), ("saveRecord.KiszerelesMennyisegEgyseg", "O"), ("saveRecord.Helyettesitheto", "I"));
        Assert.StartsWith("*", saved);
        // The leading star is removed, leaving the new gyfel_oep id.
        string id = saved[1..];
        // Finds the row by id and by the values sent (dosage, BNO code, quantity 2). It must
        // belong to the visit, whose id equals the patient's.
        Assert.Equal(s.Patient, Convert.ToInt32(await ReceptWebFactory.Scalar("SELECT fi_history FROM gyfel_oep WHERE id_gyfel_oep = @i AND dozis = 'naponta 2x1 tabletta' AND bnokod = 'E11' AND dbszam = 2", ("i", decimal.Parse(id)))));
        // The prescription's BNO code became a diagnosis of the visit.
        Assert.Equal(1L, await ReceptWebFactory.Scalar("SELECT count(*) FROM diagnozis WHERE fi_history = @h AND diagkod = 2", ("h", (decimal)s.Patient)));

        // Printing needs the patient, the unit and the prescription id together.
        string print = await s.Post("RecNyomtatas", ("recNyomtRec.beteg", s.Patient.ToString()), ("recNyomtRec.egyseg", s.Unit.ToString()), ("recNyomtRec.gyfelid", id));
        // The patient name SignedIn gave this staff member's patient.
        Assert.Contains($">Beteg {"felirorvos"}</text>", print);
        // The quantity of 2 appears both as a numeral and in words.
        Assert.Contains(">Tabl. orig  2: No II. (Duas)</text>", print);
        Assert.Contains(">D.S.: naponta 2x1 tabletta</text>", print);
        // The visit's naplo written by SignedIn.
        Assert.Contains($">N-{s.Patient}</text>", print);
        Assert.Contains("__prop=\"Eükiem\"", print);
        // The extra code of a paper prescription is a Code 128 barcode drawn in SVG.
        Assert.Matches("<svg width=\"[0-9.]+mm\" height=\"10mm\"[^>]*y=\"190.75mm\"", print);
        // More than 20 rect elements means that bars were actually drawn.
        Assert.True(Regex.Matches(print, "<rect ").Count > 20);
        // Printing marks the row as printed.
        Assert.NotNull(await ReceptWebFactory.Scalar("SELECT nyomtatva FROM gyfel_oep WHERE id_gyfel_oep = @i", ("i", decimal.Parse(id))));

        // Another patient's prescription is not printed.
        Assert.Contains("Nincs nyomtatható recept!", await s.Post("RecNyomtatas", ("recNyomtRec.beteg", "1"), ("recNyomtRec.egyseg", s.Unit.ToString()), ("recNyomtRec.gyfelid", id)));
    }

    [Fact]
    public async Task AnEarlierPrescriptionIsWrittenAgainFromTheList()
    {
        // Before anything is saved, the visit has no earlier prescription.
        var s = await SignedIn("ujraorvos", "ReceptPage");
        Assert.Contains("Nincs korábbi recept!", await s.Post("Receptek", ("getNumberTwoRec.Ertek1", s.Patient.ToString()), ("getNumberTwoRec.Ertek2", s.Patient.ToString())));
        string first = (await Save(s, "este 1 tabletta", ("saveRecord.BnoKod", "E11"), ("saveRecord.Jogcim", "6"), ("saveRecord.FelirtMennyiseg", "3")))[1..];

        string list = await s.Post("Receptek", ("getNumberTwoRec.Ertek1", s.Patient.ToString()), ("getNumberTwoRec.Ertek2", s.Patient.ToString()));
        // The data attributes that the list gives each row for writing it again.
        var row = Regex.Match(list, "data-id=\"([0-9]+)\"\\s*data-ttt=\"([^\"]*)\"\\s*data-drugid=\"([0-9]+)\"");
        // The first row of the list is the prescription saved above.
        Assert.Equal(first, row.Groups[1].Value);
        await WebSignInTests.AssertReferencedFilesAnswer(s.Browser, list);

        // The TTT is trimmed before it is used as the key for the drug data. The earlier
        // prescription's id, the patient, the unit and the TTT are sent with it.
        string again = await s.Post("ReceptUjraFelir", (await s.Drug(row.Groups[2].Value.Trim(), row.Groups[3].Value)).Concat(new[] {
            ("getNNNSRec.Ertek1", first), ("getNNNSRec.Ertek2", s.Patient.ToString()), ("getNNNSRec.Ertek3", s.Unit.ToString()), ("getNNNSRec.Ertek4", "301111") }).ToArray());
        var form = Form(again, "receptForm");
        // The form comes back filled with the earlier prescription's dosage, BNO code, quantity
        // and jogcim.
        Assert.Contains(("saveRecord.Adagolas", "este 1 tabletta"), form);
        Assert.Contains(("saveRecord.BnoKod", "E11"), form);
        Assert.Contains(("saveRecord.FelirtMennyiseg", "3"), form);
        Assert.Contains(("saveRecord.Jogcim", "6"), form);
        // Posting the filled form unchanged saves a new prescription instead of updating the old
        // one, so a different id comes back.
        string second = Value(await s.Post("SaveRecept", form.ToArray()));
        Assert.StartsWith("*", second);
        Assert.NotEqual(first, second[1..]);
        // Both rows exist, with the same dosage and quantity.
        Assert.Equal(2L, await ReceptWebFactory.Scalar("SELECT count(*) FROM gyfel_oep WHERE fi_beteg = @p AND dozis = 'este 1 tabletta' AND dbszam = 3", ("p", (decimal)s.Patient)));
    }

    [Fact]
    public async Task TheServicesPopupMessageIsShownOnceBySiteJs()
    {
        var s = await SignedIn("uzenetorvos", "ReceptPage");
        // Id 999999 is not a prescription, so printing fails and the message is also sent as a
        // cookie.
        var print = await WebSignInTests.PostForm(s.Browser, "/FESZ/Recept/Recept?handler=RecNyomtatas", s.Page,
            ("recNyomtRec.beteg", s.Patient.ToString()), ("recNyomtRec.egyseg", s.Unit.ToString()), ("recNyomtRec.gyfelid", "999999"));
        Assert.Contains("Nincs nyomtatható recept!", await print.Content.ReadAsStringAsync());
        // Only the popmessage name=value pair is kept; its attributes are dropped.
        string cookie = print.Headers.GetValues("Set-Cookie").Single(c => c.StartsWith("popmessage=")).Split(';')[0];

        // site.js in node with a minimal document: the handler post answers with the cookie, then the next page loads.
        const string harness = """
            const jar = {}, shown = [];
            global.document = {
              get cookie() { return Object.entries(jar).map(([k, v]) => k + "=" + v).join("; "); },
              set cookie(c) { const kv = c.split(";")[0], i = kv.indexOf("="); if (/max-age=0/.test(c)) delete jar[kv.slice(0, i)]; else jar[kv.slice(0, i)] = kv.slice(i + 1); },
              querySelector: () => null, getElementById: () => null, addEventListener: () => {},
              createElement: () => ({ parts: [], setAttribute() {}, appendChild(c) { this.parts.push(c.textContent); } }),
              body: { appendChild: b => shown.push(b.parts.join("|")) }
            };
            global.window = { location: { pathname: "/FESZ/Recept/Recept" }, setInterval() {} };
            global.fetch = () => { document.cookie = process.argv[2]; return Promise.resolve({ status: 200 }); };
            const load = () => require("vm").runInThisContext(require("fs").readFileSync(process.argv[1], "utf8"));
            load();
            window.Elo.post("RecNyomtatas", {}).then(() => { load(); console.log(JSON.stringify(shown)); });
            """;
        // With -e, node puts the arguments after the script at process.argv[1] and [2]. So the
        // harness reads the served site.js path as argv[1] and the cookie as argv[2]. It loads
        // site.js, posts with a fetch that sets the cookie, and then loads site.js again as the
        // next page would. It records the text of every element appended to the body and joins it
        // with |.
        var node = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("node", ["-e", harness,
            Path.Combine(web.Services.GetRequiredService<IWebHostEnvironment>().WebRootPath, "js", "site.js"), cookie]) { RedirectStandardOutput = true });
        string output = await node.StandardOutput.ReadToEndAsync();
        await node.WaitForExitAsync();
        // Exactly one popup is recorded over the post and the following page load, with the title,
        // the message and the button text.
        Assert.Equal("[\"Üzenet!|Nem azonosítható be a felírt recept!|OK\"]", output.Trim());
    }

    [Fact]
    public async Task ASpecialistOpinionIsMadeForThePrescribedDrug()
    {
        var s = await SignedIn("szakorvos", "ReceptPage");
        // The prescription is saved first, so the visit has E11 as a diagnosis.
        await Save(s, "naponta 2x1", ("saveRecord.BnoKod", "E11"));
        (string, string)[] drug = { ("GyValasztSzakv.DrugTTT", "301111"), ("GyValasztSzakv.BetegId", s.Patient.ToString()), ("GyValasztSzakv.EsemId", s.Patient.ToString()),
            ("GyValasztSzakv.Adagol", "naponta 2x1"), ("GyValasztSzakv.BNO", "E11"), ("gyValaszt.DrugTTT", "301111") };
        string opinion = await s.Post("SzakvLetrehoz", drug);
        Assert.Contains($"<td id=\"szakvNaploszam\">N-{s.Patient}</td>", opinion);
        // The drug has two EU points, so the form asks for one to be chosen.
        Assert.Contains("EuIndSelectSzakv()", opinion); // two EU points: one is chosen
        // The visit's diagnosis (from the saved prescription) is marked among the drug's BNO codes.
        string bno = await s.Post("BnoSzakvhoz", drug);
        // The sajat class marks the BNO code that is also the visit's diagnosis; the other code
        // has no such mark.
        Assert.Matches("<tr class=\"szakvBnoSor sajat\">\\s*<td>E11</td>", bno);
        Assert.Matches("<tr class=\"szakvBnoSor\">\\s*<td>E1190</td>", bno);
        // The option's value is the eupont id (101) and its text begins with the point number
        // (12).
        Assert.Contains("<option value=\"101\">12", await s.Post("EuIndSelectSzakv", ("gyValaszt.DrugTTT", "301111")));
        await ReceptWebFactory.Sql("INSERT INTO kezelo (belepokod, kezelonev, aktivkezelo, moddatum, kezelooldalavb) VALUES ('54321', 'Dr. Pecsét Olga', 'I', now(), 0)");
        // The stamp lookup finds the staff member by name and answers with their belepokod.
        Assert.Equal("54321", Value(await s.Post("SzakvOrvosPecset", ("Szoveg.Ertek", "Dr. Pecsét Olga"))));

        // The opinion's own form, plus the visit, the patient and the chosen EU point, which are
        // not part of it.
        var form = Form(opinion, "szakvForm").Concat(new[] { ("SzakvelMentes.EsemId", s.Patient.ToString()), ("SzakvelMentes.BetegId", s.Patient.ToString()),
            ("SzakvelMentes.Fi_Eupontok", "101") }).ToList();
        // Q99 is not in _bno, so the opinion is not saved.
        Assert.Equal("Nem sikerült a mentés.", Value(await s.Post("SaveSzakvelemeny", With(form, ("SzakvelMentes.Bno", "Q99"), ("SzakvelMentes.Pecset", "54321")))));
        // An empty value means the opinion was saved.
        Assert.Equal("", Value(await s.Post("SaveSzakvelemeny", With(form, ("SzakvelMentes.Pecset", "54321")))));
        // Checks the saved row: diagnosis 2 is E11, EU point 101, drug 1003 is metformin, a
        // positive sorszam, and the doctor whose belepokod was given as the stamp.
        Assert.Equal(1L, await ReceptWebFactory.Scalar("""
            SELECT count(*) FROM szakvelemeny s JOIN kezelo k ON k.id_kezelo = s.fi_kezelo
            WHERE s.fi_beteg = @p AND s.fi_history = @p AND s.fi_bno = 2 AND s.fi_eupontok = 101 AND s.fi_pupha_gyogysz = 1003 AND s.sorszam > 0 AND k.belepokod = '54321'
            """, ("p", (decimal)s.Patient)));
    }

    [Fact]
    public async Task AMagistralFormulaIsMadeEditedAndPrescribed()
    {
        var s = await SignedIn("magiorvos", "ReceptPage");
        // MagiRecept answers with an empty formula form, and an empty value from SaveMag means it
        // was saved.
        var form = Form(await s.Post("MagiRecept"), "magiForm");
        Assert.Equal("", Value(await s.Post("SaveMag", With(form, ("magiRec.GyogyszNev", "Szalicilos kenőcs"), ("magiRec.MagiLeiras", "Rp. Acidi salicylici 2,0\nVaselini albi ad 100,0")))));

        string found = await s.Post("GyogyszLista", ("Criteria.DrugFraction", "Szalicilos"), ("Criteria.Pretence", "M"), ("Criteria.PublicMedicine", "M"), ("Criteria.IsAvailable", "I"));
        // The formula's id is taken from the MagiReceptUpd call in its row of the search results.
        string id = Regex.Match(found, "MagiReceptUpd\\('([0-9]+)'\\)").Groups[1].Value;
        form = Form(await s.Post("MagiReceptUpd", ("idClass.Id", id)), "magiForm");
        Assert.Contains(("magiRec.MagiLeiras", "Rp. Acidi salicylici 2,0\nVaselini albi ad 100,0"), form);
        // Saving the loaded form again changes the recipe of the same formula.
        Assert.Equal("", Value(await s.Post("SaveMag", With(form, ("magiRec.MagiLeiras", "Rp. Acidi salicylici 3,0\nVaselini albi ad 100,0\nM.f. ung.")))));
        Assert.Contains(("magiRec.MagiLeiras", "Rp. Acidi salicylici 3,0\nVaselini albi ad 100,0\nM.f. ung."), Form(await s.Post("MagiReceptUpd", ("idClass.Id", id)), "magiForm"));
        // Exactly one magistral row has this name, so the edit changed the row instead of adding a
        // second one.
        Assert.Equal(1L, await ReceptWebFactory.Scalar("SELECT count(*) FROM pupha_gyogysz WHERE oep_nev = 'Szalicilos kenőcs' AND magi = 'I'"));

        // Prescribed and printed: the recipe stands on the form.
        var drug = await s.Drug("M", id);
        // A magistral formula is selected with TTT "M" together with its id.
        string adagol = await s.Post("KivalasztottGyogyszer", drug.Concat(new[] { ("GyValasztSzakv.DrugTTT", "M"), ("GyValasztSzakv.BetegId", s.Patient.ToString()),
            ("GyValasztSzakv.EsemId", s.Patient.ToString()), ("gyValaszt.DrugTTT", "M") }).ToArray());
        string saved = Value(await s.Post("SaveRecept", With(Form(adagol, "receptForm"), ("saveRecord.Adagolas", "naponta kétszer"), ("saveRecord.KiszerelesMennyisegEgyseg", "T"))));
        // The star is removed from the saved value to get the prescription id.
        string print = await s.Post("RecNyomtatas", ("recNyomtRec.beteg", s.Patient.ToString()), ("recNyomtRec.egyseg", s.Unit.ToString()), ("recNyomtRec.gyfelid", saved[1..]));
        // On the print the decimal comma is written as a dot, and each recipe line is its own
        // tspan.
        Assert.Contains(">Rp. Acidi salicylici 3.0</tspan>", print);
        Assert.Contains(">M.f. ung.</tspan>", print);
    }

    [Fact]
    public async Task StaffWithoutThePrescriptionRightIsSentHome()
    {
        // No rights are passed, so the staff member does not have ReceptPage.
        decimal unit = await web.StaffAsync("receptnelkul", "Rendelő jog nélkül");
        var browser = web.Browser();
        await WebSignInTests.SignInWithUnit(browser, "receptnelkul", unit);
        var refused = await browser.GetAsync("/FESZ/Recept/Recept?beteg=1&esemeny=1");
        Assert.Equal(HttpStatusCode.Redirect, refused.StatusCode);
        // The refused page redirects to the site root.
        Assert.Equal("/", refused.Headers.Location.OriginalString);
        string home = await browser.GetStringAsync("/");
        // The save handler is posted directly with a page that was allowed to load.
        var save = await WebSignInTests.PostForm(browser, "/FESZ/Recept/Recept?handler=SaveRecept", home, ("saveRecord.ID_GYOGYSZ", "1003"), ("saveRecord.Id_Beteg", "1"));
        // The handler answers with this fixed JSON string instead of saving.
        Assert.Equal("\"a1s2d3\"", await save.Content.ReadAsStringAsync());
        // No prescription was written for patient 1.
        Assert.Equal(0L, await ReceptWebFactory.Scalar("SELECT count(*) FROM gyfel_oep WHERE fi_beteg = 1"));
    }
}
