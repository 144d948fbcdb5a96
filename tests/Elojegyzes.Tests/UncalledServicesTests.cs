/*
 * Calls application services that no page reaches directly, each resolved from a request scope of
 * the running program, on rows each test creates in a database of its own. SignedIn makes the
 * staff member and unit with WebFactory.StaffAsync, opens a scope, builds a session from the
 * program's session store holding the staff id and unit, and hands the scope's
 * IHttpContextAccessor a context carrying that session, so services that read the signed-in user
 * from the context find it. Add saves a row and returns it with its generated key, and Blank fills
 * a positional record with defaults for "with" expressions. Each test then calls the service and
 * checks its answers or the rows it left, through the same scoped context.
 */
using Elojegyzes.Bll.Services.Common;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Elojegyzes.PostgresStandIn;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Session;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;

namespace Elojegyzes.Tests;

/// <summary>
/// The program on a database of its own (the web test database's name + "_svc"), dropped first.
/// </summary>
public class UncalledServicesFactory : WebFactory, IAsyncLifetime
{
    /// <summary>
    /// The base test database name with "_svc" appended, on the same server with the same
    /// credentials.
    /// </summary>
    public static readonly string Database = new NpgsqlConnectionStringBuilder(ConnectionString)
        { Database = new NpgsqlConnectionStringBuilder(ConnectionString).Database + "_svc" }.ConnectionString;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        // Data, log and DbLogger connections all go to the own database.
        builder.UseSetting("ConnectionStrings:DefaultConnection", Database);
        builder.UseSetting("ConnectionStrings:LogConnection", Database);
        builder.UseSetting("DbLogger:ConnectionString", Database);
    }

    /// <summary>
    /// The class lists IAsyncLifetime itself, so xUnit calls this public method, which hides the
    /// inherited one: it drops the previous run's database and only then starts the host by reading
    /// Services.
    /// </summary>
    public new async Task InitializeAsync()
    {
        using var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(Database).Options as DbContextOptions<EloDbContext>);
        await db.Database.EnsureDeletedAsync();
        _ = Services;
    }
}

/// <summary>
/// The service groups no page calls, run through the program's own services (each
/// resolved from a request scope of the program, with an HttpContext whose session, from the
/// program's session store, holds a signed-in staff member and unit, as sign-in leaves it) on data
/// each test makes.
/// </summary>
[Collection("web")]
public class UncalledServicesTests(UncalledServicesFactory web) : IClassFixture<UncalledServicesFactory>
{
    /// <summary>
    /// Owns the request scope, and disposing the record disposes the scope and the context in it;
    /// Db resolves the same scoped context every time, so rows added through Add and later queries
    /// share one change tracker.
    /// </summary>
    sealed record Staff(IServiceScope Scope, decimal Kezelo, decimal Egyseg) : IDisposable
    {
        public T Get<T>() => Scope.ServiceProvider.GetRequiredService<T>();
        public EloDbContext Db => Get<EloDbContext>();
        public void Dispose() => Scope.Dispose();
    }

    /// <summary>
    /// A staff member (WebFactory.StaffAsync) and a request scope signed in as them with their unit.
    /// Synchronous, so that the HttpContext it gives the accessor (an AsyncLocal) stays with the caller.
    /// </summary>
    Staff SignedIn(string user)
    {
        // Blocks on the task so that SignedIn can stay synchronous.
        decimal unit = web.StaffAsync(user, "Egység " + user).GetAwaiter().GetResult();
        var scope = web.Services.CreateScope();
        // The staff id StaffAsync created for the login name; Single throws unless exactly one row
        // has it.
        decimal kezelo = scope.ServiceProvider.GetRequiredService<EloDbContext>().KEZELO.Single(k => k.BELEPOKOD == user).ID_KEZELO;
        // A fresh key, a 20-minute idle timeout, a 1-minute I/O timeout, a callback that always
        // allows the session, and isNewSessionKey true, so the store starts an empty session
        // rather than loading one.
        var session = scope.ServiceProvider.GetRequiredService<ISessionStore>()
            .Create(Guid.NewGuid().ToString(), TimeSpan.FromMinutes(20), TimeSpan.FromMinutes(1), () => true, true);
        // The same keys and integer form that sign-in leaves; the decimal ids are cast to int.
        session.SetInt32("idkezelo", (int)kezelo);
        session.SetInt32("egyseg", (int)unit);
        // RequestServices is the scope, so anything resolved through the context comes from the
        // same scope as the services under test.
        var http = new DefaultHttpContext { RequestServices = scope.ServiceProvider };
        http.Features.Set<ISessionFeature>(new SessionFeature { Session = session });
        // The accessor stores the context in an AsyncLocal, which reaches code run from the
        // calling method onward.
        scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext = http;
        return new Staff(scope, kezelo, unit);
    }

    /// <summary>
    /// Saves at once so generated keys are filled in on the returned row.
    /// </summary>
    static async Task<T> Add<T>(Staff s, T row) where T : class
    {
        s.Db.Add(row);
        await s.Db.SaveChangesAsync();
        return row;
    }

    /// <summary>A positional record with every member at its default, for the tests to fill with "with".</summary>
    static T Blank<T>()
    {
        // Takes the constructor with the most parameters, the positional one rather than the
        // one-parameter copy constructor, and passes the default value for value types and null
        // for the rest; record R(int A, string B) gives new R(0, null).
        var ctor = typeof(T).GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
        return (T)ctor.Invoke(ctor.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
    }

    /// <summary>
    /// Lab and X-ray requests (DiagnosticService): an X-ray request with two examinations and a
    /// diagnosis, a lab request with a test and a test group, the patient's earlier requests, the
    /// two request sheets, and a deletion.
    /// </summary>
    [Fact]
    public async Task LabAndXRayRequestsAreSavedListedPrintedAndDeleted()
    {
        using var s = SignedIn("diagnosztika");
        var db = s.Db;
        // The X-ray unit has a JELENTOKOD, which later shows as the earlier request's Intezet.
        var rtg = await Add(s, new EGYSEG { BELSOKOD = "RTG", EGYSEGNEV = "Röntgen", AKTIVEGYSEG = "I", RENDSZERTIPUS = "R", SOURCET = "R", JELENTOKOD = "RTG01" });
        var lab = await Add(s, new EGYSEG { BELSOKOD = "LAB", EGYSEGNEV = "Labor", AKTIVEGYSEG = "I", RENDSZERTIPUS = "L", SOURCET = "L" });
        // PATID, not a generated key, identifies the patient in the calls below.
        var beteg = await Add(s, new PATIENT { PATID = 8001, NEV = "Páciens", ELONEV = "Péter", TB = "111222333", NEM = "F", SZUL_DATUM = new DateTime(1970, 3, 4) });
        await Add(s, new _NEMEK { ID_NEM = "F", NEV = "Férfi" });
        var bno = await Add(s, new _BNO { ID_BNO = 9001, BNOKOD = "J18 ", BNONEV = "Tüdőgyulladás" });
        // Two examinations of the X-ray unit, both sent in one request.
        var mellkas = await Add(s, new _EGYEDI { ID_EGYSEG = rtg.ID_EGYSEG, EGYEDI = "MKAS", EGYEDI_NEV = "Mellkas", AKTIV = "I" });
        var has = await Add(s, new _EGYEDI { ID_EGYSEG = rtg.ID_EGYSEG, EGYEDI = "HAS", EGYEDI_NEV = "Has", AKTIV = "I" });
        // A single test and a test group of the lab unit, sent together in one id list.
        var crp = await Add(s, new TEST0 { TESTID = 501, MEGNEVEZES = "CRP", FI_EGYSEG = lab.ID_EGYSEG, JELZES = "I", AKTIV = "I", EGYEDI = "I" });
        var vervetel = await Add(s, new TEST_CSOPORT { MEGNEV = "Vérkép", FI_EGYSEG = lab.ID_EGYSEG });
        var diag = s.Get<DiagnosticService>();
        // Builds a new request (id 0) for the patient from the signed-in staff member and unit to
        // the given target unit, dated a day ahead, with the given note; the other fields are
        // fixed.
        BeutaloRec Request(decimal egyseg, string megjegyzes) => new(0, 0, beteg.PATID, s.Kezelo, s.Kezelo, DateTime.Now.AddDays(1), "N", "1", egyseg, s.Egyseg, 0, "N1", DateTime.Today, megjegyzes, null, "", null, null);

        // Each save gets diagnosis ids and examination ids and answers "" when saved.
        Assert.Equal("", diag.SaveRtgBeutalo(Request(rtg.ID_EGYSEG, "Köhög két hete"), [(int)bno.ID_BNO], [(int)mellkas.ID_EGYEDI, (int)has.ID_EGYEDI], s.Kezelo));
        Assert.Equal("", diag.SaveLaborBeutalo(Request(lab.ID_EGYSEG, "Éhgyomorra"), [(int)bno.ID_BNO], [(int)crp.TESTID, (int)vervetel.ID_CSOPORT], s.Kezelo));
        // Each unit has exactly one request, so Single finds its id.
        decimal rtgId = db.VIZSKER.Single(v => v.ID_EGYSEG == rtg.ID_EGYSEG).ID_VIZSKER;
        decimal labId = db.VIZSKER.Single(v => v.ID_EGYSEG == lab.ID_EGYSEG).ID_VIZSKER;

        // Edited on a later day, the X-ray request keeps its daily number and request date.
        await db.Database.ExecuteSqlAsync($"UPDATE VIZSKER SET KERES_DATUM = {DateTime.Today.AddDays(-1)}, K_SORSZ = 41 WHERE ID_VIZSKER = {rtgId}");
        // Saving again with the request's id edits it instead of adding one.
        Assert.Equal("", diag.SaveRtgBeutalo(Request(rtg.ID_EGYSEG, "Köhög két hete") with { Id_Vizsker = rtgId }, [(int)bno.ID_BNO], [(int)mellkas.ID_EGYEDI, (int)has.ID_EGYEDI], s.Kezelo));
        var szerkesztett = await db.VIZSKER.AsNoTracking().SingleAsync(v => v.ID_VIZSKER == rtgId);
        // Both daily number and request date survive the edit.
        Assert.Equal((41m, DateTime.Today.AddDays(-1)), (szerkesztett.K_SORSZ, szerkesztett.KERES_DATUM));

        // Earlier X-ray requests of the patient: exactly one, with the unit's JELENTOKOD as
        // Intezet.
        var korabbi = await diag.KorabbiVizskers(beteg.PATID, "R");
        Assert.Equal(rtgId, Assert.Single(korabbi).Id);
        Assert.Equal("RTG01", korabbi[0].Intezet);

        var rtgLap = await diag.GetRtgKerolapAsync(rtgId);
        // The codes come as one comma-separated text in no fixed order, so they are split and
        // sorted before comparing.
        Assert.Equal(["HAS", "MKAS"], rtgLap.Vizsgalatok.Single().Vizsgalat_I_S.Split(", ").Order());
        Assert.Equal("Köhög két hete", rtgLap.VizsgMegj);
        // The diagnosis name from _BNO reaches the sheet.
        Assert.Equal("Tüdőgyulladás", rtgLap.BnoKodok.Single().BnoNev);
        var labLap = await diag.GetLaborKerolapAsync(labId);
        // The test and the group are listed together on each requested line.
        Assert.All(labLap.KertVizsgalatok, v => Assert.Equal(["CRP", "Vérkép"], v.Vizsgalat_I_S.Split(", ").Order()));
        // The second lab sheet's request date must equal the stored KERES_DATUM, read without
        // tracking.
        Assert.Equal(db.VIZSKER.AsNoTracking().Single(v => v.ID_VIZSKER == labId).KERES_DATUM, (await diag.GetLaborKeroLapAsync(beteg.PATID.ToString(), labId)).KerDatum);

        Assert.Equal(["HAS", "MKAS"], (await diag.GetRtgKeroLapAsync(beteg.PATID.ToString(), rtgId)).Vizsgalatok.Single().Vizsgalat_I_S.Split(", ").Order());
        // The saved ids come back as sent, order aside.
        Assert.Equal(new[] { (int)crp.TESTID, (int)vervetel.ID_CSOPORT }.Order(), (await diag.GetLaborBeutaloAsync(labId)).VizsgIds.Order());
        // After the deletion the patient has no X-ray request left.
        await diag.DiagnDel(rtgId);
        Assert.Empty(await diag.KorabbiVizskers(beteg.PATID, "R"));
    }

    /// <summary>
    /// Lab-message import (LabMsgHandlerService): a lab request's sample comes back in two HL7
    /// messages, the numeric results and a text report; the results are stored on the request
    /// found by the sample id, and the report finishes the request (status, validator, a new
    /// outpatient event, the sample number freed).
    /// </summary>
    [Fact]
    public async Task LabResultMessagesAreStoredOnTheRequestOfTheirSample()
    {
        using var s = SignedIn("laborimport");
        var db = s.Db;
        // The lab unit, and a staff member whose login name the messages name as validator.
        var lab = await Add(s, new EGYSEG { BELSOKOD = "LAB2", EGYSEGNEV = "Labor 2", AKTIVEGYSEG = "I" });
        var validalo = await Add(s, new KEZELO { BELEPOKOD = "validalo", KEZELONEV = "Validáló Vera", AKTIVKEZELO = "I", MODDATUM = DateTime.Now });
        var beteg = await Add(s, new PATIENT { PATID = 8002, NEV = "Minta", ELONEV = "Mária", SZUL_DATUM = new DateTime(1980, 1, 1) });
        var teszt = await Add(s, new TEST0 { TESTID = 601, MEGNEVEZES = "Rutin", FI_EGYSEG = lab.ID_EGYSEG, AKTIV = "I" });
        // Fractions 701 and 702 of the test, named CRP and WBC like the OBX observation ids.
        db.AddRange(new FRAKCIO { ID_FRAKCIO = 701, VIZSGALAT = teszt.TESTID, ROVNEV = "CRP" }, new FRAKCIO { ID_FRAKCIO = 702, VIZSGALAT = teszt.TESTID, ROVNEV = "WBC" });
        await db.SaveChangesAsync();
        // A lab request with the test and no diagnosis; its daily number K_SORSZ is what the
        // messages quote in ORC.
        Assert.Equal("", s.Get<DiagnosticService>().SaveLaborBeutalo(new BeutaloRec(0, 0, beteg.PATID, s.Kezelo, s.Kezelo, DateTime.Now, "N", "1",
            lab.ID_EGYSEG, s.Egyseg, 0, "", DateTime.Today, "", null, "", null, null), [], [(int)teszt.TESTID], s.Kezelo));
        var keres = db.VIZSKER.Single(v => v.ID_EGYSEG == lab.ID_EGYSEG);
        // The daily number is marked taken; the text report is expected to free it.
        await Add(s, new SORSZAMOSZTO { SORSZAM = keres.K_SORSZ, FOGLALT = "I" });
        // Builds an OBR segment by field index: f[0] is the segment name, so f[n] is OBR-n; OBR-22
        // holds the result time, OBR-25 the status F, OBR-32 the validator as login^name, and the
        // rest stay empty between the separators.
        string Obr() { var f = new string[33]; f[0] = "OBR"; f[1] = "1"; f[22] = "20260115103000"; f[25] = "F"; f[32] = "validalo^Validáló Vera"; return string.Join("|", f); }
        // Two messages in one list, each starting with MSH: the first with numeric results (CRP
        // flagged H with an NTE note, WBC without flag), the second with a text result whose lines
        // are separated by the HL7 repetition mark ~.
        string[] message =
        [
            "MSH|^~\\&|LIS|LAB|HIS|KLINIKA|20260115103000||ORU^R01|1|P|2.3", $"ORC|RE|{keres.K_SORSZ}^LAB", Obr(),
            "OBX|1|NM|CRP||12.5|mg/L|0-5|H", "NTE|1||Emelkedett érték", "OBX|2|NM|WBC||7.1|G/L|4-10|",
            "MSH|^~\\&|LIS|LAB|HIS|KLINIKA|20260115110000||ORU^R01|2|P|2.3", $"ORC|RE|{keres.K_SORSZ}^LAB", Obr(),
            "OBX|1|TX|baktaber||Normál flóra~Kórokozó nem tenyészett",
        ];

        await s.Get<Elojegyzes.Web.LabMsgHandlerService>().HandleLabMessages(message);

        // Clears the tracker so the checks read what the service saved.
        db.ChangeTracker.Clear();
        var eredmenyek = db.Set<RESULT>().Where(r => r.HREQUID == keres.ID_VIZSKER).OrderBy(r => r.FRACTID).ToList();
        // Per fraction: value, the reference range "0-5" split into 0 and 5, the NTE note and the
        // flag; WBC has neither note nor flag, so both come back as "".
        Assert.Equal(new[] { ("12.5", "0", "5", "Emelkedett érték", "H"), ("7.1", "4", "10", "", "") },
            eredmenyek.Select(r => (r.VALUE, r.REFA_S, r.REFF_S, r.NOTE, r.jel)));
        // The unit of the CRP observation is written onto fraction 701.
        Assert.Equal("mg/L", db.Set<FRAKCIO>().Find(701m).MERTEKEGYSEG);
        keres = db.VIZSKER.Find(keres.ID_VIZSKER);
        // The report finishes the request: sample OK, completion time from OBR-22, and the
        // validator found by the login name in OBR-32 as both closer and finaliser.
        Assert.Equal(("I", new DateTime(2026, 1, 15, 10, 30, 0), validalo.ID_KEZELO, validalo.ID_KEZELO), (keres.MINTA_OK, keres.ELVEGZ_DATUM.Value, keres.FI_LEZARO.Value, keres.FI_VEGLEGESITO.Value));
        // The new outpatient event for the patient, type J.
        var esemeny = db.HISTORY.Find(keres.ID_HISTORY);
        Assert.Equal((beteg.PATID, "J"), (esemeny.FI_BETEG, esemeny.HISTTIPUS));
        // The request's daily patient row gets JELZES L.
        Assert.Equal("L", db.NAPIBETEG.Single(n => n.HREQUID == keres.ID_VIZSKER).JELZES);
        // The daily number is released.
        Assert.Equal("N", db.Set<SORSZAMOSZTO>().Find(keres.K_SORSZ).FOGLALT);
        // The text report is stored gzip-compressed with CRYPT NONE, its ~-separated lines joined
        // by Environment.NewLine.
        var leletszov = db.LELETSZOV.Single(l => l.FI_VIZSKER == keres.ID_VIZSKER);
        Assert.Equal("NONE", leletszov.CRYPT);
        using var gzip = new System.IO.Compression.GZipStream(new MemoryStream(leletszov.SZOVEG_NEW), System.IO.Compression.CompressionMode.Decompress);
        Assert.Equal("Normál flóra" + Environment.NewLine + "Kórokozó nem tenyészett", new StreamReader(gzip).ReadToEnd());

        // Two formatted reports, the first of eight characters: the request's document keeps both.
        await s.Get<Elojegyzes.Web.LabMsgHandlerService>().HandleLabMessages([
            "MSH|^~\\&|LIS|LAB|HIS|KLINIKA|20260115120000||ORU^R01|3|P|2.3", $"ORC|RE|{keres.K_SORSZ}^LAB", Obr(), "OBX|1|FT|FL_RTFTEXT||negatív.",
            "MSH|^~\\&|LIS|LAB|HIS|KLINIKA|20260115130000||ORU^R01|4|P|2.3", $"ORC|RE|{keres.K_SORSZ}^LAB", Obr(), "OBX|1|FT|FL_RTFTEXT||Kontroll egy hét múlva"]);
        // The document holding both FT reports just sent is found by the request id in TABLAID and
        // read through AdminService.GetDoksi with its CRYPT mark.
        var dokumentum = db.DOKUMENTUM.AsNoTracking().Single(d => d.TABLAID == keres.ID_VIZSKER);
        string szoveg = s.Get<AdminService>().GetDoksi(dokumentum.SZOVEG_NEW, dokumentum.CRYPT);
        // The earlier report opens the text and the later one closes it.
        Assert.StartsWith("negatív.", szoveg);
        Assert.EndsWith("Kontroll egy hét múlva", szoveg);
    }

    /// <summary>
    /// Patient editing (BetegService): a new patient and a change of it, a characteristic saved,
    /// read back and deleted, the patient's note, and a patient-portal user for the patient.
    /// </summary>
    [Fact]
    public async Task APatientIsRecordedChangedCharacterisedAndGivenAPortalUser()
    {
        using var s = SignedIn("betegfelvevo");
        var bs = s.Get<BetegService>();
        // Only the fields the save needs are set; the TAJ is typed with spaces.
        var uj = Blank<BetegTorzsAdatRec>() with { TAJ = "123 456 789", BETEGNEV = "Új Ödön", BETEGNEME = "F", ANYJANEV = "Anya Anna", SZULDAT = new DateTime(1985, 5, 6), VAROS = "Pécs" };

        // A new patient (ID_BETEG 0) is answered with its generated id.
        decimal id = bs.BetegModositSave(uj, s.Kezelo);
        Assert.True(id > 0);
        // The TAJ check is given the number without spaces and answers true.
        Assert.True(bs.TAJ_Ellenor("123456789"));
        // With the id set the save updates the same row and answers that id.
        Assert.Equal(id, bs.BetegModositSave(uj with { ID_BETEG = id, BETEGNEV = "Új Ödön Ernő" }, s.Kezelo));
        s.Db.ChangeTracker.Clear();
        var beteg = s.Db.BETEG.Find(id);
        // The stored TAJ has no spaces, the new name and the city are kept, and ARCHIV is N.
        Assert.Equal(("123456789", "Új Ödön Ernő", "Pécs", "N"), (beteg.TAJ, beteg.BETEGNEV, beteg.VAROS, beteg.ARCHIV));

        // Group 31 holds characteristic 32.
        await Add(s, new _JELCSOP { ID_JELCSOP = 31, JELCSOPNEV = "Életmód" });
        await Add(s, new _JELLEMZO { ID_JELLEMZO = 32, FI_JELCSOP = 31, JELLEMZONEV = "Dohányzik" });
        Assert.Equal("Dohányzik", Assert.Single(bs.DD_Jellemzo(31)).Name);
        // A new characteristic row (id 0) for group 31, item 32 and the patient, with a note.
        Assert.Equal("", bs.BetegJellemzoSave(new BetegJellRec(0, 31, 32, id, DateTime.Today, "napi 10 szál", "N", 0, 0), s.Kezelo));
        decimal jellId = s.Db.BETEGJELL.Single(j => j.IF_BETEG == id).ID_BETEGJELL;
        // The edit read gives back group, item and note as saved.
        Assert.Equal((31m, 32m, "napi 10 szál"), (bs.BetegJellemzoEdit(jellId).Fi_Jelcsop, bs.BetegJellemzoEdit(jellId).If_Jellemzo, bs.BetegJellemzoEdit(jellId).JellemMegj));
        Assert.Equal("", bs.BetegJellDell(jellId));
        Assert.False(s.Db.BETEGJELL.Any(j => j.IF_BETEG == id));

        Assert.Equal("", bs.BetegMegjegyzesSave(new BetegMegjegyzRec(id, "Allergiás penicillinre", "Hívás előtt SMS")));
        // The second save overwrites the note instead of adding a row.
        Assert.Equal("", bs.BetegMegjegyzesSave(new BetegMegjegyzRec(id, "Allergiás penicillinre és aszpirinre", "Hívás előtt SMS")));
        Assert.Equal("Allergiás penicillinre és aszpirinre", bs.BetegMegjegyzes(id).Megjegyz);

        // A portal user for the patient, with an empty list of further patients.
        Assert.Equal("", bs.SaveWebKezelo(Blank<Elojegyzes.Bll.WebKezeloRec>() with { Fi_Beteg = id, FELHASZNALO = "odon", JELSZO = "Titok-123", NEV = "Új Ödön", EMAIL = "odon@localhost", ARCHIV = "N", USERTYPE = "I" }, []));
        decimal web = s.Db.WEBKEZELO.Single(w => w.FELHASZNALO == "odon").ID_WEBKEZELO;
        // The portal user's own patient is listed once, with relation U and the patient's current
        // name.
        var sajat = Assert.Single(bs.WebBetegekList(web));
        Assert.Equal((id, "U", "Új Ödön Ernő"), (sajat.ID_BETEG, sajat.RELATION, sajat.BETEGNEV));
    }

    /// <summary>
    /// The patient portal's sign-in (LoginService, OtpService on WEBKEZELO): a portal user (the password
    /// not kept as typed) signs in with the password (a wrong one refused), and with an e-mail one-time code (a wrong code
    /// counted, the right one accepted, a fourth code in an hour refused); the cookie names the
    /// user and the patient.
    /// </summary>
    [Fact]
    public async Task APortalUserSignsInWithPasswordAndWithAnEmailedCode()
    {
        using var s = SignedIn("portalos");
        // The patient the portal user belongs to.
        var beteg = await Add(s, new BETEG { TAJ = "987654321", BETEGNEV = "Portál Piroska", SZULDAT = new DateTime(1990, 9, 9), MODDATUM = DateTime.Now });
        Assert.Equal("", s.Get<BetegService>().SaveWebKezelo(Blank<Elojegyzes.Bll.WebKezeloRec>() with { Fi_Beteg = beteg.ID_BETEG, FELHASZNALO = "piroska", JELSZO = "Jelszo-456", NEV = "Portál Piroska", EMAIL = "piroska@localhost", ARCHIV = "N", USERTYPE = "I" }, []));
        // The stored JELSZO differs from the typed password.
        Assert.NotEqual("Jelszo-456", s.Db.WEBKEZELO.Single(w => w.FELHASZNALO == "piroska").JELSZO);
        // The context SignedIn gave the accessor; LoginAsync writes its sign-in cookie to this
        // context's response.
        var http = s.Get<IHttpContextAccessor>().HttpContext;
        var login = s.Get<Elojegyzes.Bll.LoginService>();

        // Answers are (success, message) pairs, compared as tuples.
        Assert.Equal((false, "Invalid username or password."), await login.LoginAsync("piroska", "rossz"));
        Assert.Equal((true, "Login successful."), await login.LoginAsync("piroska", "Jelszo-456"));
        // Keeps only the name=value part of the Set-Cookie header, which is what a browser sends
        // back.
        string cookie = http.Response.Headers.SetCookie.ToString().Split(';')[0];
        Assert.StartsWith(".AspNetCore.Cookies=", cookie);

        // A later request built by hand: a new scope, the cookie sent back, the same session, and
        // the user the cookie scheme reads from the cookie.
        using var nextRequest = web.Services.CreateScope();
        var next = new DefaultHttpContext { RequestServices = nextRequest.ServiceProvider };
        next.Request.Headers.Cookie = cookie;
        next.Features.Set(http.Features.Get<ISessionFeature>());
        // AuthenticateAsync with the "Cookies" scheme turns the cookie back into the principal the
        // program issued.
        next.User = (await next.AuthenticateAsync("Cookies")).Principal;
        // The accessor now gives the services the later request, as if the user came back with the
        // cookie.
        s.Get<IHttpContextAccessor>().HttpContext = next;
        // Both reads resolve from the later request's principal: the login name and the patient
        // id.
        Assert.Equal("piroska", (await login.GetCurrentUserAsync()).FELHASZNALO);
        Assert.Equal(beteg.ID_BETEG, await login.GetCurrentPatientIdAsync());

        var otp = s.Get<Elojegyzes.Bll.OtpService>();
        // The code is not returned; it is queued as a row of the Email table.
        Assert.Equal((true, "OTP sent to your email."), await otp.GenerateOtpAsync("piroska@localhost"));
        string body = s.Db.Email.Where(e => e.EmailCim == "piroska@localhost").OrderByDescending(e => e.Id).First().Body;
        // The code is read from the last six characters of the newest mail's body.
        string code = body[^6..];
        // A wrong code chosen to differ from the real one: "000000", or "000001" when the real
        // code is "000000".
        Assert.Equal((false, "Invalid code.", null), await otp.ValidateOtpAsync("piroska@localhost", code == "000000" ? "000001" : "000000"));
        // The right code answers true together with the user the sign-in needs.
        var (ok, _, user) = await otp.ValidateOtpAsync("piroska@localhost", code);
        Assert.True(ok);
        // Sign-in with the user from the code writes a cookie to the later request's response, the
        // context the accessor now holds.
        Assert.Equal((true, "Login successful."), await login.LoginWithOtpAsync("piroska@localhost", user));
        Assert.Contains(".AspNetCore.Cookies=", next.Response.Headers.SetCookie.ToString());
        // The same code a second time is refused.
        Assert.Equal((false, "Invalid or expired code.", null), await otp.ValidateOtpAsync("piroska@localhost", code));

        // Two more codes, used and created half an hour ago, bring the hour's count to three, so
        // the next request is refused.
        s.Db.AddRange(Enumerable.Range(0, 2).Select(_ => new Elojegyzes.Data.Entities.Login.EmailOtp { Email = "piroska@localhost", CodeHash = "-", Expiration = DateTime.UtcNow, CreatedAt = DateTime.UtcNow.AddMinutes(-30), IsUsed = true }));
        await s.Db.SaveChangesAsync();
        Assert.Equal((false, "Rate limit exceeded. Please try again later."), await otp.GenerateOtpAsync("piroska@localhost"));
    }

    /// <summary>
    /// Reception (RecepcioServices): a patient sent to a unit for a day (a second time that day
    /// refused), the booking's details, the patient kinds, and the doctors, units and examination
    /// types with consulting time ahead.
    /// </summary>
    [Fact]
    public async Task ReceptionSendsAPatientToAUnitOnceADayAndListsWhatIsBookable()
    {
        using var s = SignedIn("recepcio");
        var rs = s.Get<RecepcioServices>();
        // The patient whose telephone number the booking details show.
        var beteg = await Add(s, new BETEG { TAJ = "111000111", BETEGNEV = "Recepciós Rita", TELEFON1 = "+36 1 234 5678", SZULDAT = new DateTime(1975, 7, 7), MODDATUM = DateTime.Now });
        // A second patient recorded as an employee through FE_MUNKAVALLALO.
        var dolgozo = await Add(s, new BETEG { TAJ = "111000222", BETEGNEV = "Dolgozó Dénes", SZULDAT = new DateTime(1976, 8, 8), MODDATUM = DateTime.Now });
        await Add(s, new FE_MUNKAVALLALO { ID_MUNKAVALLALO = 9101, FI_BETEG = dolgozo.ID_BETEG, NEV = "Dolgozó Dénes" });
        // Two days ahead at 9:00.
        var nap = DateTime.Today.AddDays(2).AddHours(9);

        // "" means recorded; the second send, three hours later on the same day, is refused with
        // the message shown.
        Assert.Equal("", rs.EgysegreAtiranyitSave(new EgysegreAtiranyit(s.Egyseg, beteg.ID_BETEG, nap, s.Kezelo, "Kontroll")));
        Assert.Equal("A beteget ezen a napon már kartonozták a kívánt osztályra. Még egyszer nem lehet!",
            rs.EgysegreAtiranyitSave(new EgysegreAtiranyit(s.Egyseg, beteg.ID_BETEG, nap.AddHours(3), s.Kezelo, "Még egyszer")));
        // Single also proves the refused send recorded nothing.
        var kart = s.Db.KARTONOZO.Single(k => k.IF_BETEG == beteg.ID_BETEG);
        // The card row has type M, source Webfesz and the sending time.
        Assert.Equal(("M", "Webfesz", nap), (kart.TIPUS, kart.FORRAS, kart.ID_KARTONOZVA));
        // Record equality compares every field: time, name, TAJ, an empty field, the note and the
        // telephone number.
        Assert.Equal(new IdopontCsereInfo(nap, "Recepciós Rita", "111000111", "", "Kontroll", "+36 1 234 5678"), await rs.GetIdopontCsereInfoView(kart.id_kart));
        Assert.Equal(beteg.ID_BETEG, rs.GetFoglalasCsere(kart.id_kart).Ifbeteg);
        Assert.Equal(beteg.ID_BETEG, (await rs.GetElojegyzAdatBetegRendido(kart.id_kart)).If_beteg);
        // GetPaciensTip answers P for the plain patient, M for the employee and U for an id with
        // no patient.
        Assert.Equal(("P", "M", "U"), (rs.GetPaciensTip(beteg.ID_BETEG), rs.GetPaciensTip(dolgozo.ID_BETEG), rs.GetPaciensTip(999999)));

        // One doctor with a consulting day ahead and one whose only day lies three days back.
        var orvos = await Add(s, new KEZELO { BELEPOKOD = "rendelo", KEZELONEV = "Rendelő Rudolf", AKTIVKEZELO = "I", MODDATUM = DateTime.Now });
        var mult = await Add(s, new KEZELO { BELEPOKOD = "multbeli", KEZELONEV = "Múltbeli Márton", AKTIVKEZELO = "I", MODDATUM = DateTime.Now });
        var masik = await Add(s, new EGYSEG { BELSOKOD = "REND", EGYSEGNEV = "Rendelő egység", AKTIVEGYSEG = "I" });
        // The other unit gets a consulting slot ahead; of the two examination types one has ARCHIV
        // N and the other ARCHIV I.
        s.Db.AddRange(new Rendelesi_Nap { DolgozoId = (int)orvos.ID_KEZELO, EgysegId = (int)s.Egyseg, Kezd = nap, Vege = nap.AddHours(4), Idopont = "" },
            new Rendelesi_Nap { DolgozoId = (int)mult.ID_KEZELO, EgysegId = (int)s.Egyseg, Kezd = DateTime.Today.AddDays(-3), Vege = DateTime.Today.AddDays(-3).AddHours(4), Idopont = "" },
            new RENDELESI_IDOK { FI_EGYSEG = masik.ID_EGYSEG, KEZD = nap, VEGE = nap.AddHours(2) },
            new ELVEGEZHETO_VIZSGALAT_TIPUSOK { MEGNEV = "Vérvétel", ARCHIV = "N" }, new ELVEGEZHETO_VIZSGALAT_TIPUSOK { MEGNEV = "Régi vizsgálat", ARCHIV = "I" });
        await s.Db.SaveChangesAsync();
        // Only the doctor with a consulting day ahead is listed.
        var orvosok = rs.GetOrvosRendido().Select(o => o.Kezelonev).ToList();
        Assert.Contains("Rendelő Rudolf", orvosok);
        Assert.DoesNotContain("Múltbeli Márton", orvosok);
        // Both the signed-in unit, with its doctor's day, and the other unit, with its slot, are
        // listed.
        var egysegek = rs.GetEgysegRendido().Select(e => e.Id_egyseg).ToList();
        Assert.Contains(masik.ID_EGYSEG, egysegek);
        Assert.Contains(s.Egyseg, egysegek);
        var vizsgalatok = rs.GetVizsgRendido().Select(v => v.Megnev).ToList();
        Assert.Contains("Vérvétel", vizsgalatok);
        Assert.DoesNotContain("Régi vizsgálat", vizsgalatok);
    }

    /// <summary>
    /// Tickets (DocumentService, and EszrevetService, its older copy): a ticket opened (the
    /// developers' mails queued), set to "in development" by a developer (the opener's mail), a
    /// developer's comment (mail to the opener), closed; the older copy opens and closes one too.
    /// </summary>
    [Fact]
    public async Task ATicketIsOpenedWorkedOnCommentedAndClosed()
    {
        using var s = SignedIn("eszrevetel");
        var db = s.Db;
        // Two staff rows of the ticket table, opener and developer, each with a contact address
        // for mails.
        var nyito = await Add(s, new KEZELO_IMTODO { BELEPOKOD = "nora", KEZELONEV = "Nyitó Nóra", PWD = "-", AKTIVKEZELO = "I", elerhetoseg = "nora@localhost" });
        var fejleszto = await Add(s, new KEZELO_IMTODO { BELEPOKOD = "ferenc", KEZELONEV = "Fejlesztő Ferenc", PWD = "-", AKTIVKEZELO = "I", elerhetoseg = "ferenc@localhost" });
        var ds = s.Get<DocumentService>();

        // A new ticket (id 0) of type N from the opener.
        Assert.Equal("", ds.AddEszrevetel(new Elojegyzes.Bll.EszrevetelekRec(0, 0, null, null, "Nyomtatás", "Nem nyomtat a recept", "N", null, null, null, null, null), nyito.ID_KEZELO));
        // Found by subject among all tickets.
        var jegy = ds.GetEszrevetelek().Single(e => e.Targy == "Nyomtatás");
        Assert.Equal(("Nem nyomtat a recept", "Nyitó Nóra", "N"), (jegy.Szoveg, jegy.nyito, jegy.Tipus));
        // Opening queues one mail per developer address, both with the new-ticket subject.
        Assert.Equal(["developer1@support.example", "developer2@support.example"], db.Email.Where(e => e.Subject == "Új észrevétel Nyomtatás a net.Mátrix-ban!").Select(e => e.EmailCim).Order());

        // The same ticket saved with type F by the developer sends the opener a mail containing
        // "Fejlesztés alatt".
        Assert.Equal("", ds.AddEszrevetel(jegy with { Tipus = "F" }, fejleszto.ID_KEZELO));
        Assert.Contains("Fejlesztés alatt", db.Email.Single(e => e.EmailCim == "nora@localhost").Body);
        // The developer's comment is answered with the saved item and the commenter's name.
        var komment = ds.AddEszrevetTetel(new Elojegyzes.Bll.EszrevetTetelRec(0, jegy.Id_Eszrevetel, fejleszto.ID_KEZELO, "K", DateTime.Now, "Javítva, kérem tesztelni", null, null), fejleszto.ID_KEZELO);
        Assert.Equal("Fejlesztő Ferenc", komment.kezeloNev);
        var tetel = Assert.Single(ds.EszrevetTetelekList(jegy.Id_Eszrevetel));
        Assert.Equal(("Javítva, kérem tesztelni", "Fejlesztő Ferenc"), (tetel.Szoveg, tetel.KezeloNev));
        // The comment brought the opener's second mail.
        Assert.Equal(2, db.Email.Count(e => e.EmailCim == "nora@localhost"));
        // The opener's reply refers to the developer's comment by id, and the developer gets a
        // mail with its text.
        ds.AddEszrevetTetel(new Elojegyzes.Bll.EszrevetTetelRec(0, jegy.Id_Eszrevetel, nyito.ID_KEZELO, "K", DateTime.Now, "Most nyomtat", komment.Id_Tetel, null), nyito.ID_KEZELO);
        Assert.Contains("Most nyomtat", db.Email.Single(e => e.EmailCim == "ferenc@localhost").Body);
        // No mail was queued with an empty address.
        Assert.Empty(db.Email.Where(e => e.EmailCim == ""));
        // Closing by the opener: type K, the opener as closer, the developer as last modifier.
        Assert.Equal("", ds.EszrevetLezar(jegy.Id_Eszrevetel, nyito.ID_KEZELO));
        var lezart = ds.GetEszrevetel(jegy.Id_Eszrevetel);
        Assert.Equal(("K", "Nyitó Nóra", "Fejlesztő Ferenc"), (lezart.Tipus, lezart.lezaro, lezart.modosito));
        // The staff members who appear on tickets.
        Assert.Equal(["Fejlesztő Ferenc", "Nyitó Nóra"], ds.KezelokForEszrevetel().Select(k => k.KezeloNev).Order());

        // EszrevetService opens and closes a ticket the same way.
        var regi = s.Get<EszrevetService>();
        Assert.Equal("", regi.AddEszrevetel(new Elojegyzes.Bll.EszrevetelekRec(0, 0, null, null, "Régi felület", "Lassú a lista", "N", null, null, null, null, null), nyito.ID_KEZELO));
        var masik = regi.GetEszrevetelek().Single(e => e.Targy == "Régi felület");
        Assert.Equal("", regi.EszrevetLezar(masik.Id_Eszrevetel, nyito.ID_KEZELO));
        Assert.Equal("K", regi.GetEszrevetel(masik.Id_Eszrevetel).Tipus);
    }

    /// <summary>
    /// Devices (MuszerService): a TANITA body-composition measurement ordered for an event, the
    /// device's answer stored, listed and read for printing, deleted; the TANITA devices and a
    /// device's port settings; the ergospirometry (Piston, HL7) and ECG (Cardiax, INI) patient files.
    /// </summary>
    [Fact]
    public async Task DeviceMeasurementsAndPatientFilesAreMade()
    {
        using var s = SignedIn("muszeres");
        var ms = s.Get<MuszerService>();
        // BETEGNEME "1", which the Piston file shows as sex M.
        var beteg = await Add(s, new BETEG { TAJ = "222333444", BETEGNEV = "Mérő Márk", BETEGNEME = "1", SZULDAT = new DateTime(1980, 2, 3), MODDATUM = DateTime.Now });
        var orvos = await Add(s, new KEZELO { BELEPOKOD = "kardio", KEZELONEV = "Kardió Klára", AKTIVKEZELO = "I", MODDATUM = DateTime.Now });
        // An outpatient event with the second staff member as doctor; the measurement is ordered
        // for it.
        var esemeny = await Add(s, new HISTORY { FI_BETEG = beteg.ID_BETEG, FI_EGYSEG = s.Egyseg, FI_KEZELOORVOS = orvos.ID_KEZELO, FI_FELVIVO = s.Kezelo, HISTTIPUS = "J", HISTLEZARVA = "N", ERKEZESIDO = DateTime.Now, MODDATUM = DateTime.Now });
        // An active device with port settings whose name ends in a space, an inactive one, a
        // Piston device, and the two folder paths the patient files report.
        s.Db.AddRange(new AUTOMATA { AZON = "Tanita BC-418 ", ARCHIV = "N", PORT = 3, BAUD = 4800, DATABIT = 8, STOPBIT = 1, PAR = "N" },
            new AUTOMATA { AZON = "Tanita régi", ARCHIV = "I" }, new AUTOMATA { AZON = "Piston", ARCHIV = "N" },
            new SETUP { ID = "PISTON_keres_path", C_ERTEK = "/srv/piston/in" }, new SETUP { ID = "Cardiax ini file path helye", C_ERTEK = "/srv/cardiax" });
        await s.Db.SaveChangesAsync();

        // Orders a measurement for the event; "" means saved.
        Assert.Equal("", ms.TanitaSave(new TANITA { FI_HISTORY = esemeny.ID_HISTORY, MAGASSAG = 182, KORA = 46, TEST_TIPUS = 2, RUHA_SULYA = 1 }));
        decimal id = Assert.Single(ms.GetTANITAs(beteg.ID_BETEG)).idTanita;
        // The event leads back to its patient.
        Assert.Equal(beteg.ID_BETEG, ms.History2Beteg(esemeny.ID_HISTORY));
        var kultura = System.Globalization.CultureInfo.CurrentCulture;
        // The Hungarian culture uses a comma as decimal separator while the device answer uses
        // dots; switching it for the call shows the answer is read regardless of culture, and the
        // old culture is put back after.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("hu-HU");
        // The answer is 38 comma-separated fields and a CRLF: field 5 is 81.4, field 11 is 24.6,
        // fields 0 to 4 and 10 are "x", and every other field i is i/10 with a dot, so field 37 is
        // 3.7.
        ms.SaveTanitaResult(id, string.Join(",", Enumerable.Range(0, 38).Select(i => i == 5 ? "81.4" : i == 11 ? "24.6" : i < 5 || i == 10 ? "x" : (i / 10m).ToString(System.Globalization.CultureInfo.InvariantCulture))) + "\r\n");
        System.Globalization.CultureInfo.CurrentCulture = kultura;
        var lap = ms.TanitaPrintData(id);
        // The print data carries the patient's name, the service's name for test type 2, and
        // weight 81.4, BMI 24.6 and trunk muscle mass 3.7 from fields 5, 11 and 37.
        Assert.Equal(("Mérő Márk", "Élsportoló", 81.4m, 24.6m, 3.7m), (lap.betegNev, lap.testTipusNev, lap.WEIGHT.Value, lap.BMI.Value, lap.TRUNK_PREDICTED_MUSCLE_MASS.Value));

        // Only the active Tanita device is listed, its name without the trailing space.
        Assert.Equal(["Tanita BC-418"], ms.GetAUTOMATAs().Select(a => a.Value));
        // The port settings are looked up by the stored name, trailing space included.
        var port = ms.GetAutomataParam("Tanita BC-418 ");
        Assert.Equal((3, 4800, 8, 1, "N"), (port.Port, port.Baud, port.DataBits, port.StopBits, port.Parity));

        // The Piston file comes as base64; its PID segment holds a sequence number, the patient
        // id, the name, the birth date as yyyyMMdd and the sex.
        var piston = ms.GetPistonTorzsadat(new PistonTorzsadatRequest { idBeteg = beteg.ID_BETEG, magassag = "182", suly = "81" });
        Assert.Equal("/srv/piston/in", piston.path);
        // ASCII decoding turns each non-ASCII byte into '?', which is why the accented letters of
        // the name read as '?'.
        Assert.Contains($"PID||000001|{beteg.ID_BETEG}||M?r? M?rk^^^^^||19800203|M|", System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(piston.file)));
        var cardiax = ms.GetCardiax1Torzsadat(new PistonTorzsadatRequest { idBeteg = beteg.ID_BETEG, idEsem = esemeny.ID_HISTORY, suly = "81" });
        // The Cardiax file is INI text in code page 1250, which keeps the accented name.
        string ini = System.Text.Encoding.GetEncoding(1250).GetString(Convert.FromBase64String(cardiax.file));
        Assert.Contains("Name=Mérő Márk", ini);
        // The weight is padded to four digits: 81 gives 0081.
        Assert.Contains("Weight=0081", ini);
        // The doctor line is the event doctor's login name and name.
        Assert.Contains("Doctor=kardio Kardió Klára", ini);
        Assert.Equal("/srv/cardiax", cardiax.path);

        // After deletion the patient has no measurement.
        ms.TanitaDel(id);
        Assert.Empty(ms.GetTANITAs(beteg.ID_BETEG));
    }

    /// <summary>
    /// Dropdowns (DropDownService): units (all, of a type, laboratory, partner units, consulting),
    /// the employer → site → plant → job cascade, countries, procedures, tests, postcodes,
    /// referrers, diagnoses, the requesting doctors of a unit, a laboratory's sender and sample types.
    /// </summary>
    [Fact]
    public async Task DropdownsListWhatTheirTablesHold()
    {
        using var s = SignedIn("legordulo");
        var dd = s.Get<DropDownService>();
        var db = s.Db;
        // A lab unit whose JELENTOKOD leads to the sender name, an outpatient unit that can take
        // consultations, and an inactive unit.
        var lab = await Add(s, new EGYSEG { BELSOKOD = "DL1", EGYSEGNEV = "Dropdown labor", AKTIVEGYSEG = "I", RENDSZERTIPUS = "L", JELENTOKOD = "LB77" });
        var jaro = await Add(s, new EGYSEG { BELSOKOD = "DJ1", EGYSEGNEV = "Dropdown járó", AKTIVEGYSEG = "I", RENDSZERTIPUS = "J", LEHET_KONZI = "I" });
        var zart = await Add(s, new EGYSEG { BELSOKOD = "DZ1", EGYSEGNEV = "Bezárt egység", AKTIVEGYSEG = "N", RENDSZERTIPUS = "L" });
        // A doctor who can send patients, linked to the signed-in unit below.
        var orvos = await Add(s, new KEZELO { BELEPOKOD = "konzorv", KEZELONEV = "Konzílium Kornél", AKTIVKEZELO = "I", KEZELOTIP = "O", BEKULDO_ORVOS = "I", MODDATUM = DateTime.Now });
        // Partner units, a consultation pair, the doctor's unit link, the employer, site, plant
        // and job chain under ids 9201 to 9204, an active and an archived country, a procedure, a
        // lab test, a padded postcode, a referrer, the sender with the lab's code, a diagnosis and
        // a sample type.
        db.AddRange(new EGYSEG_EGYUTT { FI_EGYSEG = s.Egyseg, FI_EGYSEG_EGYUTT = lab.ID_EGYSEG }, new EGYSEG_EGYUTT { FI_EGYSEG = s.Egyseg, FI_EGYSEG_EGYUTT = jaro.ID_EGYSEG },
            new EGYSPAR { IF_EGYSEG = s.Egyseg, IF_EGYSEGPAR = lab.ID_EGYSEG }, new EGYSKEZEL { IF_KEZELO = orvos.ID_KEZELO, IF_EGYSEG = s.Egyseg },
            new FE_MUNKAADO { ID_MUNKAADO = 9201, MUNKAADO_NEVE = "Gyártó Zrt." }, new FE_TELEPHELY { ID_TELEPHELY = 9202, FI_MUNKAADO = 9201, NEV = "Északi telep" },
            new FE_UZEM { ID_UZEM = 9203, FI_TELEPHELY = 9202, NEV = "Présüzem" }, new FE_MUNKAKOR { ID_MUNKAKOR = 9204, FI_MUNKAADO = 9201, FI_UZEM = 9203, NEV = "Présgépkezelő" },
            new _ORSZAG { ID_ORSZAG = "AUT", ORSZAGNEV = "Ausztria", archiv = "N" }, new _ORSZAG { ID_ORSZAG = "YUG", ORSZAGNEV = "Jugoszlávia", archiv = "I" },
            new _BEAV { ID_BEAV = 9205, BEAVKOD = "11111", BEAVNEV = "Vizit", BEAVERV = "I" }, new TEST0 { TESTID = 9206, MEGNEVEZES = "Glükóz", FI_EGYSEG = lab.ID_EGYSEG, AKTIV = "I" },
            new _IRSZ { ID_IRSZ = 9207, IRSZ = "7621 ", HELY = "Pécs ", ARCHIV = "N" }, new BEKORV { ID_BEKORV = 9208, BELEPOKOD = "B123", KEZELONEV = "Beküldő Bence", ARCHIV = "N" },
            new _BEKULDO { BEKULDOKOD = "LB77", BEKULDONEV = "Központi labor", ARCHIV = "N" }, new _BNO { ID_BNO = 9209, BNOKOD = "I10", BNONEV = "Magasvérnyomás" },
            new _MINTATIP { MINTATIP = "Vér" });
        await db.SaveChangesAsync();

        // Units are shown as code and name; the inactive unit is left out.
        Assert.Contains(dd.GetEgysSelect(), i => i.Value == lab.ID_EGYSEG.ToString() && i.Text == "DL1 Dropdown labor");
        Assert.DoesNotContain(dd.GetEgysSelect(), i => i.Value == zart.ID_EGYSEG.ToString());
        // Of the type L units whose text starts with D, only the active lab is listed.
        Assert.Equal([lab.ID_EGYSEG.ToString()], dd.GetEgysElvSelect("L").Where(i => i.Text.StartsWith("D")).Select(i => i.Value));
        Assert.Contains(dd.LabEgysegList(), i => i.Text == "DL1 - Dropdown labor");
        // The units linked to the signed-in unit through EGYSEG_EGYUTT, as "code - name".
        Assert.Equal(["DJ1 - Dropdown járó", "DL1 - Dropdown labor"], dd.EgysegEggyuttList(s.Egyseg).Select(i => i.Text).Order());
        // The requesting units: the signed-in unit and its EGYSPAR partner.
        Assert.Equal(new[] { lab.ID_EGYSEG.ToString(), s.Egyseg.ToString() }.Order(), dd.KonzKeroEgysSelectDD(s.Egyseg).Select(i => i.Value).Order());
        Assert.Contains(dd.KonzVegzoEgysSelectDD(s.Egyseg), i => i.Value == jaro.ID_EGYSEG.ToString());
        // The unit's requesting doctors through EGYSKEZEL, as "login - name".
        Assert.Equal(["konzorv - Konzílium Kornél"], dd.KonzKeroOrvSelectDD(s.Egyseg).Select(i => i.Text));
        Assert.Contains(dd.BekOrvSelectDD(), i => i.Text == "konzorv - Konzílium Kornél");

        // Each level of the cascade is filtered by the id of the level above.
        Assert.Contains(dd.GetCegekSelect(), i => i.Value == "9201" && i.Text == "Gyártó Zrt.");
        Assert.Equal(["Északi telep"], dd.GetTelepekSelect(9201).Select(i => i.Text));
        Assert.Equal(["Présüzem"], dd.GetUzemekSelect(9202).Select(i => i.Text));
        Assert.Equal(["Présgépkezelő"], dd.GetMkKorSelect(9203).Select(i => i.Text));

        // Countries: HUN, then the active AUT; the archived one is left out.
        Assert.Equal(["HUN", "AUT"], dd.OrszagList().Select(i => i.Value));
        Assert.Contains(dd.WhoList(), i => i.Value == "9205" && i.Text == "11111 - Vizit");
        // The test list starts with an empty item before the lab's test.
        Assert.Equal(["", "9206"], dd.Test0List(lab.ID_EGYSEG).Select(i => i.Value));
        // IrszList keeps the padded values in its text; IrszOnlyNameList trims both parts.
        Assert.Contains(dd.IrszList(), i => i.Value == "9207" && i.Text == "7621  - Pécs ");
        Assert.Contains(dd.IrszOnlyNameList(), i => i.Value == "7621" && i.Text == "7621 - Pécs");
        Assert.Contains(dd.BekuldoOrvList(), i => i.Text == "B123 - Beküldő Bence");
        Assert.Contains(dd.BekuldoMunkahelyList(), i => i.Text == "LB77 - Központi labor");
        Assert.Contains(dd.BNOSelectDD(), i => i.Value == "I10" && i.Text == "I10 - Magasvérnyomás");
        Assert.Contains(dd.BNOIdSelectDD(), i => i.Value == "9209");
        // The lab's JELENTOKOD matches the sender's code, which gives the sender name.
        Assert.Equal("Központi labor", (await dd.GetJelentokod(lab.ID_EGYSEG)).BekuldoNev);
        Assert.Contains(await dd.GetMintaTipusok(), i => i.Text == "Vér");
    }

    /// <summary>Subordinates (BeosztasAsyncService): a group leader's subordinates with their patient data, by name.</summary>
    [Fact]
    public async Task AGroupLeadersSubordinatesAreListed()
    {
        using var s = SignedIn("beosztas");
        var zoli = await Add(s, new BETEG { TAJ = "333444555", BETEGNEV = "Zöld Zoltán", SZULDAT = new DateTime(1991, 1, 1), TORZSSZAM = "T-17", MODDATUM = DateTime.Now });
        var aniko = await Add(s, new BETEG { TAJ = "333444666", BETEGNEV = "Arany Anikó", SZULDAT = new DateTime(1992, 2, 2), TORZSSZAM = "T-18", MODDATUM = DateTime.Now });
        var idegen = await Add(s, new BETEG { TAJ = "333444777", BETEGNEV = "Másé Mihály", SZULDAT = new DateTime(1993, 3, 3), MODDATUM = DateTime.Now });
        // Leader 71 has two subordinates; leader 72's one must not appear.
        s.Db.AddRange(new FE_BEOSZTOTTAK { FI_CSOPVEZ = 71, FI_DOLGOZO = zoli.ID_BETEG }, new FE_BEOSZTOTTAK { FI_CSOPVEZ = 71, FI_DOLGOZO = aniko.ID_BETEG },
            new FE_BEOSZTOTTAK { FI_CSOPVEZ = 72, FI_DOLGOZO = idegen.ID_BETEG });
        await s.Db.SaveChangesAsync();

        var lista = await s.Get<Elojegyzes.AsyncServices.BeosztasAsyncService>().BeosztottakList(71);

        // Ordered by name, each with TAJ and TORZSSZAM from the patient row.
        Assert.Equal(new[] { ("Arany Anikó", "333444666", "T-18"), ("Zöld Zoltán", "333444555", "T-17") }, lista.Select(b => (b.Nev, b.Taj, b.Torzsszam)));
    }

    /// <summary>QR codes (QRCodePOC.QRCode): a code drawn as PNG, in black and white and in the given HTML colours, with and without the quiet zone.</summary>
    [Fact]
    public void AQrCodeIsDrawnAsPng()
    {
        // QRCoder's module matrix includes the four-module quiet zone on every side.
        using var data = new QRCoder.QRCodeGenerator().CreateQrCode("https://localhost/Identity/Account/Login?c=42", QRCoder.QRCodeGenerator.ECCLevel.Q);
        using var qr = new QRCodePOC.QRCode(data);
        // In a PNG the IHDR width sits at bytes 16 to 19, big-endian, after the 8-byte signature
        // and the chunk's length and type.
        static int Width(byte[] png) => System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16, 4));
        // The palette entries follow right after the "PLTE" type; these six bytes are the first
        // two RGB colours.
        static byte[] Palette(byte[] png) { int i = png.AsSpan().IndexOf("PLTE"u8); return png[(i + 4)..(i + 10)]; }

        // 5 pixels per module with the quiet zone, black on white by default.
        byte[] fekete = qr.GetGraphic(5);
        // Orange on white, without the quiet zone.
        byte[] narancs = qr.GetGraphic(5, "#FF8000", "#FFFFFF", false);

        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, fekete[..4]);
        // With the zone the image is modules × 5 pixels wide; without it, 8 modules fewer: a
        // 37-module matrix gives 185 and 145 pixels.
        Assert.Equal(data.ModuleMatrix.Count * 5, Width(fekete));
        Assert.Equal((data.ModuleMatrix.Count - 8) * 5, Width(narancs));
        // Dark colour first, then light: #FF8000 gives 255, 128, 0.
        Assert.Equal(new byte[] { 0, 0, 0, 255, 255, 255 }, Palette(fekete));
        Assert.Equal(new byte[] { 255, 128, 0, 255, 255, 255 }, Palette(narancs));
    }

    /// <summary>
    /// Units (AdminService's unit maintenance): a unit made and renamed, its staff, parameters
    /// (saved, listed, deleted), partner units, specialties, standard e-mail and insurer codes.
    /// </summary>
    [Fact]
    public async Task AUnitIsMadeAndItsSettingsKept()
    {
        using var s = SignedIn("egysegkarb");
        var a = s.Get<AdminService>();
        var db = s.Db;
        // A new unit (id 0) with only these fields set.
        var uj = Blank<EgysegKarbRecord>() with { BELSOKOD = "KARD", EGYSEGNEV = "Kardiológia", AKTIVEGYSEG = "I", RENDSZERTIPUS = "J" };

        // EgysegSave takes the HttpContext carrying the session.
        Assert.Equal("", a.EgysegSave(uj, s.Get<IHttpContextAccessor>().HttpContext));
        decimal id = db.EGYSEG.Single(e => e.BELSOKOD == "KARD").ID_EGYSEG;
        // With the id set the save renames the unit.
        Assert.Equal("", a.EgysegSave(uj with { ID_EGYSEG = id, EGYSEGNEV = "Kardiológiai szakrendelés" }, s.Get<IHttpContextAccessor>().HttpContext));
        Assert.Equal("Kardiológiai szakrendelés", await a.GetEgysegnevAsync(id));

        // Links the signed-in staff member to the new unit; the next save writes it along with the
        // specialty.
        db.Add(new EGYSKEZEL { IF_KEZELO = s.Kezelo, IF_EGYSEG = id });
        var szakma = await Add(s, new szakma { MEGNEV = "Kardiológia", SZAKMA = "0400", JELENTO = "I" });
        await db.SaveChangesAsync();
        Assert.Equal(["egysegkarb"], a.EgyKezeloList(id).Select(k => k.Belepokod));

        // Two parameters; B0's long text is "" and comes back as null, while B1's is kept.
        Assert.Equal("", a.EgyParamSave([new EgysKarbParamRec(id, "B0", "7", 0, null, 0, ""), new EgysKarbParamRec(id, "B1", "3", 0, null, 0, "hosszú")], s.Kezelo));
        var parameterek = await a.EgyParamListAsync(id);
        Assert.Equal(new[] { ("B0", "7", (string)null), ("B1", "3", "hosszú") }, parameterek.Select(p => (p.If_Param, p.Egysparam, p.Hparam)));
        // Deleting one parameter by its id writes a DEL row marked EGYSPARAM to the log database.
        Assert.Equal("", await a.EgysParamDelAsync(new GetNNSRec(parameterek[0].Id, null, null)));
        using (var log = web.Services.GetRequiredService<IDbContextFactory<LogDbContext>>().CreateDbContext())
            Assert.Contains(log.DbLog.Where(l => l.Marker == "EGYSPARAM").Select(l => l.Esemeny), e => e == "DEL");
        Assert.Equal(["B1"], (await a.EgyParamListAsync(id)).Select(p => p.If_Param));

        // The signed-in unit becomes the new unit's partner.
        Assert.Equal("", await a.EgysegEgyuttSave([(int)s.Egyseg], id));
        Assert.Equal([s.Egyseg], db.EGYSEG_EGYUTT.Where(e => e.FI_EGYSEG == id).Select(e => e.FI_EGYSEG_EGYUTT));
        // The specialty then shows as checked for the unit.
        Assert.Equal("", a.EgysegSzakmaSave([(int)szakma.ID_SZAKMA], id));
        Assert.True(a.SzakmaList(id).Single(sz => sz.Id_Szakma == szakma.ID_SZAKMA).IsChecked);

        Assert.Equal("", a.StandardEmailSave(id, "kardio@localhost"));
        // A second save replaces the unit's standard address.
        Assert.Equal("", a.StandardEmailSave(id, "kardiologia@localhost"));
        Assert.Equal("kardiologia@localhost", a.EgysStEmail(id).StEmail);

        // Insurer category, code and prescription number, read back for the unit.
        Assert.Equal("", a.EgysegKarbAmbKodSave(Blank<EgysKarbAmbkRec>() with { Fi_Jarterkat = "1", Fi_Kod = "K1", Receptszam = 5, Egyseg = id }));
        var kodok = a.EgysegKarbAmbKodok(id);
        Assert.Equal(("1", "K1", 5m), (kodok.Fi_Jarterkat, kodok.Fi_Kod, kodok.Receptszam));
    }

    /// <summary>
    /// Opening-hours calendar (AdminService, RENDELESI_IDOK): 20-minute slots generated for two
    /// Mondays, listed and shown as one block a day, Monday's slots copied to Wednesday (over a
    /// booked slot, whose booking goes with it), a day's slots and a single slot deleted (an
    /// unknown slot refused).
    /// </summary>
    [Fact]
    public void AUnitsOpeningHoursAreGeneratedCopiedAndDeleted()
    {
        using var s = SignedIn("rendelesiido");
        var a = s.Get<AdminService>();
        // A date one week ahead gives the Monday of its week.
        DateTime hetfo = a.GetElsoNap(DateTime.Today.AddDays(7));
        Assert.Equal(DayOfWeek.Monday, hetfo.DayOfWeek);

        // Two weeks of 20-minute slots for one patient each from 8:00 to 9:00 on Mondays: 8:00,
        // 8:20 and 8:40, three slots a Monday, six in all.
        Assert.Equal("", a.GenerateNewRendIdoSections(s.Egyseg, 2, 20, 1, "E", "8:00", "9:00", "N", hetfo.ToString("yyyy-MM-dd"), ["Monday"]));
        // The list from the first Monday covers both generated weeks.
        var idok = a.RendelesiIdoList(s.Egyseg, hetfo);
        Assert.Equal(new[] { hetfo.AddHours(8), hetfo.AddHours(8).AddMinutes(20), hetfo.AddHours(8).AddMinutes(40) }, idok.Take(3).Select(i => i.Kezd));
        Assert.Equal(6, idok.Count);
        // The calendar shows the day as one block from 8:00 to one second before 9:00, with the
        // 20-minute interval.
        var nap = Assert.Single(a.RendelesiIdokNaptar(s.Egyseg, hetfo, hetfo.AddDays(1)));
        Assert.Equal((hetfo.AddHours(8), hetfo.AddHours(9).AddSeconds(-1), 20), (nap.StartDate, nap.EndDate, nap.IntervalInMinutes));

        // A Wednesday slot of the same week with a booking on it.
        var szerda = s.Db.RENDELESI_IDOK.Add(new RENDELESI_IDOK { FI_EGYSEG = s.Egyseg, KEZD = hetfo.AddDays(2).AddHours(8), VEGE = hetfo.AddDays(2).AddHours(8).AddMinutes(20), OSZTAS = 20, BETEG = 1, KIIRAS = "08:00" }).Entity;
        s.Db.SaveChanges();
        s.Db.Add(new ELOJEGYZETTEK { FI_RENDIDO = szerda.ID_RENDIDO, FI_BETEG = 1, TIPUS = "E" });
        s.Db.SaveChanges();
        // Copies the first Monday's slots to that week's Wednesday; the slot already there goes,
        // and its booking with it.
        Assert.Equal("", a.SaveRendelesiIdokTovabb(s.Egyseg, 1, ["Wednesday"], hetfo, hetfo));
        Assert.Empty(s.Db.ELOJEGYZETTEK.Where(e => e.FI_RENDIDO == szerda.ID_RENDIDO));
        // Wednesday now holds Monday's three times and no others.
        Assert.Equal(new[] { hetfo.AddDays(2).AddHours(8), hetfo.AddDays(2).AddHours(8).AddMinutes(20), hetfo.AddDays(2).AddHours(8).AddMinutes(40) },
            a.RendelesiIdoList(s.Egyseg, hetfo).Where(i => i.Kezd.Date == hetfo.AddDays(2)).Select(i => i.Kezd));

        // Deletes the second Monday's slots.
        Assert.Equal("", a.RendIdokDelete(s.Egyseg, hetfo.AddDays(7), hetfo.AddDays(8)));
        Assert.Equal("", a.DeleteRendIdoRow(idok[0].Id_Rendido));
        Assert.Equal("Nem található a rekord!", a.DeleteRendIdoRow(-5));
        // 3 + 3 + 3 slots, minus the second Monday's 3, minus the single row: 5.
        Assert.Equal(5, a.RendelesiIdoList(s.Egyseg, hetfo).Count);
    }

    /// <summary>
    /// Menus and templates (AdminService's menu editor, text templates, examination-template copy
    /// targets; DocumentService's menu export and import): menu items saved and renamed, exported
    /// and imported (an existing item kept), a text template saved, read, changed and deleted, and
    /// the FESZ units an examination template can be copied to.
    /// </summary>
    [Fact]
    public async Task MenusAndTextTemplatesAreEditedExportedAndImported()
    {
        using var s = SignedIn("menuszerk");
        var a = s.Get<AdminService>();
        var ds = s.Get<DocumentService>();
        // A menu item of type tmenu in module fesz with the given id, parent, name and order.
        Elojegyzes.Bll.MenuszerkRec Item(string id, string parent, string nev, int sorrend) => new(id, parent, nev, "item", "fa-x", "/Teszt/" + id, sorrend, "tmenu", "fesz", null);

        Assert.Equal("", a.SaveMenuszerk([Item("TM1", "", "Teszt főmenü", 1), Item("TM2", "TM1", "Teszt almenü", 2)]));
        // Saving an existing id renames that item.
        Assert.Equal("", a.SaveMenuszerk([Item("TM2", "TM1", "Átnevezett almenü", 2)]));
        // Links TM1 to the signed-in unit.
        s.Db.Add(new EgysegMenuSzerk { If_menu = "TM1", If_egyseg = s.Egyseg, Tipus = "tmenu", ParentId = "", MenuName = "Teszt főmenü", MenuType = "item", Action = "/Teszt/TM1", Sorrend = 1, Modul = "fesz" });
        await s.Db.SaveChangesAsync();
        // db counts unit links: 1 for TM1, 0 for TM2.
        Assert.Equal(new[] { ("TM1", "Teszt főmenü", (int?)1), ("TM2", "Átnevezett almenü", (int?)0) }, a.GetMenuszerk().Where(m => m.Tipus == "tmenu").Select(m => (m.Id, m.MenuName, m.db)));

        Assert.Contains(ds.GetMenuExport(), m => m.Id == "TM2");
        // The ids go as a quoted comma list after a "title" entry.
        var export = ds.GetMenuForExport("'title,TM1,TM2'");
        Assert.Equal(["TM1", "TM2"], export.Select(m => m.Id).Order());
        export.Add(new Elojegyzes.Bll.MenuszerkClass("TM3", "TM1", "Importált menü", "item", "", "/Teszt/TM3", 3, "tmenu", "fesz"));
        // The two exported items are updated and the added TM3 is new.
        Assert.Equal("Sikeres importálás! Új: 1, Frissítve: 2, Kihagyva: 0", ds.ImportMenu(export, s.Kezelo));
        Assert.Equal("Importált menü", a.GetMenuszerk().Single(m => m.Id == "TM3").MenuName);

        // A new template (no id) of type L for the unit.
        Assert.Equal("", a.SaveSzovegSablon(new GetSSSDDDRec("Lelet bevezető", "L", "Tisztelt Kolléga! A vizsgálat eredménye:", null, null, null), s.Egyseg));
        var sablon = Assert.Single(a.SzovegSablonList(s.Egyseg));
        Assert.Equal("Tisztelt Kolléga! A vizsgálat eredménye:", a.GetSzovegSablon(sablon.Id_Szoveg, "L").Szoveg_New);
        // The same name with the template's id changes its text.
        Assert.Equal("", a.SaveSzovegSablon(new GetSSSDDDRec("Lelet bevezető", "L", "Kedves Kolléga!", sablon.Id_Szoveg, null, null), s.Egyseg));
        Assert.Equal("Kedves Kolléga!", a.GetSzovegSablon(sablon.Id_Szoveg, "L").Szoveg_New);
        Assert.Equal("", a.DeleteSzovegSablon(sablon.Id_Szoveg));
        // A second delete finds nothing and answers the message.
        Assert.Equal("Nem található a sablon!", a.DeleteSzovegSablon(sablon.Id_Szoveg));
        Assert.Empty(a.SzovegSablonList(s.Egyseg));

        // Two units of type E; template 77 belongs to the first.
        var fesz1 = await Add(s, new EGYSEG { BELSOKOD = "FSZ1", EGYSEGNEV = "Üzemorvos 1", AKTIVEGYSEG = "I", RENDSZERTIPUS = "E" });
        var fesz2 = await Add(s, new EGYSEG { BELSOKOD = "FSZ2", EGYSEGNEV = "Üzemorvos 2", AKTIVEGYSEG = "I", RENDSZERTIPUS = "E" });
        var vizsgSablon = await Add(s, new FE_VIZSGALAT_SABLON { ID_FE_V_SABLON = 77, ID_EGYSEG = fesz1.ID_EGYSEG });
        // The second unit is offered as a copy target, as "code - name".
        Assert.Contains(a.DD_VizsgSabEgyseg(), i => i.Value == fesz2.ID_EGYSEG.ToString() && i.Text == "FSZ2 - Üzemorvos 2");
        var cel = a.CopyEgysegList(77).Single(c => c.Id_Egyseg == fesz2.ID_EGYSEG);
        Assert.Equal(("FSZ2", "Üzemorvos 2"), (cel.Belsokod, cel.Egysegnev));
        // The template's own unit is not a copy target.
        Assert.DoesNotContain(a.CopyEgysegList(77), c => c.Id_Egyseg == fesz1.ID_EGYSEG);
    }

    /// <summary>
    /// Form templates (AdminService's FORMS: save for two units, list, load, fill with a patient's
    /// data; DocumentService's form export and import): a referral form saved for two units,
    /// listed per unit and print technique, filled in for a patient, exported, and imported into
    /// a third unit (the same form again skipped).
    /// </summary>
    [Fact]
    public async Task AFormTemplateIsSavedFilledExportedAndImported()
    {
        using var s = SignedIn("nyomtatvany");
        var a = s.Get<AdminService>();
        var ds = s.Get<DocumentService>();
        var masik = await Add(s, new EGYSEG { BELSOKOD = "NY2", EGYSEGNEV = "Nyomtató egység", AKTIVEGYSEG = "I" });
        var harmadik = await Add(s, new EGYSEG { BELSOKOD = "NY3", EGYSEGNEV = "Import egység", AKTIVEGYSEG = "I" });
        // Form type 41, whose SZURES and TIPUS the saved form takes on.
        await Add(s, new NYOMTATVANYTIPUS { SZOVEG = "Beutaló", TIPUS = "B", SZURES = "beteg", ID = 41 });
        var beteg = await Add(s, new BETEG { TAJ = "444555666", BETEGNEV = "Nyomtatott Nándor", VAROS = "Győr", SZULDAT = new DateTime(1970, 10, 20), MODDATUM = DateTime.Now });
        // The same form for a given unit: label, HTML with {betegnev}, {taj} and {varos}, type 41,
        // fixed layout numbers, and technique H.
        EgysegSelectForms Unit(decimal egyseg) => new(true, egyseg, "Beutaló lap", "<p>Név: {betegnev}, TAJ: {taj}, {varos}</p>", "Beutaló", 41, 10, 10, 10, 10, 210, 297, "I", "H", "P", DateTime.Today.AddYears(1), "1", null, null);

        // One save for both units.
        Assert.Equal("", a.SaveForms([Unit(s.Egyseg), Unit(masik.ID_EGYSEG)], s.Kezelo));
        var lap = Assert.Single(a.GetFormsEgys(s.Egyseg));
        Assert.Equal(("Beutaló lap", "beteg", "B"), (lap.Label, lap.szures, lap.tipus));
        // The other unit has the form under technique H and not under P.
        Assert.Single(a.GetFormsEgysegTech(masik.ID_EGYSEG, "H"));
        Assert.Empty(a.GetFormsEgysegTech(masik.ID_EGYSEG, "P"));
        // The stored HTML comes back with its placeholders.
        Assert.Equal("<p>Név: {betegnev}, TAJ: {taj}, {varos}</p>", a.FormsSelectLoad("Beutaló lap", s.Egyseg));
        // Filling for the patient replaces each placeholder with the patient's name, TAJ and city;
        // the result is HTML-encoded, hence the decode.
        Assert.Contains("<p>Név: Nyomtatott Nándor, TAJ: 444555666, Győr</p>",
            System.Net.WebUtility.HtmlDecode(a.GetFormsDocument(new FormsSelectRec(lap.Id_froms, lap.Label, "beteg", "beteg", null, null, beteg.ID_BETEG, null, null, null), s.Kezelo)));
        Assert.Equal(["Beutaló"], a.GetNyomtatvanyTipus().Select(n => n.Szoveg));
        // Non-ASCII letters become hexadecimal character references: Á becomes &#xC1;.
        Assert.Equal("&#xC1;rv&#xED;zt&#x171;r&#x151;", a.StringToHtml("Árvíztűrő"));

        Assert.Contains(ds.GetFormsExport(), f => f.id == lap.Id_froms);
        // Selected by a quoted comma list after a "title" entry.
        var export = ds.GetFormsForExport($"'title,{lap.Id_froms}'");
        Assert.Equal("Beutaló lap", Assert.Single(export).LABEL);
        // A copy for the third unit is added to the export; the exported original already exists
        // and is skipped.
        export.Add(new FormsExportDto { LABEL = export[0].LABEL, FI_EGYSEG = harmadik.ID_EGYSEG, DOCUMENT = export[0].DOCUMENT, Fi_szoveg = "Beutaló", Fi_tipus = 41, LATHATO = "I", TECH = "H" });
        Assert.Equal("Sikeres importálás! Új: 1, Frissítve: 0, Kihagyva: 1", ds.ImportForms(export, s.Kezelo));
        Assert.Equal("<p>Név: {betegnev}, TAJ: {taj}, {varos}</p>", a.FormsSelectLoad("Beutaló lap", harmadik.ID_EGYSEG));
    }

    /// <summary>
    /// Appointments (ElojegyzesService on a unit's consulting slots, RENDELESI_IDOK): a patient
    /// booked into a slot (the taken slot refused to a second patient), the slot's patient, the
    /// unit's first free time, the booking logged and cancelled (the slot free again), the month's
    /// days, examination types and the staff who take bookings.
    /// </summary>
    [Fact]
    public async Task AnAppointmentIsBookedLoggedAndCancelled()
    {
        using var s = SignedIn("elojegyzo");
        var es = s.Get<Elojegyzes.Bll.ElojegyzesService>();
        var db = s.Db;
        // The day the two slots lie on, two days ahead.
        DateTime holnap = DateTime.Today.AddDays(2);
        // Two 20-minute slots at 10:00 and 10:20, one patient each.
        var elso = await Add(s, new RENDELESI_IDOK { FI_EGYSEG = s.Egyseg, KEZD = holnap.AddHours(10), VEGE = holnap.AddHours(10).AddMinutes(20), OSZTAS = 20, BETEG = 1, KIIRAS = "10:00" });
        var masodik = await Add(s, new RENDELESI_IDOK { FI_EGYSEG = s.Egyseg, KEZD = holnap.AddHours(10).AddMinutes(20), VEGE = holnap.AddHours(10).AddMinutes(40), OSZTAS = 20, BETEG = 1, KIIRAS = "10:20" });
        var anna = await Add(s, new BETEG { TAJ = "555666777", BETEGNEV = "Előjegyzett Anna", SZULDAT = new DateTime(1960, 6, 6), MODDATUM = DateTime.Now });
        var bela = await Add(s, new BETEG { TAJ = "555666888", BETEGNEV = "Késő Béla", SZULDAT = new DateTime(1961, 6, 6), MODDATUM = DateTime.Now });
        // Only the unit's first free time is returned: 10:00.
        Assert.Equal(holnap.AddHours(10), Assert.Single(es.GetSzabadIdopont(s.Egyseg.ToString(), DateTime.Today, 0)).Idopont);

        // The text after | becomes the card row's note.
        Assert.Equal("", es.DailyElojegyzesSave(new Model.DailyNewElojegyz((int)elso.ID_RENDIDO, (int)anna.ID_BETEG, "Kontroll|fáj a térde", "E", "N", "N", elso.KEZD), s.Kezelo, (int)s.Egyseg));
        // A second patient on the taken slot gets the code mar_elfoglalt_idopont.
        Assert.Equal("mar_elfoglalt_idopont", es.DailyElojegyzesSave(new Model.DailyNewElojegyz((int)elso.ID_RENDIDO, (int)bela.ID_BETEG, "", "E", "N", "N", elso.KEZD), s.Kezelo, (int)s.Egyseg));
        var kart = db.KARTONOZO.Single(k => k.FI_RENDIDO == elso.ID_RENDIDO);
        // The card row: note, type E, and the booking row's patient.
        Assert.Equal(("fáj a térde", "E", anna.ID_BETEG), (kart.MEGJ, kart.TIPUS, db.ELOJEGYZETTEK.Single(e => e.ID_ELOJEGYZETT == kart.FI_ELOJEGYZETT).FI_BETEG.Value));
        Assert.Equal([(decimal?)anna.ID_BETEG], es.GetRendidoIdBetegId(elso.ID_RENDIDO).Select(r => r.Ertek));
        // With 10:00 taken, the first free time is 10:20.
        Assert.Equal(masodik.KEZD, Assert.Single(es.GetSzabadIdopont(s.Egyseg.ToString(), DateTime.Today, 0)).Idopont);

        // Writes the card row to NAPLO_TEMP with status E.
        es.KartonozoNaplo(kart.id_kart);
        Assert.Equal("E", db.NAPLO_TEMP.Single(n => n.FI_BETEG == anna.ID_BETEG).STATUS);
        // Cancels the booking with a reason.
        Assert.Equal("", es.DailyElojegyzesDelete(elso.ID_RENDIDO, anna.ID_BETEG, s.Kezelo, "Lemondta telefonon", kart.id_kart, null));
        db.ChangeTracker.Clear();
        kart = db.KARTONOZO.Find(kart.id_kart);
        // The card row stays, with type T, the reason and no slot.
        Assert.Equal(("T", "Lemondta telefonon", (decimal?)null), (kart.TIPUS, kart.TORLES_MEGJ, kart.FI_RENDIDO));
        Assert.Empty(db.ELOJEGYZETTEK.Where(e => e.FI_BETEG == anna.ID_BETEG));
        // The slot is free again and first again.
        Assert.Equal(holnap.AddHours(10), Assert.Single(es.GetSzabadIdopont(s.Egyseg.ToString(), DateTime.Today, 0)).Idopont);

        // The calendar of a leap-year February has 29 days.
        Assert.Equal(29, es.GetCalendarDays(new DateTime(2028, 2, 17)).Count);
        // An examination type of 15 minutes, listed and then deleted.
        var tipus = await Add(s, new ELVEGEZHETO_VIZSGALAT_TIPUSOK { MEGNEV = "Előjegyzési próba", ARCHIV = "N", PERC = 15 });
        Assert.Contains(es.GetElojegyzVizsgTipus(), v => v.Megnev == "Előjegyzési próba");
        Assert.Equal("", es.DelElojegyzVizsg(tipus.ID_V_TIPUS));
        var en = es.GetKElo().Single(k => k.Id == s.Kezelo);
        // Turning the staff member's flag off is read back.
        es.SetKElo([en with { Jel = false }]);
        Assert.False(es.GetKElo().Single(k => k.Id == s.Kezelo).Jel);
    }

    /// <summary>
    /// Online booking (ElojegyzesService on the 5-minute day slots, Rendelesi_Nap): the booking
    /// summary, a new patient books 10 minutes (patient, booked slots, card row, confirmation
    /// mail), the same time refused to another, the same patient books a second time (found, not
    /// recorded again), arrives, and the first booking is cancelled (its slots free again).
    /// </summary>
    [Fact]
    public async Task AnOnlineBookingIsMadeRefusedWhenTakenAndCancelled()
    {
        using var s = SignedIn("onlinefoglalo");
        var es = s.Get<Elojegyzes.Bll.ElojegyzesService>();
        var db = s.Db;
        // Three days ahead at 9:00.
        DateTime kezd = DateTime.Today.AddDays(3).AddHours(9);
        // Six 5-minute slots, each with one free place.
        var napok = Enumerable.Range(0, 6).Select(i => new Rendelesi_Nap { EgysegId = (int)s.Egyseg, Kezd = kezd.AddMinutes(5 * i), Vege = kezd.AddMinutes(5 * i + 5), Szabad = 1, Idopont = "" }).ToList();
        db.AddRange(napok);
        // A staff row with login WEBES and counter row 03 at 41; the new patient's TAJ comes out
        // as X00000042.
        db.AddRange(new KEZELO { BELEPOKOD = "WEBES", KEZELONEV = "Webes foglalás", AKTIVKEZELO = "N", MODDATUM = DateTime.Now }, new _RENPAR { ID_RENPAR = "03", RENPARNEV = "Saját azonosító", RENNUMERIC = 41 });
        var vizsg = await Add(s, new ELVEGEZHETO_VIZSGALAT_TIPUSOK { MEGNEV = "Laborvizsgálat", ARCHIV = "N", PERC = 10 });
        // An online booking of 10 minutes for a slot, with name, mother's name, birth date, e-mail
        // and telephone.
        Elojegyzes.Services.BetegTempElojegyzesSave Foglalas(Rendelesi_Nap nap, string nev, string email) =>
            new(nap.Id, s.Egyseg, vizsg.ID_V_TIPUS, null, nev, "Anyja " + nev, new DateTime(1995, 5, 5), "N", email, "+36301112233", true, true, false, 10);

        // The summary shows the unit name, the examination and the slot's start.
        var osszegzes = es.getFoglalasAnonim(napok[0].Id, s.Egyseg, vizsg.ID_V_TIPUS);
        Assert.Equal(("Egység onlinefoglalo", "Laborvizsgálat", (DateTime?)kezd), (osszegzes.egyseg, osszegzes.vizsg, osszegzes.rendidoDatum));

        // The answer starts with the confirmation's greeting.
        Assert.StartsWith("**Kedves <b>Online Olga!</b>", es.SaveFoglalasFromNet(Foglalas(napok[0], "Online Olga", "olga@localhost")));
        var olga = db.BETEG.Single(b => b.BETEGNEV == "Online Olga");
        // The new patient is temporary (TEMP_BETEG I), with TAJ X00000042 and the e-mail stored in
        // TELEFON2.
        Assert.Equal(("X00000042", "I", "olga@localhost"), (olga.TAJ, olga.TEMP_BETEG, olga.TELEFON2));
        db.ChangeTracker.Clear();
        // 10 minutes take two slots: the first goes from 1 to 0, the second from 1 to -1, and the
        // third stays 1.
        Assert.Equal(new[] { 0, -1, 1 }, db.Rendelesi_Nap.Where(r => r.EgysegId == (int)s.Egyseg).OrderBy(r => r.Kezd).Take(3).Select(r => r.Szabad));
        // One booking row per slot.
        Assert.Equal(2, db.BETEG_ELOJEGYZETTEK.Count(e => e.FI_BETEG == olga.ID_BETEG));
        var kart = db.KARTONOZO.Single(k => k.IF_BETEG == olga.ID_BETEG);
        // The card row points at the first slot.
        Assert.Equal(napok[0].Id, kart.FI_DINAMYC_RENDIDO);
        Assert.Contains("Laborvizsgálat", db.Email.Single(e => e.EmailCim == "olga@localhost").Body);

        // A booking starting in the taken second slot is refused.
        Assert.Equal("Sajnos a kiválasztott időpont már foglalt! Kérjük, válasszon másikat!", es.SaveFoglalasFromNet(Foglalas(napok[1], "Másik Márk", "mark@localhost")));
        // The same name and e-mail at the fifth slot books again without a second patient row.
        Assert.StartsWith("**Kedves <b>Online Olga!</b>", es.SaveFoglalasFromNet(Foglalas(napok[4], "Online Olga", "olga@localhost")));
        Assert.Equal(1, db.BETEG.Count(b => b.BETEGNEV == "Online Olga"));

        Assert.Equal("", es.SetBetegMegerkezett(kart.id_kart, s.Kezelo));
        Assert.Equal(kezd, es.GetKezdValue(napok[0].Id));
        // Cancels the first booking by its slot.
        es.ElojegyzTorles(napok[0].Id, s.Kezelo);
        db.ChangeTracker.Clear();
        // The first two slots are back to 1; the second booking's slots keep 0 and -1.
        Assert.Equal(new[] { 1, 1, 1, 1, 0, -1 }, db.Rendelesi_Nap.Where(r => r.EgysegId == (int)s.Egyseg).OrderBy(r => r.Kezd).Select(r => r.Szabad));
        // The two rows left belong to the second booking.
        Assert.Equal(2, db.BETEG_ELOJEGYZETTEK.Count(e => e.FI_BETEG == olga.ID_BETEG));
    }

    /// <summary>
    /// FESZ dictionaries (SzotarService): an exposure category with two types (one deleted),
    /// protective equipment, work-restriction and driving-licence types saved, changed and deleted.
    /// </summary>
    [Fact]
    public async Task FeszDictionariesAreKept()
    {
        using var s = SignedIn("szotaros");
        var sz = s.Get<SzotarService>();

        // A new category (id 0); "" means saved.
        Assert.Equal("", sz.ExpKatSave(new SzotarModel.ExpKategoriaRec(0, "Zaj", 1, "I", null)));
        var kat = sz.ExpKategoriaList().Single(k => k.Nev == "Zaj");
        // Two types of it, with codes Z1 and Z2.
        Assert.Equal("", sz.ExpTipSave(new SzotarModel.ExpTipusRec(0, kat.Id_Exp_Kat, "Impulzuszaj", 1, "I", "Z1")));
        Assert.Equal("", sz.ExpTipSave(new SzotarModel.ExpTipusRec(0, kat.Id_Exp_Kat, "Folyamatos zaj", 2, "I", "Z2")));
        var tipusok = sz.ExpTipList(kat.Id_Exp_Kat);
        Assert.Equal(["Folyamatos zaj", "Impulzuszaj"], tipusok.Select(t => t.Nev).Order());
        // Deleting Z1 leaves only Z2.
        Assert.Equal("", sz.ExpTipDel(tipusok.Single(t => t.Kod == "Z1").Id_Exp_Tip));
        Assert.Equal(["Z2"], sz.ExpTipList(kat.Id_Exp_Kat).Select(t => t.Kod));

        Assert.Equal("", sz.SaveVedofelszTipus(new SzotarModel.VedofelszerelesClass(0, "Füldugó", "I")));
        var ved = sz.GetVedofelszTipusok().Single(v => v.Nev == "Füldugó");
        // Saving with the id renames the equipment type.
        Assert.Equal("", sz.SaveVedofelszTipus(new SzotarModel.VedofelszerelesClass(ved.Id_Ved_Felsz_Tip, "Fültok", "I")));
        Assert.Equal("Fültok", sz.GetVedofelszTipusok().Single(v => v.Id_Ved_Felsz_Tip == ved.Id_Ved_Felsz_Tip).Nev);
        Assert.Equal("", sz.DelVedofelszTipus(ved.Id_Ved_Felsz_Tip));

        // Category M, which the restriction list shows by name.
        await Add(s, new FE_KORLATOZAS_TIPUS_KAT { KAT = "M", NEV = "Munkavégzés", ERVENYES = "I" });
        // The restriction list joins each type with its category's name.
        Assert.Equal("", sz.SaveKorlatozas(new SzotarModel.KorlatozasTipRec(0, "K1", "Magasban nem dolgozhat", "I", "M", null)));
        var korl = sz.KorlatozasList().Single(k => k.Kod == "K1");
        Assert.Equal(("Magasban nem dolgozhat", "Munkavégzés"), (sz.GetKorlatozas(korl.Id_Korl_Tip.Value).Nev, korl.Katnev));
        Assert.Equal("", sz.DelKorlatozas(korl.Id_Korl_Tip.Value));

        // A driving-licence type J1, saved and then deleted.
        Assert.Equal("", sz.SaveJogsiTipus(new SzotarModel.JogsiTipusClass(0, "Első jogosítvány", "I", "J1")));
        var jogsi = sz.JogsiTipusList().Single(j => j.Kod == "J1");
        Assert.Equal("", sz.DelJogsiTipus(jogsi.Id_Jogsi_Tip));
        Assert.DoesNotContain(sz.JogsiTipusList(), j => j.Kod == "J1");
    }

    /// <summary>
    /// FESZ pickers, SMS setup, performable examinations and procedures (SzotarService): visit
    /// types and kinds, doctors, result codes; the SMS settings made on first read and saved;
    /// an examination type and a procedure added, changed and (the examination) removed.
    /// </summary>
    [Fact]
    public async Task FeszPickersSmsSetupExaminationsAndProceduresAreKept()
    {
        using var s = SignedIn("szotarvalaszto");
        var sz = s.Get<SzotarService>();
        var db = s.Db;
        // Two visit types with different tipus values, a kind of each, an O-type staff member, and
        // result codes with ARCHIV N and ARCHIV I.
        db.AddRange(new FE_V_JELLEG_TIP { KOD = "E", NEV = "Előzetes", tipus = "1", ERVENYES = "I" }, new FE_V_JELLEG_TIP { KOD = "X", NEV = "Egyéb", tipus = "2", ERVENYES = "I" },
            new FE_V_JELLEG { JELLEG_KOD = "E1", FI_KOD = "E", NEV = "Munkába lépés előtti", ERVENYES = "I" }, new FE_V_JELLEG { JELLEG_KOD = "X1", FI_KOD = "X", NEV = "Más", ERVENYES = "I" },
            new KEZELO { BELEPOKOD = "uzemorv", KEZELONEV = "Üzemorvos Ödön", KEZELOTIP = "O", AKTIVKEZELO = "I", MODDATUM = DateTime.Now },
            new FE_EREDMENY_KOD { KOD = "1", MEGNEV = "Alkalmas", ARCHIV = "N" }, new FE_EREDMENY_KOD { KOD = "9", MEGNEV = "Régi", ARCHIV = "I" });
        await db.SaveChangesAsync();

        // Only the type with tipus 1 is offered.
        Assert.Equal(["Előzetes"], sz.GetFeszTipusValaszt().Select(t => t.Nev));
        // The codes go as a quoted list; "undefined" matches nothing and E gives its kind.
        Assert.Equal(["Munkába lépés előtti"], sz.GetFeszJellegValaszt("'undefined','E'").Select(j => j.Nev));
        Assert.Contains(sz.GetOrvosokValogatasa(), o => o.Kezelonev == "Üzemorvos Ödön");
        Assert.Equal(["1"], sz.GetFeszEredmeny().Select(e => e.Kod));

        // The first read creates the seven SMS settings.
        var sms = sz.SmsSetupParams();
        Assert.Equal(7, sms.SmsSetupList.Count);
        sms.SmsUzenet = "Holnap {ido} órakor várjuk!";
        // The save gets only two settings: SMS_kuldes with a text value and SMS_kuldes_ora with a
        // number.
        sms.SmsSetupList = [new("SMS_kuldes", "I", null, ""), new("SMS_kuldes_ora", "", 18, "")];
        Assert.Equal("", sz.SmsSetupSave(sms));
        var mentett = sz.SmsSetupParams();
        // Message text, the text setting and the numeric setting are read back.
        Assert.Equal(("Holnap {ido} órakor várjuk!", "I", 18m), (mentett.SmsUzenet, mentett.SmsSetupList.Single(p => p.Id == "SMS_kuldes").C_Ertek, mentett.SmsSetupList.Single(p => p.Id == "SMS_kuldes_ora").N_Ertek.Value));

        // A new type with Perc -1 and no other fields.
        var uj = Blank<Model.VizsgTipusokRec>() with { Megnev = "Terheléses EKG", Perc = -1, Fi_Egyseg = s.Egyseg };
        Assert.Equal("", sz.ElvegezhetoVizsgAddOrUpd(uj));
        decimal vizsgId = db.ELVEGEZHETO_VIZSGALAT_TIPUSOK.Single(v => v.MEGNEV == "Terheléses EKG").ID_V_TIPUS;
        var vizsg = sz.ElvegezhetoVizsgEdit(vizsgId);
        // Read back, Perc is 5 and both flags are N.
        Assert.Equal((5m, "N", "N"), (vizsg.Perc.Value, vizsg.Archiv, vizsg.MegbizottFoglalhat));
        Assert.Equal("", sz.ElvegezhetoVizsgAddOrUpd(vizsg with { Perc = 30 }));
        Assert.Equal(30m, sz.ElvegezhetoVizsgEdit(vizsgId).Perc);
        // After removal the edit read gives null.
        sz.ElvegezhetoVizsgTorles(vizsgId, s.Kezelo);
        Assert.Null(sz.ElvegezhetoVizsgEdit(vizsgId));

        // A new procedure with 120 points, then changed to 150.
        Assert.Equal("", await sz.SaveBeav(new UserModel.BeavKodRec(0, "42010", "Vérnyomásmérés", 120, "I", "", "I")));
        var beav = (await sz.BeavList()).Single(b => b.Beavkod == "42010");
        Assert.Equal("", await sz.SaveBeav(beav with { NemetPont = 150 }));
        Assert.Equal(150m, (await sz.BeavEdit(beav.Id_Beav)).NemetPont);
    }

    /// <summary>
    /// EESZT queue administration (EESZTService): communication types saved, listed and deleted;
    /// requests queued for the agent (EHR document add and delete, event catalogue entries added
    /// and deleted; refused for a doctor without an EESZT user), sent again, their XML shown, and
    /// an attendance's versions listed.
    /// </summary>
    [Fact]
    public async Task EesztRequestsAreQueuedForTheAgentAndAdministered()
    {
        using var s = SignedIn("eesztsor");
        var ee = s.Get<EESZTService>();
        var db = s.Db;
        // One doctor with an EESZT user and one without.
        var doki = await Add(s, new KEZELO { BELEPOKOD = "eesztdoki", KEZELONEV = "EESZT Doktor", EESZT_USER = "E12345", AKTIVKEZELO = "I", MODDATUM = DateTime.Now });
        var nincs = await Add(s, new KEZELO { BELEPOKOD = "eesztnelkul", KEZELONEV = "Kód Nélküli", AKTIVKEZELO = "I", MODDATUM = DateTime.Now });
        var beteg = await Add(s, new BETEG { TAJ = "666777888", BETEGNEV = "EESZT Erika", SZULDAT = new DateTime(1988, 8, 8), MODDATUM = DateTime.Now });
        // A closed event of the patient with the given doctor.
        HISTORY Esemeny(decimal orvos) => new() { FI_BETEG = beteg.ID_BETEG, FI_EGYSEG = s.Egyseg, FI_KEZELOORVOS = orvos, FI_FELVIVO = s.Kezelo, HISTTIPUS = "J", HISTLEZARVA = "I", ERKEZESIDO = DateTime.Now, MODDATUM = DateTime.Now };
        var hist = await Add(s, Esemeny(doki.ID_KEZELO));
        var masik = await Add(s, Esemeny(nincs.ID_KEZELO));
        // Unit parameters Y2 and Y6, where Y6's value KOMM-7 shows up as the catalogue row's
        // KOMM_ID, and two versions of one attendance.
        db.AddRange(new EGYSPARAM { IF_EGYSEG = s.Egyseg, IF_PARAM = "Y2", Egysparam = "I", FI_KEZELO = s.Kezelo, MODDATUM = DateTime.Now },
            new EGYSPARAM { IF_EGYSEG = s.Egyseg, IF_PARAM = "Y6", Egysparam = "KOMM-7", FI_KEZELO = s.Kezelo, MODDATUM = DateTime.Now },
            new EESZT_KAT_VERSION { ID = "ATT-1", DATUM = "2026.01.02", MUVELET = "add", STATUS = "OK", VERSION = "1", ATTENDANCE_ID = "A1" },
            new EESZT_KAT_VERSION { ID = "ATT-1", DATUM = "2026.01.05", MUVELET = "update", STATUS = "OK", VERSION = "2", ATTENDANCE_ID = "A1" });
        await db.SaveChangesAsync();

        // Two communication types, listed, then the REC one deleted.
        Assert.Equal("", ee.EesztKommTipSave([new(0, "EHR", "EHRAddOrUpdateDoc", "X509", "dokumentum", "I"), new(0, "REC", "AddPrescription", "OTP", "", "N")], s.Kezelo));
        var tipusok = ee.EesztKommTipList(s.Kezelo);
        Assert.Equal(["AddPrescription", "EHRAddOrUpdateDoc"], tipusok.Select(t => t.FUGGVENY).Order());
        Assert.Equal("", ee.DelKommTip(tipusok.Single(t => t.MODUL == "REC").ID_EESZT_KOMM_TIPUS, s.Kezelo));
        Assert.DoesNotContain(ee.EesztKommTipList(s.Kezelo), t => t.MODUL == "REC");

        // Queues an EHR document add, an EHR delete, a catalogue add and a catalogue delete for
        // the event; each answers "".
        Assert.Equal("", ee.ehrAddDoc(hist.ID_HISTORY));
        Assert.Equal("", ee.EhrDeleteDoc(hist.ID_HISTORY, "DOC-9", "2"));
        Assert.Equal("", ee.KatAddEvent($"{hist.ID_HISTORY}-A-B", "addEventEntry"));
        Assert.Equal("", ee.DeleteKatEventryMore($"{hist.ID_HISTORY}", ""));
        // The event of the doctor without an EESZT user is refused, and nothing is queued for it.
        Assert.Equal("Nincs beállítva a kezelő EESZT kódja!", ee.ehrAddDoc(masik.ID_HISTORY));
        var sor = db.EESZT_KOMMUNIKACIO.Where(e => e.FI_HISTORY == hist.ID_HISTORY).OrderBy(e => e.ID_EESZT_KOMMUNIKACIO).ToList();
        // Queue rows in insertion order as module, function, type, request and user: the delete
        // carries "DOC-9|2", and the catalogue rows carry X509 as user.
        Assert.Equal(new[] { ("EHR", "EHRAddOrUpdateDoc", "X509", "", "E12345"), ("EHR", "deleteDocument", "OTP", "DOC-9|2", "E12345"), ("KAT", "addEventEntry", "X509", "", "X509"), ("KAT", "deleteEventEntry", "X509", "", "X509") },
            sor.Select(e => (e.MODUL, e.FUGGVENY, e.KOMM_TIPUS, e.KERES, e.EESZT_USER)));
        Assert.Equal("KOMM-7", sor[2].KOMM_ID);
        Assert.Empty(db.EESZT_KOMMUNIKACIO.Where(e => e.FI_HISTORY == masik.ID_HISTORY));

        // The agent stand-in answers the rows marked "I" whenever it runs: the rows sent again
        // and shown here are held ("H", a mark it leaves alone) until then.
        DateTime ido = new DateTime(2026, 1, 15, 10, 30, 0);
        // Three rows held with H, each with one-line request XML.
        var tartott = Enumerable.Range(0, 3).Select(i => new EESZT_KOMMUNIKACIO { FI_HISTORY = hist.ID_HISTORY, FI_KEZELO = doki.ID_KEZELO, MODUL = "EHR", FUGGVENY = "getDocument" + i,
            KULDENDO = "H", KERES_DATUM = ido, KERES_XML = "<kerelem><dokumentum>lelet</dokumentum></kerelem>" }).ToList();
        db.AddRange(tartott);
        await db.SaveChangesAsync();
        // Sends the first two again, marked I; the third keeps H.
        Assert.Equal("", ee.EESZTKommunikacioUjrakuldes($"'title,{tartott[0].ID_EESZT_KOMMUNIKACIO},{tartott[1].ID_EESZT_KOMMUNIKACIO}'", "I"));
        db.ChangeTracker.Clear();
        Assert.Equal([false, false, true], tartott.Select(t => db.EESZT_KOMMUNIKACIO.Find(t.ID_EESZT_KOMMUNIKACIO).KULDENDO == "H"));
        // The XML view indents the request with two spaces and Environment.NewLine.
        string xml = "<kerelem>" + Environment.NewLine + "  <dokumentum>lelet</dokumentum>" + Environment.NewLine + "</kerelem>";
        // A row without an answer shows an empty answer XML.
        Assert.Equal((xml, ""), (ee.EesztKommXML(tartott[2].ID_EESZT_KOMMUNIKACIO).KeresXML, ee.EesztKommXML(tartott[2].ID_EESZT_KOMMUNIKACIO).ValaszXML));
        // The same request is found by event, module, function and request time.
        Assert.Equal(xml, ee.EesztKatEllenorXML(hist.ID_HISTORY, "EHR", "getDocument2", ido).KeresXML);
        // The attendance's versions, newest first.
        Assert.Equal(["2", "1"], ee.KatEllenorBalOldaliLista("ATT-1").Select(v => v.Version));
    }

    /// <summary>
    /// Checks of EllenorzesService: a TAJ number with a letter is refused; the outpatient closing
    /// check of a visit without an outpatient record makes the record and checks it; the dental
    /// check runs for a code without a minimum time.
    /// </summary>
    [Fact]
    public async Task TajNumbersAndAnOutpatientClosingWithoutItsRecordAreChecked()
    {
        using var s = SignedIn("jarozaro");
        var el = s.Get<EllenorzesService>();
        // Spaces are accepted in the TAJ check; a letter is not.
        Assert.True(el.TajFigy("123 456 788", "1"));
        Assert.False(el.TajFigy("12345678A", "1"));

        var beteg = await Add(s, new BETEG { TAJ = "123456788", BETEGNEV = "Járó János", SZULDAT = new DateTime(1970, 1, 1), MODDATUM = DateTime.Now });
        var hist = await Add(s, new HISTORY { FI_BETEG = beteg.ID_BETEG, FI_EGYSEG = s.Egyseg, FI_KEZELOORVOS = s.Kezelo, FI_FELVIVO = s.Kezelo, HISTTIPUS = "J", ERKEZESIDO = DateTime.Now, MODDATUM = DateTime.Now });
        // Closing an event without an outpatient record reports, among its messages, the missing
        // physiotherapy request.
        Assert.Contains(" - Fizioterápiás kérés nincs kitöltve!", el.LezarasJaro(hist.ID_HISTORY));
        // The closing check creates the JAROBETEG row for the event.
        Assert.True(s.Db.JAROBETEG.Any(j => j.IF_JAROBETEG == hist.ID_HISTORY));

        // The dental check of a code with a recall period and no minimum time.
        var kod = await Add(s, new BEAVFOG { KOD = "TA200", NEV = "Tömés", ARCHIV = "N", IK_HONAP = 6 });
        // One tooth treated with a code that has a 6-month recall and no minimum time.
        await Add(s, new FOG_BEAVATK { FI_HISTORY = hist.ID_HISTORY, FI_BEAVFOG = kod.ID_BEAVFOG, FOGSZAM = "16", FELSZIN = "O", MENNY = 1, MEGJ = "", marado = "M" });
        // The check answers 1.
        Assert.Equal(1, el.FogEllenorzes((int)hist.ID_HISTORY));
    }

    /// <summary>
    /// AdminService without a staff member in the session: a rights check over a list answers
    /// false and the async log call writes its row; the one-value reads answer null for no row.
    /// </summary>
    [Fact]
    public async Task AdminHelpersAnswerWithoutAStaffMemberOrARow()
    {
        using var s = SignedIn("nincskezelo");
        var a = s.Get<AdminService>();
        // Removes the staff id from the session.
        s.Get<IHttpContextAccessor>().HttpContext.Session.Remove("idkezelo");
        // Neither right is held, so the check answers false.
        Assert.False(a.GetJogok(["nincs_ilyen_jog", "ez_sincs"]));
        // The row is written with staff 0.
        Assert.Equal("", await a.LogTableInsertAsync("Teszt", "select", "aszinkron naplo", 0));
        Assert.True(s.Db.LOGTABLE.Any(l => l.ERROR == "aszinkron naplo" && l.KEZELO == 0));

        // Answers the first row's id column, and null when there is no row.
        Assert.Equal(7, a.GetSQLInt("SELECT 7 AS id"));
        Assert.Null(a.GetSQLInt("SELECT 7 AS id WHERE 1 = 0"));
        // Strings behave the same way: null for no row.
        Assert.Null(a.GetSQLString("SELECT 'x' AS ertek WHERE 1 = 0"));

        // The TAJ swap runs on the context's own connection, which later queries still use.
        Assert.Equal("Nincs ilyen páciens!", a.TajStoredP(new TajcsereRec(-1, -2, "111111110", "222222220", 0, 0)));
        // A query after the swap still runs on that connection.
        Assert.Equal(7, a.GetSQLInt("SELECT 7 AS id"));
    }
}
