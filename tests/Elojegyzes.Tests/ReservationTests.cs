/*
 * Checks the online booking service and the booking popup against a database of their own.
 * WorldAsync lays out a unit, an examination and two doctors with activated Monday hours. The
 * tests call ReservationService from a fresh scope to read lists, free times and documents or to
 * save bookings, then check the rows and e-mails it left. Each test names its own world, so the
 * worlds sit side by side in the one database the fixture drops at the start. Day is a Monday 8 to
 * 14 days ahead, so the hours and the reminder due the day before both lie in the future.
 */
using System.Net;
using System.Text.RegularExpressions;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models.Reservation;
using Elojegyzes.PostgresStandIn;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;

namespace Elojegyzes.Tests;

/// <summary>
/// For the booking popup and online booking: the program as WebFactory starts it, on a database of its
/// own (ELOJEGYZES_WEBTEST_DB's name + "_foglalas", dropped first). ReservationService has no caller in the
/// program yet: it is taken from the program's own services, on the stand-in's stored procedures.
/// </summary>
public class ReservationWebFactory : WebFactory, IAsyncLifetime
{
    /// <summary>
    /// Same server as the shared connection string, with "_foglalas" appended to its database name.
    /// </summary>
    public static readonly string Db = new NpgsqlConnectionStringBuilder(ConnectionString)
        { Database = new NpgsqlConnectionStringBuilder(ConnectionString).Database + "_foglalas" }.ConnectionString;

    /// <summary>
    /// Points the main, log and logger connections at this class's database, after the base setup
    /// has run.
    /// </summary>
    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        builder.UseSetting("ConnectionStrings:DefaultConnection", Db);
        builder.UseSetting("ConnectionStrings:LogConnection", Db);
        builder.UseSetting("DbLogger:ConnectionString", Db);
    }

    /// <summary>
    /// Drops the database once before the class's first test; reading Services afterwards starts
    /// the host on the emptied database.
    /// </summary>
    async Task IAsyncLifetime.InitializeAsync()
    {
        using var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(Db).Options as DbContextOptions<EloDbContext>);
        await db.Database.EnsureDeletedAsync();
        _ = Services;
    }

    /// <summary>
    /// The database is left in place for the next run's drop.
    /// </summary>
    Task IAsyncLifetime.DisposeAsync() => Task.CompletedTask;
}

public class ReservationTests(ReservationWebFactory web) : IClassFixture<ReservationWebFactory>
{
    /// <summary>A Monday at least eight days ahead (the booking's reminder is due the day before).</summary>
    static readonly DateTime Day = Monday(DateTime.Today.AddDays(14));
    /// <summary>
    /// Goes back to the Monday of d's week. From today + 14 this is 8 to 14 days ahead; e.g. a
    /// Sunday today gives today + 8.
    /// </summary>
    static DateTime Monday(DateTime d) => d.AddDays(d.DayOfWeek == DayOfWeek.Sunday ? -6 : 1 - (int)d.DayOfWeek);

    /// <summary>
    /// A fresh scope and context per call, so reads see only committed rows.
    /// </summary>
    async Task<T> Db<T>(Func<EloDbContext, Task<T>> work)
    {
        using var scope = web.Services.CreateScope();
        return await work(scope.ServiceProvider.GetRequiredService<EloDbContext>());
    }

    /// <summary>ReservationService of the program, in a scope of its own (as a request would have it).</summary>
    async Task<T> Booking<T>(Func<ReservationService, Task<T>> work)
    {
        // The service is resolved from the host's own container, with the program's registrations
        // and a context of its scope.
        using var scope = web.Services.CreateScope();
        return await work(scope.ServiceProvider.GetRequiredService<ReservationService>());
    }

    /// <summary>
    /// The generated keys of the unit, the examination, the bookable doctor and the doctor not
    /// bookable for it.
    /// </summary>
    record World(decimal Unit, decimal Exam, decimal Doctor, decimal Other);

    /// <summary>
    /// A unit with a bookable doctor (15-minute slots, Day 08:00-09:00 and 12:30-13:00, bookable for a
    /// 30-minute examination) and a second bookable doctor (Day 10:00-11:00) not bookable for it; the
    /// hours activated as the opening-hours page does (RendelesAktivalas X -> M).
    /// </summary>
    async Task<World> WorldAsync(string name) => await Db(async db =>
    {
        var unit = new EGYSEG { BELSOKOD = name, EGYSEGNEV = "Rendelő " + name, AKTIVEGYSEG = "I" };
        var exam = new ELVEGEZHETO_VIZSGALAT_TIPUSOK { MEGNEV = "Kontroll " + name, ARCHIV = "N", PERC = 30 };
        // IDOTARTAM 15 gives 15-minute slots, so Day 08:00–09:00 becomes four slots and
        // 12:30–13:00 two.
        KEZELO Doc(string n) => new() { BELEPOKOD = n, KEZELONEV = "Dr. " + n, AKTIVKEZELO = "I", KEZELOTIP = "O", ELOJEGYZES = "I", IDOTARTAM = 15, MODDATUM = DateTime.Now };
        var (doc, other) = (Doc(name + "a"), Doc(name + "b"));
        db.AddRange(unit, exam, doc, other);
        // The first save fills the generated keys that the link rows below need.
        await db.SaveChangesAsync();
        // Both doctors work in the unit, but only the first is linked to the examination.
        db.AddRange(new EGYSKEZEL { IF_KEZELO = doc.ID_KEZELO, IF_EGYSEG = unit.ID_EGYSEG }, new EGYSKEZEL { IF_KEZELO = other.ID_KEZELO, IF_EGYSEG = unit.ID_EGYSEG },
            new KEZELO_VIZSG_TIPUS_ELOJEGYZ { FI_KEZELO = doc.ID_KEZELO, FI_V_TIPUS = exam.ID_V_TIPUS });
        // Hours are fractional hours on Day, e.g. 12.5 is 12:30. Nap is 1 because Day is a Monday,
        // and each row is already Aktiv M, for one week from Day.
        foreach (var (k, from, to) in new[] { (doc, 8.0, 9.0), (doc, 12.5, 13.0), (other, 10.0, 11.0) })
            db.Add(new RendelesiIdo { Nap = 1, Mettol = Day.AddHours(from), Meddig = Day.AddHours(to), FI_KEZELO = k.ID_KEZELO, Archiv = "N", Het = 1, Kezd = Day, Aktiv = "M", MODDATUM = DateTime.Now, Paros = 0, FI_KEZELOSZOBA = 0 });
        // The activation rows are inserted with Valtas X and saved again as M. It takes two saves,
        // an insert and then an update, to get the change from X to M, which a single insert with
        // M would not give.
        var activations = new[] { doc, other }.Select(k => new RendelesAktivalas { Valtas = "X", DolgozoId = (int)k.ID_KEZELO }).ToList();
        db.AddRange(activations);
        await db.SaveChangesAsync();
        activations.ForEach(a => a.Valtas = "M");
        await db.SaveChangesAsync();
        return new World(unit.ID_EGYSEG, exam.ID_V_TIPUS, doc.ID_KEZELO, other.ID_KEZELO);
    });

    /// <summary>
    /// A booking request for Day at the given time, for 30 minutes with the first doctor. The
    /// e-mail defaults to the lower-cased first name at localhost, so "Dóra" gives
    /// "dóra@localhost", the address the refusal test looks for.
    /// </summary>
    static ReservationSaveModel Patient(World w, string time, string first, string taj, string mail = null) => new()
    {
        EgyegId = w.Unit, SzolgId = w.Exam, SzolgNev = "Kontroll", DokiId = w.Doctor, VizsgDate = Day.ToString("yyyy-MM-dd"), VizsgTime = time, VizsgPerc = 30,
        FirstName = first, LastName = "Teszt", Phone = "+36 1 234 5678", Email = mail ?? first.ToLowerInvariant() + "@localhost",
        DateOfBirth = new DateTime(1980, 5, 6), Gender = "N", Taj = taj, Comment = "Első alkalom"
    };

    [Fact]
    public async Task SubunitsAndDoctors_AreTheActiveOnesWithFreeSlotsAhead()
    {
        var w = await WorldAsync("lista18");
        // An active, bookable doctor with no hours and so no slots.
        decimal idle = await Db(async db => { var k = new KEZELO { BELEPOKOD = "idle18", KEZELONEV = "Dr. idle18", AKTIVKEZELO = "I", KEZELOTIP = "O", ELOJEGYZES = "I", MODDATUM = DateTime.Now }; db.Add(k); await db.SaveChangesAsync(); return k.ID_KEZELO; });

        // Both lists are synchronous; Task.FromResult only fits them into Booking.
        var units = await Booking(r => Task.FromResult(r.RevervableSubunitList()));
        var doctors = await Booking(r => Task.FromResult(r.RevervableDoctorsList()));

        Assert.Contains(units, u => u.Id == w.Unit && u.Name == "Rendelő lista18");
        // Only the two doctors with free slots appear, in the order the service gives; the idle
        // one is left out.
        Assert.Equal(["Dr. lista18a", "Dr. lista18b"], doctors.Where(d => d.Id == w.Doctor || d.Id == w.Other || d.Id == idle).Select(d => d.Name));
    }

    [Fact]
    public async Task DoctorOpenTimes_AreTheStartsOfLongEnoughFreeRuns_SplitAtTheSetupsAfternoonStart()
    {
        var w = await WorldAsync("idok18");
        await Db(async db =>
        {
            // Taking 08:15 splits the morning hour into a 15-minute free run before it and a
            // 30-minute run after it.
            int taken = await db.Rendelesi_Nap.Where(n => n.DolgozoId == (int)w.Doctor && n.Kezd == Day.AddHours(8).AddMinutes(15)).Select(n => n.Id).SingleAsync();
            await db.Rendelesi_Nap.Where(n => n.Id == taken).ExecuteUpdateAsync(n => n.SetProperty(x => x.Szabad, 0));
            // The setting is added only if absent, because all tests of the class share the
            // database. The save's count is returned because Db needs a result.
            if (!await db.SETUP.AnyAsync(s => s.ID == "Elojegyz_Delutani_Indulas"))
                db.Add(new SETUP { ID = "Elojegyz_Delutani_Indulas", C_ERTEK = "12:00" });
            return await db.SaveChangesAsync();
        });

        // A 30-minute examination needs two free 15-minute slots in a row within the hours.
        var week = await Booking(r => Task.FromResult(r.GetDoctorOpenTimes(w.Doctor, 30, w.Exam, w.Unit)));

        // Only Day has hours, so a single day comes back.
        var day = Assert.Single(week);
        Assert.Equal(Day, day.Date);
        // 08:00 fails because 08:15 is taken, and 08:45 would run past 09:00, which leaves 08:30.
        Assert.Equal([Day.AddHours(8).AddMinutes(30)], day.Morning.Select(t => t.Kezd));
        // 12:30 lies after the 12:00 setting, so it is listed under Afternoon; the run 12:30–13:00
        // is exactly long enough.
        Assert.Equal([Day.AddHours(12).AddMinutes(30)], day.Afternoon.Select(t => t.Kezd));
        // The second doctor has free hours, but not for this examination, so he has no times.
        Assert.Empty(await Booking(r => Task.FromResult(r.GetDoctorOpenTimes(w.Other, 30, w.Exam, w.Unit))));
    }

    [Fact]
    public async Task SaveReservation_BooksTheSlotsMakesThePatientAndQueuesTheConfirmationAndTheReminder()
    {
        var w = await WorldAsync("fogl18");

        // Anna at 08:00 and Béla at "8:30", written without a leading zero, both for 30 minutes.
        var first = await Booking(r => Task.FromResult(r.SaveReservation(Patient(w, "08:00", "Anna", "123 456 788"), "Dr. fogl18a")));
        var second = await Booking(r => Task.FromResult(r.SaveReservation(Patient(w, "8:30", "Béla", "987654322"), "Dr. fogl18a")));

        // A success gives an empty key, false, and the success message.
        Assert.Equal(("", false, "Sikeres foglalás"), first);
        Assert.Equal(("", false, "Sikeres foglalás"), second);
        var slots = await Db(db => db.Rendelesi_Nap.Where(n => n.DolgozoId == (int)w.Doctor && n.Kezd.Date == Day && n.Kezd.Hour == 8).OrderBy(n => n.Kezd).Select(n => new { n.Id, n.Szabad }).ToListAsync());
        // Each 30-minute booking covers two 15-minute slots: the first gets Szabad 0 and the
        // second −1. So 08:00, 08:15, 08:30 and 08:45 read 0, −1, 0, −1.
        Assert.Equal([0, -1, 0, -1], slots.Select(s => s.Szabad));
        // The patient is found by the TAJ without spaces, so "123 456 788" is stored with its
        // spaces removed; the name is stored as last name, then first name.
        var anna = await Db(db => db.BETEG.Where(b => b.TAJ == "123456788").Select(b => new { b.ID_BETEG, b.BETEGNEV, b.SZULDAT }).SingleAsync());
        Assert.Equal(("Teszt Anna", new DateTime(1980, 5, 6)), (anna.BETEGNEV, anna.SZULDAT));
        var rows = await Db(db => db.BETEG_ELOJEGYZETTEK.Where(e => e.FI_BETEG == anna.ID_BETEG).OrderBy(e => e.KEZD).Select(e => new { e.ID_REND, e.ID_REND_FO, e.FI_ORVOS, e.FI_VIZSG, e.PERC }).ToListAsync());
        // Each booking row points at its own slot in ID_REND and at the booking's first slot in
        // ID_REND_FO.
        Assert.Equal([(slots[0].Id, slots[0].Id), (slots[1].Id, slots[0].Id)], rows.Select(e => (e.ID_REND, e.ID_REND_FO)));
        // Both rows carry the doctor, the examination and the full 30 minutes, not 15 each.
        Assert.All(rows, e => Assert.Equal((w.Doctor, (int)w.Exam, 30), (e.FI_ORVOS.Value, e.FI_VIZSG, e.PERC)));
        // The request's comment lands in KARTONOZO at the booking's start.
        Assert.Equal("Első alkalom", await Db(db => db.KARTONOZO.Where(k => k.IF_BETEG == anna.ID_BETEG && k.ID_KARTONOZVA == Day.AddHours(8)).Select(k => k.MEGJ).SingleAsync()));

        // Ordered by Id: the confirmation first, then the reminder.
        var mails = await Db(db => db.Email.Where(m => m.EmailCim == "anna@localhost").OrderBy(m => m.Id).Select(m => new { m.Subject, m.Body, m.SendDatum, m.Kuldes }).ToListAsync());
        Assert.Equal(2, mails.Count);
        Assert.Equal("Sikeres időpontfoglalás a(z) net.Mátrix-ban!", mails[0].Subject);
        Assert.Contains("Teszt", mails[0].Body);
        Assert.Contains("Dr. fogl18a", mails[0].Body);
        Assert.Contains(Day.ToString("yyyy. MM. dd."), mails[0].Body);
        Assert.NotEqual("I", mails[0].Kuldes); // sent at once (or tried: EmailService marks it either way)
        // The reminder is queued for the day before Day with Kuldes I, unlike the confirmation
        // checked above.
        Assert.Equal(("Emlékeztető  a(z) net.Mátrix-ban felvett időpontfoglalására!", Day.AddDays(-1), "I"), (mails[1].Subject, mails[1].SendDatum, mails[1].Kuldes));
        // With 08:00–08:30 taken, 08:00 is no longer offered, not even for a 15-minute
        // examination.
        Assert.DoesNotContain(Day.AddHours(8), (await Booking(r => Task.FromResult(r.GetDoctorOpenTimes(w.Doctor, 15, w.Exam, w.Unit)))).SelectMany(d => d.Morning).Select(t => t.Kezd));
    }

    [Fact]
    public async Task SaveReservation_ATakenSlotAndATimeOutsideTheHoursAreRefusedAndNothingIsWritten()
    {
        var w = await WorldAsync("tele18");
        // Csaba takes 08:00–08:30 first. The booking count is read after his booking, so only the
        // refused calls are measured.
        Assert.Equal(("", false, "Sikeres foglalás"), await Booking(r => Task.FromResult(r.SaveReservation(Patient(w, "08:00", "Csaba", "111111110"), "Dr. tele18a"))));
        int bookings = await Db(db => db.BETEG_ELOJEGYZETTEK.CountAsync());

        // 08:15 overlaps Csaba's booking, 10:00 lies only in the second doctor's hours, and 12:45
        // plus 30 minutes runs to 13:15, past the 13:00 end.
        var taken = await Booking(r => Task.FromResult(r.SaveReservation(Patient(w, "08:15", "Dóra", "222222220"), "Dr. tele18a")));
        var outside = await Booking(r => Task.FromResult(r.SaveReservation(Patient(w, "10:00", "Dóra", "222222220"), "Dr. tele18a")));
        var tooLong = await Booking(r => Task.FromResult(r.SaveReservation(Patient(w, "12:45", "Dóra", "222222220"), "Dr. tele18a")));

        // A refusal gives a key naming the reason, true, and a message.
        Assert.Equal(("selectedTimeOccupied", true, "A kért időpont már betelt."), taken);
        Assert.Equal(("selectedTimeNotAvailable", true, "Nem található a kért időpont."), outside);
        Assert.Equal(("selectedTimeNotAvailable", true, "Nem található a kért időpont."), tooLong);
        // A refusal writes nothing: no booking row, no patient and no e-mail.
        Assert.Equal(bookings, await Db(db => db.BETEG_ELOJEGYZETTEK.CountAsync()));
        Assert.False(await Db(db => db.BETEG.AnyAsync(b => b.TAJ == "222222220")));
        Assert.False(await Db(db => db.Email.AnyAsync(m => m.EmailCim == "dóra@localhost")));
    }

    [Fact]
    public async Task PatientDocuments_AreThePublishedPdfsOfThePatientForItsLinkedPortalUser()
    {
        var (patient, user) = await Db(async db =>
        {
            // A patient and a portal user, saved first so that the history and the link between
            // them get their keys.
            var b = new BETEG { BETEGNEV = "Dok Dénes", SZULDAT = new DateTime(1970, 1, 2), MODDATUM = DateTime.Now };
            var u = new WEBKEZELO { FELHASZNALO = "dok18", NEV = "Dok Dénes", ARCHIV = "N" };
            db.AddRange(b, u);
            await db.SaveChangesAsync();
            var h = new HISTORY { FI_BETEG = b.ID_BETEG, FI_EGYSEG = 1, ERKEZESIDO = DateTime.Now.AddDays(-30), MODDATUM = DateTime.Now };
            db.AddRange(h, new WEBKEZELO_BETEG { FI_WEBKEZELO = u.ID_WEBKEZELO, FI_BETEG = b.ID_BETEG, ARCHIV = "N" });
            await db.SaveChangesAsync();
            // Two published PDFs, 20 and 2 days old; one marked N; and one whose publishing ended
            // yesterday.
            db.AddRange(
                new PDF { FI_HISTORY = h.ID_HISTORY, MEGNEV = "Lelet", PUBLIKALHATO = "I", MODDATUM = DateTime.Today.AddDays(-20) },
                new PDF { FI_HISTORY = h.ID_HISTORY, MEGNEV = "Zárójelentés", PUBLIKALHATO = "I", MODDATUM = DateTime.Today.AddDays(-2) },
                new PDF { FI_HISTORY = h.ID_HISTORY, MEGNEV = "Belső", PUBLIKALHATO = "N", MODDATUM = DateTime.Today.AddDays(-2) },
                new PDF { FI_HISTORY = h.ID_HISTORY, MEGNEV = "Lejárt", PUBLIKALHATO = "I", MODDATUM = DateTime.Today.AddDays(-2), PUBLIKALAS_VEGE_DATUMA = DateTime.Today.AddDays(-1) });
            // A portal user with no link to the patient.
            db.Add(new WEBKEZELO { FELHASZNALO = "idegen18", NEV = "Idegen", ARCHIV = "N" });
            await db.SaveChangesAsync();
            return ((int)b.ID_BETEG, u.FELHASZNALO);
        });

        // Without dates, only the two published PDFs still within their publishing come back, the
        // newer first.
        Assert.Equal(["Zárójelentés", "Lelet"], (await Booking(r => r.GetPatientDocuments(patient, user, null, null))).Select(d => d.Name));
        // The range from 25 to 10 days back holds only the PDF from 20 days back.
        Assert.Equal(["Lelet"], (await Booking(r => r.GetPatientDocuments(patient, user, DateTime.Today.AddDays(-25), DateTime.Today.AddDays(-10)))).Select(d => d.Name));
        // A portal user not linked to the patient gets nothing.
        Assert.Empty(await Booking(r => r.GetPatientDocuments(patient, "idegen18", null, null)));
    }

    [Fact]
    public async Task ReservationPopup_ShowsThePatientTheActivityAndTheUnitItWasOpenedFor()
    {
        decimal unit = await web.StaffAsync("popup18", "Popup 18", "ReservationPage");
        var client = web.Browser();
        await WebSignInTests.SignInWithUnit(client, "popup18", unit);
        // The query carries the patient's id, his URL-encoded name, the activity and the unit as
        // e.
        string page = await client.GetStringAsync($"/Rendido/Reservation?id=42&nev=Popup%20P%C3%A1l&activity=Kontroll&e={unit}");
        // The unit given as e comes back in the popup's hidden field.
        Assert.Contains($"name=\"Reservation.Egyseg\" value=\"{unit}\"", page);

        // The partial handler is posted the fields the page holds, with the page's token.
        var r = await WebSignInTests.PostForm(client, "/Rendido/Reservation?handler=ReservationPartial", page,
            ("Reservation.Id", "42"), ("Reservation.Betegnev", "Popup Pál"), ("Reservation.Activity", "Kontroll"), ("Reservation.Egyseg", unit.ToString()));

        string popup = await r.Content.ReadAsStringAsync();
        Assert.Equal(HttpStatusCode.OK, r.StatusCode);
        Assert.Matches("<th>Páciens</th><td>Popup Pál</td><td>42</td>", popup);
        Assert.Contains("<td colspan=\"2\">Kontroll</td>", popup);
        // The answer is a fragment with no layout around it.
        Assert.DoesNotContain("<html", popup);
    }
}
