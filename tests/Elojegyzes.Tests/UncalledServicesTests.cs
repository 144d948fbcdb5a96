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
    public static readonly string Database = new NpgsqlConnectionStringBuilder(ConnectionString)
        { Database = new NpgsqlConnectionStringBuilder(ConnectionString).Database + "_svc" }.ConnectionString;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        builder.UseSetting("ConnectionStrings:DefaultConnection", Database);
        builder.UseSetting("ConnectionStrings:LogConnection", Database);
        builder.UseSetting("DbLogger:ConnectionString", Database);
    }

    public new async Task InitializeAsync()
    {
        using var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(Database).Options as DbContextOptions<EloDbContext>);
        await db.Database.EnsureDeletedAsync();
        _ = Services;
    }
}

/// <summary>
/// Issue #35: the service groups no page calls, run through the program's own services (each
/// resolved from a request scope of the program, with an HttpContext whose session, from the
/// program's session store, holds a signed-in staff member and unit, as sign-in leaves it) on data
/// each test makes.
/// </summary>
[Collection("web")]
public class UncalledServicesTests(UncalledServicesFactory web) : IClassFixture<UncalledServicesFactory>
{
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
        decimal unit = web.StaffAsync(user, "Egység " + user).GetAwaiter().GetResult();
        var scope = web.Services.CreateScope();
        decimal kezelo = scope.ServiceProvider.GetRequiredService<EloDbContext>().KEZELO.Single(k => k.BELEPOKOD == user).ID_KEZELO;
        var session = scope.ServiceProvider.GetRequiredService<ISessionStore>()
            .Create(Guid.NewGuid().ToString(), TimeSpan.FromMinutes(20), TimeSpan.FromMinutes(1), () => true, true);
        session.SetInt32("idkezelo", (int)kezelo);
        session.SetInt32("egyseg", (int)unit);
        var http = new DefaultHttpContext { RequestServices = scope.ServiceProvider };
        http.Features.Set<ISessionFeature>(new SessionFeature { Session = session });
        scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext = http;
        return new Staff(scope, kezelo, unit);
    }

    static async Task<T> Add<T>(Staff s, T row) where T : class
    {
        s.Db.Add(row);
        await s.Db.SaveChangesAsync();
        return row;
    }

    /// <summary>A positional record with every member at its default, for the tests to fill with "with".</summary>
    static T Blank<T>()
    {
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
        var rtg = await Add(s, new EGYSEG { BELSOKOD = "RTG", EGYSEGNEV = "Röntgen", AKTIVEGYSEG = "I", RENDSZERTIPUS = "R", SOURCET = "R", JELENTOKOD = "RTG01" });
        var lab = await Add(s, new EGYSEG { BELSOKOD = "LAB", EGYSEGNEV = "Labor", AKTIVEGYSEG = "I", RENDSZERTIPUS = "L", SOURCET = "L" });
        var beteg = await Add(s, new PATIENT { PATID = 8001, NEV = "Páciens", ELONEV = "Péter", TB = "111222333", NEM = "F", SZUL_DATUM = new DateTime(1970, 3, 4) });
        await Add(s, new _NEMEK { ID_NEM = "F", NEV = "Férfi" });
        var bno = await Add(s, new _BNO { ID_BNO = 9001, BNOKOD = "J18 ", BNONEV = "Tüdőgyulladás" });
        var mellkas = await Add(s, new _EGYEDI { ID_EGYSEG = rtg.ID_EGYSEG, EGYEDI = "MKAS", EGYEDI_NEV = "Mellkas", AKTIV = "I" });
        var has = await Add(s, new _EGYEDI { ID_EGYSEG = rtg.ID_EGYSEG, EGYEDI = "HAS", EGYEDI_NEV = "Has", AKTIV = "I" });
        var crp = await Add(s, new TEST0 { TESTID = 501, MEGNEVEZES = "CRP", FI_EGYSEG = lab.ID_EGYSEG, JELZES = "I", AKTIV = "I", EGYEDI = "I" });
        var vervetel = await Add(s, new TEST_CSOPORT { MEGNEV = "Vérkép", FI_EGYSEG = lab.ID_EGYSEG });
        var diag = s.Get<DiagnosticService>();
        BeutaloRec Request(decimal egyseg, string megjegyzes) => new(0, 0, beteg.PATID, s.Kezelo, s.Kezelo, DateTime.Now.AddDays(1), "N", "1", egyseg, s.Egyseg, 0, "N1", DateTime.Today, megjegyzes, null, "", null, null);

        Assert.Equal("", diag.SaveRtgBeutalo(Request(rtg.ID_EGYSEG, "Köhög két hete"), [(int)bno.ID_BNO], [(int)mellkas.ID_EGYEDI, (int)has.ID_EGYEDI], s.Kezelo));
        Assert.Equal("", diag.SaveLaborBeutalo(Request(lab.ID_EGYSEG, "Éhgyomorra"), [(int)bno.ID_BNO], [(int)crp.TESTID, (int)vervetel.ID_CSOPORT], s.Kezelo));
        decimal rtgId = db.VIZSKER.Single(v => v.ID_EGYSEG == rtg.ID_EGYSEG).ID_VIZSKER;
        decimal labId = db.VIZSKER.Single(v => v.ID_EGYSEG == lab.ID_EGYSEG).ID_VIZSKER;

        var korabbi = await diag.KorabbiVizskers(beteg.PATID, "R");
        Assert.Equal(rtgId, Assert.Single(korabbi).Id);
        Assert.Equal("RTG01", korabbi[0].Intezet);

        var rtgLap = await diag.GetRtgKerolapAsync(rtgId);
        Assert.Equal(["HAS", "MKAS"], rtgLap.Vizsgalatok.Single().Vizsgalat_I_S.Split(", ").Order());
        Assert.Equal("Köhög két hete", rtgLap.VizsgMegj);
        Assert.Equal("Tüdőgyulladás", rtgLap.BnoKodok.Single().BnoNev);
        var labLap = await diag.GetLaborKerolapAsync(labId);
        Assert.All(labLap.KertVizsgalatok, v => Assert.Equal(["CRP", "Vérkép"], v.Vizsgalat_I_S.Split(", ").Order()));

        Assert.Equal(["HAS", "MKAS"], (await diag.GetRtgKeroLapAsync(beteg.PATID.ToString(), rtgId)).Vizsgalatok.Single().Vizsgalat_I_S.Split(", ").Order());
        Assert.Equal(new[] { (int)crp.TESTID, (int)vervetel.ID_CSOPORT }.Order(), (await diag.GetLaborBeutaloAsync(labId)).VizsgIds.Order());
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
        var lab = await Add(s, new EGYSEG { BELSOKOD = "LAB2", EGYSEGNEV = "Labor 2", AKTIVEGYSEG = "I" });
        var validalo = await Add(s, new KEZELO { BELEPOKOD = "validalo", KEZELONEV = "Validáló Vera", AKTIVKEZELO = "I", MODDATUM = DateTime.Now });
        var beteg = await Add(s, new PATIENT { PATID = 8002, NEV = "Minta", ELONEV = "Mária", SZUL_DATUM = new DateTime(1980, 1, 1) });
        var teszt = await Add(s, new TEST0 { TESTID = 601, MEGNEVEZES = "Rutin", FI_EGYSEG = lab.ID_EGYSEG, AKTIV = "I" });
        db.AddRange(new FRAKCIO { ID_FRAKCIO = 701, VIZSGALAT = teszt.TESTID, ROVNEV = "CRP" }, new FRAKCIO { ID_FRAKCIO = 702, VIZSGALAT = teszt.TESTID, ROVNEV = "WBC" });
        await db.SaveChangesAsync();
        Assert.Equal("", s.Get<DiagnosticService>().SaveLaborBeutalo(new BeutaloRec(0, 0, beteg.PATID, s.Kezelo, s.Kezelo, DateTime.Now, "N", "1",
            lab.ID_EGYSEG, s.Egyseg, 0, "", DateTime.Today, "", null, "", null, null), [], [(int)teszt.TESTID], s.Kezelo));
        var keres = db.VIZSKER.Single(v => v.ID_EGYSEG == lab.ID_EGYSEG);
        await Add(s, new SORSZAMOSZTO { SORSZAM = keres.K_SORSZ, FOGLALT = "I" });
        string Obr() { var f = new string[33]; f[0] = "OBR"; f[1] = "1"; f[22] = "20260115103000"; f[25] = "F"; f[32] = "validalo^Validáló Vera"; return string.Join("|", f); }
        string[] message =
        [
            "MSH|^~\\&|LIS|LAB|HIS|KLINIKA|20260115103000||ORU^R01|1|P|2.3", $"ORC|RE|{keres.K_SORSZ}^LAB", Obr(),
            "OBX|1|NM|CRP||12.5|mg/L|0-5|H", "NTE|1||Emelkedett érték", "OBX|2|NM|WBC||7.1|G/L|4-10|",
            "MSH|^~\\&|LIS|LAB|HIS|KLINIKA|20260115110000||ORU^R01|2|P|2.3", $"ORC|RE|{keres.K_SORSZ}^LAB", Obr(),
            "OBX|1|TX|baktaber||Normál flóra~Kórokozó nem tenyészett",
        ];

        await s.Get<Elojegyzes.Web.LabMsgHandlerService>().HandleLabMessages(message);

        db.ChangeTracker.Clear();
        var eredmenyek = db.Set<RESULT>().Where(r => r.HREQUID == keres.ID_VIZSKER).OrderBy(r => r.FRACTID).ToList();
        Assert.Equal(new[] { ("12.5", "0", "5", "Emelkedett érték", "H"), ("7.1", "4", "10", "", "") },
            eredmenyek.Select(r => (r.VALUE, r.REFA_S, r.REFF_S, r.NOTE, r.jel)));
        Assert.Equal("mg/L", db.Set<FRAKCIO>().Find(701m).MERTEKEGYSEG);
        keres = db.VIZSKER.Find(keres.ID_VIZSKER);
        Assert.Equal(("I", new DateTime(2026, 1, 15, 10, 30, 0), validalo.ID_KEZELO, validalo.ID_KEZELO), (keres.MINTA_OK, keres.ELVEGZ_DATUM.Value, keres.FI_LEZARO.Value, keres.FI_VEGLEGESITO.Value));
        var esemeny = db.HISTORY.Find(keres.ID_HISTORY);
        Assert.Equal((beteg.PATID, "J"), (esemeny.FI_BETEG, esemeny.HISTTIPUS));
        Assert.Equal("L", db.NAPIBETEG.Single(n => n.HREQUID == keres.ID_VIZSKER).JELZES);
        Assert.Equal("N", db.Set<SORSZAMOSZTO>().Find(keres.K_SORSZ).FOGLALT);
        using var gzip = new System.IO.Compression.GZipStream(new MemoryStream(db.LELETSZOV.Single(l => l.FI_VIZSKER == keres.ID_VIZSKER).SZOVEG_NEW), System.IO.Compression.CompressionMode.Decompress);
        Assert.Equal("Normál flóra" + Environment.NewLine + "Kórokozó nem tenyészett", new StreamReader(gzip).ReadToEnd());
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
        var uj = Blank<BetegTorzsAdatRec>() with { TAJ = "123 456 789", BETEGNEV = "Új Ödön", BETEGNEME = "F", ANYJANEV = "Anya Anna", SZULDAT = new DateTime(1985, 5, 6), VAROS = "Pécs" };

        decimal id = bs.BetegModositSave(uj, s.Kezelo);
        Assert.True(id > 0);
        Assert.True(bs.TAJ_Ellenor("123456789"));
        Assert.Equal(id, bs.BetegModositSave(uj with { ID_BETEG = id, BETEGNEV = "Új Ödön Ernő" }, s.Kezelo));
        s.Db.ChangeTracker.Clear();
        var beteg = s.Db.BETEG.Find(id);
        Assert.Equal(("123456789", "Új Ödön Ernő", "Pécs", "N"), (beteg.TAJ, beteg.BETEGNEV, beteg.VAROS, beteg.ARCHIV));

        await Add(s, new _JELCSOP { ID_JELCSOP = 31, JELCSOPNEV = "Életmód" });
        await Add(s, new _JELLEMZO { ID_JELLEMZO = 32, FI_JELCSOP = 31, JELLEMZONEV = "Dohányzik" });
        Assert.Equal("Dohányzik", Assert.Single(bs.DD_Jellemzo(31)).Name);
        Assert.Equal("", bs.BetegJellemzoSave(new BetegJellRec(0, 31, 32, id, DateTime.Today, "napi 10 szál", "N", 0, 0), s.Kezelo));
        decimal jellId = s.Db.BETEGJELL.Single(j => j.IF_BETEG == id).ID_BETEGJELL;
        Assert.Equal((31m, 32m, "napi 10 szál"), (bs.BetegJellemzoEdit(jellId).Fi_Jelcsop, bs.BetegJellemzoEdit(jellId).If_Jellemzo, bs.BetegJellemzoEdit(jellId).JellemMegj));
        Assert.Equal("", bs.BetegJellDell(jellId));
        Assert.False(s.Db.BETEGJELL.Any(j => j.IF_BETEG == id));

        Assert.Equal("", bs.BetegMegjegyzesSave(new BetegMegjegyzRec(id, "Allergiás penicillinre", "Hívás előtt SMS")));
        Assert.Equal("", bs.BetegMegjegyzesSave(new BetegMegjegyzRec(id, "Allergiás penicillinre és aszpirinre", "Hívás előtt SMS")));
        Assert.Equal("Allergiás penicillinre és aszpirinre", bs.BetegMegjegyzes(id).Megjegyz);

        Assert.Equal("", bs.SaveWebKezelo(Blank<Elojegyzes.Bll.WebKezeloRec>() with { Fi_Beteg = id, FELHASZNALO = "odon", JELSZO = "Titok-123", NEV = "Új Ödön", EMAIL = "odon@localhost", ARCHIV = "N", USERTYPE = "I" }, []));
        decimal web = s.Db.WEBKEZELO.Single(w => w.FELHASZNALO == "odon").ID_WEBKEZELO;
        var sajat = Assert.Single(bs.WebBetegekList(web));
        Assert.Equal((id, "U", "Új Ödön Ernő"), (sajat.ID_BETEG, sajat.RELATION, sajat.BETEGNEV));
    }

    /// <summary>
    /// The patient portal's sign-in (LoginService, OtpService on WEBKEZELO): a portal user signs in
    /// with the password (a wrong one refused), and with an e-mail one-time code (a wrong code
    /// counted, the right one accepted, a fourth code in an hour refused); the cookie names the
    /// user and the patient.
    /// </summary>
    [Fact]
    public async Task APortalUserSignsInWithPasswordAndWithAnEmailedCode()
    {
        using var s = SignedIn("portalos");
        var beteg = await Add(s, new BETEG { TAJ = "987654321", BETEGNEV = "Portál Piroska", SZULDAT = new DateTime(1990, 9, 9), MODDATUM = DateTime.Now });
        Assert.Equal("", s.Get<BetegService>().SaveWebKezelo(Blank<Elojegyzes.Bll.WebKezeloRec>() with { Fi_Beteg = beteg.ID_BETEG, FELHASZNALO = "piroska", JELSZO = "Jelszo-456", NEV = "Portál Piroska", EMAIL = "piroska@localhost", ARCHIV = "N", USERTYPE = "I" }, []));
        var http = s.Get<IHttpContextAccessor>().HttpContext;
        var login = s.Get<Elojegyzes.Bll.LoginService>();

        Assert.Equal((false, "Invalid username or password."), await login.LoginAsync("piroska", "rossz"));
        Assert.Equal((true, "Login successful."), await login.LoginAsync("piroska", "Jelszo-456"));
        string cookie = http.Response.Headers.SetCookie.ToString().Split(';')[0];
        Assert.StartsWith(".AspNetCore.Cookies=", cookie);

        using var nextRequest = web.Services.CreateScope();
        var next = new DefaultHttpContext { RequestServices = nextRequest.ServiceProvider };
        next.Request.Headers.Cookie = cookie;
        next.Features.Set(http.Features.Get<ISessionFeature>());
        next.User = (await next.AuthenticateAsync("Cookies")).Principal;
        s.Get<IHttpContextAccessor>().HttpContext = next;
        Assert.Equal("piroska", (await login.GetCurrentUserAsync()).FELHASZNALO);
        Assert.Equal(beteg.ID_BETEG, await login.GetCurrentPatientIdAsync());

        var otp = s.Get<Elojegyzes.Bll.OtpService>();
        Assert.Equal((true, "OTP sent to your email."), await otp.GenerateOtpAsync("piroska@localhost"));
        string body = s.Db.Email.Where(e => e.EmailCim == "piroska@localhost").OrderByDescending(e => e.Id).First().Body;
        string code = body[^6..];
        Assert.Equal((false, "Invalid code.", null), await otp.ValidateOtpAsync("piroska@localhost", code == "000000" ? "000001" : "000000"));
        var (ok, _, user) = await otp.ValidateOtpAsync("piroska@localhost", code);
        Assert.True(ok);
        Assert.Equal((true, "Login successful."), await login.LoginWithOtpAsync("piroska@localhost", user));
        Assert.Contains(".AspNetCore.Cookies=", next.Response.Headers.SetCookie.ToString());
        Assert.Equal((false, "Invalid or expired code.", null), await otp.ValidateOtpAsync("piroska@localhost", code));

        s.Db.AddRange(Enumerable.Range(0, 2).Select(_ => new Elojegyzes.Data.Entities.Login.EmailOtp { Email = "piroska@localhost", CodeHash = "-", Expiration = DateTime.UtcNow, CreatedAt = DateTime.UtcNow.AddMinutes(-30), IsUsed = true }));
        await s.Db.SaveChangesAsync();
        Assert.Equal((false, "Rate limit exceeded. Please try again later."), await otp.GenerateOtpAsync("piroska@localhost"));
    }
}
