/*
 * Seeds one shared database with fixed rows, signs in as staff member 900 with unit 900, posts to
 * each PDF printout action and reads back the PDF's text to check what it shows. The rows go in
 * once per database: a semaphore and a check for staff row 900 guard the insert, so the tests may
 * run in any order as long as each calls SignInAsync first. List printouts that take stored
 * settings get them through _Preview rows, which PreviewAsync writes in Windows-1250 and whose id
 * is passed in the form. Text joins every PdfPig word with one space, so an assertion matches text
 * in reading order across cells, lines and wraps.
 */
using System.Net;
using System.Text;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using UglyToad.PdfPig;

namespace Elojegyzes.Tests;

/// <summary>
/// Differs from the other factories only by the "_pdf" it passes to SuffixedWebFactory.
/// </summary>
public class PdfPrintoutsFactory() : SuffixedWebFactory("_pdf");

/// <summary>
/// The PDF printouts (/Pdf/{action}, PdfController through ViewPdfController and the
/// wkhtmltopdf stand-in of NReco.PdfGenerator), one test per printout group, each reading the PDF's
/// text with PdfPig. Signed in as RootAdmin with the unit FESZ Rendelő; the rows below give
/// two workers with visits, examination sheets, a restriction, requests, an opinion, a pro-forma.
/// </summary>
[Collection("web")]
public class PdfPrintoutsTests(PdfPrintoutsFactory web) : IClassFixture<PdfPrintoutsFactory>
{
    /// <summary>
    /// One SQL script with explicit ids, so tests refer to rows by number: workers 501 and 502,
    /// visits 8001–8004, histories 7001–7004, requests 9001 and 9002, staff 900 and 901. Running it
    /// again would reuse the same ids, which is why SignInAsync runs it only when staff 900 is
    /// missing.
    /// </summary>
    const string Rows = """
INSERT INTO _bno (id_bno, fi_bnofa, bnokod, bnonev, alsokorhat, felsokorhat) VALUES (1, 1, 'I10', 'Esszenciális hypertonia', 0, 120);
INSERT INTO _diagtip (id_diagtip, diagtipnev) VALUES ('F', 'Fődiagnózis');
INSERT INTO _egyedi (id_egyedi, id_egyseg, egyedi, egyedi_nev, alap_menny, kieg_rec, kerheto_kor_kezd, kerheto_kor_vege, perc) VALUES (1, 901, 'MPA', 'Mellkas PA', 1, 0, 0, 120, 10);
INSERT INTO _leiras (id_leiras, fi_histminta, belsosrsz, leirasnev, formatum, kotelezo) VALUES (1, 1, 1, 'Anamnézis', 'H', 'N');
INSERT INTO _nemek (id_nem, nev) VALUES ('F', 'férfi');
INSERT INTO bekuldo (id_bekuldo, nev, osztaly) VALUES (1, 'dr. Küldő Kata', 'Üzemorvosi');
INSERT INTO beteg (id_beteg, taj, betegneme, betegnev, varos, cim, anyjanev, szuldat, fi_felvivo, fi_kezelo, moddatum) VALUES (1001, '111111110', 'F', 'Kovács János', 'Dunaújváros', 'Fő utca 1.', 'Szabó Mária', '1980-03-07 00:00:00', 900, 900, '2026-12-15 09:27:57.004');
INSERT INTO beteg (id_beteg, taj, betegneme, betegnev, varos, cim, anyjanev, szuldat, fi_felvivo, fi_kezelo, moddatum) VALUES (1002, '222222220', 'N', 'Nagy Éva', 'Dunaújváros', 'Kert utca 2.', 'Tóth Ilona', '1990-06-15 00:00:00', 900, 900, '2026-12-15 09:27:57.004');
INSERT INTO diagnozis (id_diagnozis, fi_history, fi_diagtip, diagkod, diagdatum, fi_kezelo, moddatum) VALUES (1, 7001, 'F', 1, '2025-03-10 00:00:00', 901, '2026-12-15 09:27:57.055989');
INSERT INTO egyseg (id_egyseg, fi_histminta, belsokod, egysegnev, aktivegyseg, jelentokod, kotet) VALUES (900, 1, 'FESZ1', 'FESZ Rendelő', 'I', 'J900', 'K1');
INSERT INTO egyseg (id_egyseg, fi_histminta, belsokod, egysegnev, aktivegyseg, rendszertipus) VALUES (901, 2, 'RTG1', 'Röntgen', 'I', 'R');
INSERT INTO egyskezel (if_kezelo, if_egyseg, id_egyskezel) VALUES (900, 900, 1);
INSERT INTO fe_beosztas (id_beosztas, fi_munkakor, fi_uzem, fi_munkavallalo, idoszak_e, archiv) VALUES (1, 1, 1, 501, '2020-02-01 00:00:00', 'N');
INSERT INTO fe_beosztas (id_beosztas, fi_munkakor, fi_uzem, fi_munkavallalo, idoszak_e, archiv) VALUES (2, 2, 1, 502, '2021-05-01 00:00:00', 'N');
INSERT INTO fe_eredmeny_kod (kod, megnev, archiv) VALUES ('A', 'Alkalmas', 'N');
INSERT INTO fe_eredmeny_kod (kod, megnev, archiv) VALUES ('K', 'Korlátozással alkalmas', 'N');
INSERT INTO fe_expozicio (id_expozicio, fi_exp_tipus, fi_munkavallalo, idoszak_e) VALUES (1, 1, 501, '2020-02-01 00:00:00');
INSERT INTO fe_expozicio_kategoria (id_exp_kat, nev, ssz, ervenyes) VALUES (1, 'Fizikai', 1, 'I');
INSERT INTO fe_expozicio_tipus (id_exp_tipus, fi_exp_kat, nev, ssz, ervenyes, kod) VALUES (1, 1, 'Zaj', 1, 'I', 'Z1');
INSERT INTO fe_hallasgorbe (id_hallas, fi_beteg, datum, j500, j1000, j2000, j4000, b500, b1000, b2000, b4000) VALUES (1, 1001, '2025-03-10 00:00:00', 10, 15, 20, 35, 10, 10, 25, 40);
INSERT INTO fe_kepzettseg (id_kepzettseg, fi_munkavallalo, jelleg, nev, datum) VALUES (1, 501, 'I', 'Gépésztechnikus', '1999-06-30 00:00:00');
INSERT INTO fe_kepzettseg (id_kepzettseg, fi_munkavallalo, jelleg, nev, datum) VALUES (2, 501, 'S', 'Targoncavezetői jogosítvány', '2005-04-01 00:00:00');
INSERT INTO fe_korlatozas (id_korlatozas, fi_korl_tipus, fi_vizsgalat, jelleg, szoveg) VALUES (1, 1, 8001, 'M', 'éjszakai műszakba nem osztható');
INSERT INTO fe_korlatozas_tipus (id_korl_tipus, kat, kod, nev, ervenyes) VALUES (1, 'M', 'EJ', 'Éjszakai munka tilos', 'I');
INSERT INTO fe_korlatozas_tipus_kat (kat, nev, ervenyes) VALUES ('M', 'Munkaköri', 'I');
INSERT INTO fe_munkaado (id_munkaado, munkaado_neve) VALUES (1, 'Acél Kft.');
INSERT INTO fe_munkakor (id_munkakor, fi_munkaado, nev, ervenyes_e) VALUES (1, 1, 'Targoncavezető', '2020-01-01 00:00:00');
INSERT INTO fe_munkakor (id_munkakor, fi_munkaado, nev, ervenyes_e) VALUES (2, 1, 'Irodai dolgozó', '2021-01-01 00:00:00');
INSERT INTO fe_munkavallalo (id_munkavallalo, taj, nev, szulhely, anyjaneve, fi_beteg, szuldat, anti_hb, torzsszam, palyazoszam) VALUES (501, '111111110', 'Kovács János', 'Budapest', 'Szabó Mária', 1001, '1980-03-07 00:00:00', 'pozitív', 'T-501', 'P-77');
INSERT INTO fe_munkavallalo (id_munkavallalo, taj, nev, szulhely, anyjaneve, fi_beteg, szuldat, torzsszam) VALUES (502, '222222220', 'Nagy Éva', 'Szeged', 'Tóth Ilona', 1002, '1990-06-15 00:00:00', 'T-502');
INSERT INTO fe_telephely (id_telephely, fi_munkaado, nev) VALUES (1, 1, 'Dunai telep');
INSERT INTO fe_uzem (id_uzem, fi_telephely, nev) VALUES (1, 1, 'Hengermű');
INSERT INTO fe_v_jelleg (jelleg_kod, fi_kod, nev, ervenyes) VALUES ('EL', 'FT', 'Előzetes', 'I');
INSERT INTO fe_v_jelleg (jelleg_kod, fi_kod, nev, ervenyes) VALUES ('ID', 'MA', 'Időszakos', 'I');
INSERT INTO fe_v_jelleg (jelleg_kod, fi_kod, nev, ervenyes) VALUES ('SO', 'FT', 'Soron kívüli', 'I');
INSERT INTO fe_v_jelleg_tip (kod, nev, ervenyes, tipus, nap) VALUES ('FT', 'Forgalmi alkalmassági', 'I', '1', 365);
INSERT INTO fe_v_jelleg_tip (kod, nev, ervenyes, tipus, nap) VALUES ('MA', 'Munkaköri alkalmassági', 'I', '0', 365);
INSERT INTO fe_vizsgalat (id_vizsgalat, fi_uzem, fi_munkakor, fi_munkavallalo, jelleg_kod, panasz, eredmeny, diagnozis, javaslat, fi_history, jver1, jver2, bver1, bver2, pulzus, testmag, suly, kovetkezo, szoveg, fi_beosztas, torzsszam) VALUES (8001, 1, 1, 501, 'EL', 'Fejfájás', 'K', 'Magas vérnyomás', 'Vérnyomás ellenőrzése', 7001, 150, 95, 145, 90, 78, 180, 92, '2026-03-10 00:00:00', 'Targonca vezetésére korlátozással alkalmas.', 1, 'T-501');
INSERT INTO fe_vizsgalat (id_vizsgalat, fi_uzem, fi_munkakor, fi_munkavallalo, jelleg_kod, panasz, eredmeny, diagnozis, fi_history, jver1, jver2, bver1, bver2, pulzus, testmag, suly, kovetkezo, szoveg, fi_beosztas) VALUES (8002, 1, 1, 501, 'ID', 'Nincs', 'A', 'Egészséges', 7002, 130, 85, 130, 80, 70, 180, 88, '2025-03-05 00:00:00', 'Alkalmas.', 1);
INSERT INTO fe_vizsgalat (id_vizsgalat, fi_uzem, fi_munkakor, fi_munkavallalo, jelleg_kod, panasz, eredmeny, diagnozis, fi_history, jver1, jver2, bver1, bver2, pulzus, testmag, suly, kovetkezo, szoveg, fi_beosztas) VALUES (8003, 1, 2, 502, 'ID', 'Nincs', 'A', 'Egészséges', 7003, 120, 80, 120, 80, 66, 165, 60, '2026-03-20 00:00:00', 'Irodai munkára alkalmas.', 2);
INSERT INTO fe_vizsgalat (id_vizsgalat, fi_uzem, fi_munkakor, fi_munkavallalo, jelleg_kod, eredmeny, fi_history, jver1, jver2, bver1, bver2, pulzus, testmag, suly, kovetkezo, fi_beosztas) VALUES (8004, 1, 2, 502, 'SO', 'A', 7004, 118, 76, 118, 76, 64, 165, 60, '2027-03-12 00:00:00', 2);
INSERT INTO fe_vizsgalat_text (if_vizsgalat, panasz, bor, tudo, sziv) VALUES (8001, 'Időnként fejfájás', 'ép', 'tiszta légzés', 'szabályos szívhang');
INSERT INTO fizmod (id_fizmod, fizmodnev, hatarido, kesleltet, pnzkedv) VALUES ('K', 'Készpénz', 0, 0, 0);
INSERT INTO forms (id_forms, fi_egyseg, fi_kezelo, label, document, archiv, createdatum, lastmodified, fi_szoveg, fi_tipus, mt, ml, mb, mr, paperw, paperh, lathato, tech, ervenyes, verzio, oriont) VALUES (1, 900, 900, 'Igazolas', '\x3c703e4967617a6f6ce1733c2f703e', 'N', '2026-12-15 09:27:57.099983', '2026-12-15 09:27:57.099983', 'Igazolás', 1, '40', '15', '20', '15', '148', '210', 'I', 'X', '2030-01-01 00:00:00', '1', 'portrait');
INSERT INTO histdokumentum (id_histdokumentum, fi_history, fi_leiras, tipbelsosrsz, fi_kezelo, moddatum, szoveg_new, crypt) VALUES (1, 7001, 1, 1, 901, '2026-12-15 09:27:57.059981', '\x3c703e50616e61737a6d656e7465732c20646f68e16e797a696b2e3c2f703e', 'NONE');
INSERT INTO history (id_history, fi_beteg, fi_egyseg, fi_kezeloorvos, fi_felvivo, erkezesido, fi_kezelo, moddatum, naplo, fi_fe_v_jelleg_tipkod, fi_lezaro_orvos) VALUES (7001, 1001, 900, 901, 900, '2025-03-10 09:00:00', 900, '2026-12-15 09:27:57.031995', '101', 'FT', 901);
INSERT INTO history (id_history, fi_beteg, fi_egyseg, fi_kezeloorvos, fi_felvivo, erkezesido, fi_kezelo, moddatum, naplo, fi_fe_v_jelleg_tipkod, fi_lezaro_orvos) VALUES (7002, 1001, 900, 901, 900, '2024-03-05 10:00:00', 900, '2026-12-15 09:27:57.031995', '55', 'MA', 901);
INSERT INTO history (id_history, fi_beteg, fi_egyseg, fi_kezeloorvos, fi_felvivo, erkezesido, fi_kezelo, moddatum, naplo, fi_fe_v_jelleg_tipkod, fi_lezaro_orvos) VALUES (7003, 1002, 900, 900, 900, '2025-03-11 11:00:00', 900, '2026-12-15 09:27:57.031995', '102', 'MA', 900);
INSERT INTO history (id_history, fi_beteg, fi_egyseg, fi_kezeloorvos, fi_felvivo, erkezesido, fi_kezelo, moddatum, naplo, fi_fe_v_jelleg_tipkod, fi_lezaro_orvos) VALUES (7004, 1002, 900, 901, 900, '2025-03-12 08:30:00', 900, '2026-12-15 09:27:57.031995', '103', 'FT', 901);
INSERT INTO ker_bno (id_kerbno, id_vizsker, id_bno) VALUES (1, 9001, 1);
INSERT INTO vizsker (id_vizsker, id_egyseg, egy_id_egyseg, id_history, id_beteg, keres_datum, minta_datum, k_sorsz, naplo) VALUES (9002, 901, 900, 7003, 1002, '2025-03-11 11:30:00', '2025-03-11 11:30:00', 2, '102');
INSERT INTO vizsker (id_vizsker, id_egyseg, egy_id_egyseg, id_history, id_bekuldo, id_beteg, id_kezelo, keres_datum, minta_datum, k_sorsz, naplo) VALUES (9001, 901, 900, 7001, 1, 1001, 901, '2025-03-10 09:30:00', '2025-03-10 09:30:00', 1, '101');
INSERT INTO ker_ido (id_kerido, fi_vizsker, fi_egyedi, kerido, egyedi) VALUES (1, 9001, 1, '2025-03-10 09:30:00', 'MPA');
INSERT INTO ker_ido (id_kerido, fi_vizsker, fi_egyedi, kerido, egyedi) VALUES (2, 9002, 1, '2025-03-11 11:30:00', 'MPA');
INSERT INTO keres_szoveg (if_vizsker, szoveg_new, crypt) VALUES (9001, '\x4d656c6c6b6173692070616e61737a6f6b206d696174742e', 'NONE');
INSERT INTO kezelo (id_kezelo, belepokod, kezelonev, aktivkezelo, kezelotip, kezelobeoszt, moddatum, kezelooldalavb) VALUES (900, 'RootAdmin', 'dr. Admin Anna', 'I', 'O', 'főorvos', '2026-12-15 09:27:57.00097', 0);
INSERT INTO kezelo (id_kezelo, belepokod, kezelonev, aktivkezelo, kezelotip, kezelobeoszt, moddatum, kezelooldalavb) VALUES (901, 'orvosb', 'dr. Orvos Béla', 'I', 'O', 'üzemorvos', '2026-12-15 09:27:57.00097', 0);
INSERT INTO nyomtatvanytipus (szoveg, tipus, szures, id) VALUES ('Igazolás', 'I', 'N', 1);
INSERT INTO patient (patid, tb, pazon, nev, elonev, nem, szul_datum, szul_hely, lakirsz, lakvaros, lakutca, lakhazszam) VALUES (1001, '111111110', 'P1001', 'Kovács', 'János', 'F', '1980-03-07 00:00:00', 'Budapest', '2400', 'Dunaújváros', 'Fő utca', '1');
INSERT INTO prof (id_prof, fi_fizmod, fi_beteg, fi_egyseg, fi_deviza, partnernev, irsz, partnerhely, partnercim, teljdatum, fizhatar, megjegyzes, fi_orvos) VALUES (1, 'K', 1001, 900, 'HUF', 'Kovács János', '2400', 'Dunaújváros', 'Fő utca 1.', '2025-03-10 00:00:00', '2025-03-18 00:00:00', 'Köszönjük!', 901);
INSERT INTO proftetel (id_bsrsz, if_prof, fi_afa, erteksor, tetelszoveg, mennyiseg, meegysnev, egysegar, tetelosszeg) VALUES (1, 1, '27', '1', 'Foglalkozás-egészségügyi vizsgálat', 1, 'db', 15000, 15000);
INSERT INTO proftetel (id_bsrsz, if_prof, fi_afa, erteksor, tetelszoveg, mennyiseg, meegysnev, egysegar, tetelosszeg) VALUES (2, 1, '27', '2', 'Látásvizsgálat', 2, 'db', 2500, 5000);
INSERT INTO pupha_gyogysz (id_gyogysz, id, oep_ttt, oep_nev, oep_ksz, hatoanyag, adagmod, gyforma, euem_szaz, euem_pontok) VALUES (1, 1, '123456789', 'NORMODIPINE 5 MG TABLETTA                                                                                                                                                                               ', '30X                                                         ', 'amlodipin                                                                                                                       ', 'orális                          ', 'tabletta', 70, '12                                                                                                                              ');
INSERT INTO szakvelemeny (id_szakvelemeny, fi_beteg, fi_kezelo, fi_egyseg, fi_pupha_gyogysz, fi_bno, sorszam, datum_tol, datum_ig, dozis, aktiv, fi_history) VALUES (1, 1001, 901, 900, 1, 1, 5, '2025-03-10 00:00:00', '2026-03-09 00:00:00', '1x1', 'I', 7001);
INSERT INTO szamla_adat (id, nev, varos, utca, adoszam, szamlaszam, bank) VALUES (1, 'Egészség Kft.', 'Budapest', 'Váci út 1.', '12345678-1-41', '11111111-22222222', 'OTP');
INSERT INTO tanita (id_tanita, fi_history, ruha_sulya, test_tipus, magassag, kora, target_bf, datum_vege, weight, body_fat_percent, fat_mass, fat_free_mass, body_water_mass, bmi, bmr, whole_body_imp, rl_fat_mass, ll_fat_mass, ra_fat_mass, la_fat_mass, trunk_fat_mass) VALUES (1, 7003, 1, 1, 1.65, 34, 25, '2025-03-11 00:00:00', 60, 24.5, 14.7, 45.3, 33.2, 22.0, 6276, 512.6, 2.0, 2.1, 1.0, 0.9, 8.7);
""";

    /// <summary>
    /// Static so that all test instances share it; xUnit makes a new class instance for each test,
    /// and a per-instance lock would not keep their seeding apart.
    /// </summary>
    static readonly SemaphoreSlim seeding = new(1, 1);

    /// <summary>
    /// Each call gets a new scope and context, disposed once the work has finished, so no tracked
    /// entity carries over from one call to the next.
    /// </summary>
    async Task<T> Db<T>(Func<EloDbContext, Task<T>> work)
    {
        using var scope = web.Services.CreateScope();
        return await work(scope.ServiceProvider.GetRequiredService<EloDbContext>());
    }

    async Task<HttpClient> SignInAsync()
    {
        // The check and the insert must act as one step, or two tests checking at the same moment
        // could both find no rows and both run the script.
        await seeding.WaitAsync();
        try
        {
            // Staff 900 is one of the script's rows, so its presence means the script has already
            // run on this database.
            if (!await Db(db => db.KEZELO.AnyAsync(k => k.ID_KEZELO == 900)))
                await Db(db => db.Database.ExecuteSqlRawAsync(Rows));
        }
        finally { seeding.Release(); }
        // Redirects aren't followed and cookies are kept, so the sign-in below leaves this client
        // signed in and a lost sign-in would show as a non-200 status.
        var browser = web.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false, HandleCookies = true });
        // Staff 900 with unit 900 is the unit the seeded histories, requests, opinion and
        // pro-forma belong to.
        await WebSignInTests.SignInWithUnit(browser, "RootAdmin", 900);
        return browser;
    }

    /// <summary>A stored list setting or form text (_Preview, Windows-1250 as PreviewLoad reads it); its id.</summary>
    Task<int> PreviewAsync(string text) => Db(async db =>
    {
        // Windows-1250 is available on .NET only after the code pages provider is registered.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        // Stored as Windows-1250 bytes because that is how the printouts decode _Preview rows;
        // letters such as ő and ű take one byte each.
        var p = new _Preview { SZOVEG = Encoding.GetEncoding(1250).GetBytes(text) };
        db._Preview.Add(p);
        await db.SaveChangesAsync();
        // SaveChangesAsync fills in the generated ID, and this id is all the printouts receive.
        return p.ID;
    });

    /// <summary>
    /// Posts the fields as an ordinary form to /Pdf/{action}.
    /// </summary>
    static async Task<HttpResponseMessage> Post(HttpClient browser, string action, params (string, string)[] fields) =>
        await browser.PostAsync("/Pdf/" + action, new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))));

    /// <summary>Posts to a printout and returns the PDF's words, one space between them.</summary>
    static async Task<string> Pdf(HttpClient browser, string action, params (string, string)[] fields)
    {
        var answer = await Post(browser, action, fields);
        Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
        // Only a 200 answer is read as a PDF; any other status stops the test at the assertion.
        return Text(await answer.Content.ReadAsByteArrayAsync());
    }

    static string Text(byte[] pdf)
    {
        using var doc = PdfDocument.Open(pdf);
        // Words from all pages in order, joined by single spaces, so line breaks, table cells and
        // the padding of CHAR columns all collapse into one space.
        return string.Join(" ", doc.GetPages().SelectMany(p => p.GetWords()).Select(w => w.Text));
    }

    [Fact]
    public async Task FeszSheetsPrintTheVisitTheWorkerAndThePeriodLists()
    {
        var browser = await SignInAsync();

        // Every call repeats the action name in "id"; history 7001 selects visit 8001, whose sheet
        // this is.
        string statusz = await Pdf(browser, "GetPdfStatuszlap", ("id", "GetPdfStatuszlap"), ("history", "7001"));
        Assert.Contains("Foglalkozás-egészségügyi vizsgálati lap", statusz);
        Assert.Contains("Kovács János", statusz);
        // Right and left pressures come from jver1/jver2 and bver1/bver2 of visit 8001: 150/95 and
        // 145/90.
        Assert.Contains("150/95 (jobb), 145/90 (bal)", statusz);
        // The restriction prints its type's name followed by its own text; the restriction row is
        // tied to visit 8001.
        Assert.Contains("Éjszakai munka tilos éjszakai műszakba nem osztható", statusz);
        Assert.Contains("Panaszmentes, dohányzik.", statusz);

        string lista = await Pdf(browser, "MunkavallaloLista", ("id", "MunkavallaloLista"), ("dolgozo", "501"));
        // The worker's placement joins job, employer, site and plant through placement row 1.
        Assert.Contains("Targoncavezető Acél Kft. Dunai telep Hengermű", lista);
        Assert.Contains("Targoncavezetői jogosítvány", lista);

        // The information sheet takes both the worker and the history, and it also lists the
        // worker's earlier visits.
        string info = await Pdf(browser, "InfoLap", ("id", "InfoLap"), ("dolgozo", "501"), ("history", "7001"));
        Assert.Contains("Tájékoztató lap", info);
        Assert.Contains("Éjszakai munka tilos: éjszakai műszakba nem osztható", info);
        // This row comes from visit 8002: history 7002's arrival date, the names for its type MA
        // and character ID, and the result name for code A.
        Assert.Contains("2024.03.05 Munkaköri alkalmassági Időszakos Alkalmas", info);

        string attekinto = await Pdf(browser, "AttekintoLap", ("id", "AttekintoLap"), ("dolgozo", "501"));
        Assert.Contains("I10 Esszenciális hypertonia", attekinto);
        // The overview sheet lists diagnoses as BNO code and name, and earlier visits with their
        // raw result code.
        Assert.Contains("2024.03.05 Időszakos Nincs A Egészséges", attekinto);

        // IdMunkakor takes a comma-separated list of jobs together with a period; the total line
        // counts the listed rows.
        string kotelezo = await Pdf(browser, "KotVizsg", ("id", "KotVizsg"), ("IdMunkakor", "1,2"), ("KezdDatum", "2025-01-01"), ("VegeDatum", "2026-12-31"));
        Assert.Contains("Kovács János 1980.03.07 T-501 2026.03.10", kotelezo);
        Assert.Contains("Összesen: 1", kotelezo);

        // These lists get their settings only through a stored _Preview row: the pipe-separated
        // string is saved, and its id goes in ii.
        int forgalmiBeallitas = await PreviewAsync("901|'EL','SO'|2025-03-01|2025-03-31|dr. Orvos Béla|x|1|Forgalmi|'FT'|");
        // Both workers appear, and the result name of visit 8001's code K is printed.
        string forgalmi = await Pdf(browser, "FeszForgalmi", ("id", "FeszForgalmi"), ("ii", forgalmiBeallitas.ToString()), ("aa", "f"));
        Assert.Contains("Kovács János", forgalmi);
        Assert.Contains("Nagy Éva", forgalmi);
        Assert.Contains("Korlátozással alkalmas", forgalmi);

        int osszesitoBeallitas = await PreviewAsync("|||x|'MA'|2025-03-01|2025-03-31|");
        string osszesito = await Pdf(browser, "VizsgOssz", ("id", "VizsgOssz"), ("ii", osszesitoBeallitas.ToString()), ("aa", ""));
        // With the 'MA' setting and this period, only worker 502's periodic visit is listed;
        // worker 501's MA history lies outside the period.
        Assert.Contains("2025.03.11 Nagy Éva 1990.06.15 222222220 Időszakos 1", osszesito);
        Assert.DoesNotContain("Kovács János", osszesito);
    }

    [Fact]
    public async Task RequestSheetsPrintTheRequestAndAMissingOneSaysSo()
    {
        var browser = await SignInAsync();

        // Request 9001 belongs to patient 1001 and names sender 1.
        string labor = await Pdf(browser, "LaborKeroLap", ("id", "LaborKeroLap"), ("Id_Vizsker", "9001"));
        Assert.Contains("Laboratóriumi kérőlap", labor);
        // The request sheet prints the given name before the family name, the reverse of the order
        // in beteg.betegnev.
        Assert.Contains("János Kovács", labor);
        // The sender prints as name - department from the bekuldo row.
        Assert.Contains("dr. Küldő Kata - Üzemorvosi", labor);

        string rtg = await Pdf(browser, "RTGKeroLap", ("id", "RTGKeroLap"), ("Id_Vizsker", "9001"));
        Assert.Contains("Röntgen kérőlap", rtg);
        // The diagnosis joined to request 9001 through ker_bno shows with its BNO code and name.
        Assert.Contains("I10 Esszenciális hypertonia", rtg);
        // Each requested examination prints its order number, request date and examination code
        // from ker_ido.
        Assert.Contains("1 2025.03.10 MPA", rtg);
        Assert.Contains("Mellkasi panaszok miatt.", rtg);

        // An unknown request id still answers 200 with a PDF that says so, without the examination
        // list.
        string nincs = await Pdf(browser, "LaborKeroLap", ("id", "LaborKeroLap"), ("Id_Vizsker", "424242"));
        Assert.Contains("Nincs ilyen kérés.", nincs);
        Assert.DoesNotContain("Kért vizsgálatok", nincs);
    }

    [Fact]
    public async Task ReferralListsPrintTheRequestsSentOutOfTheUnitsInThePeriod()
    {
        var browser = await SignInAsync();

        // The FESZ list takes requests sent out of unit 900 within the period: 9001 and 9002, both
        // going to unit 901.
        string fesz = await Pdf(browser, "KulsoBeutFESZ", ("id", "KulsoBeutFESZ"), ("egysegIds", "900"), ("Kezd", "2025-03-01"), ("Vege", "2025-03-31"));
        Assert.Contains("Külső beutalások (FESZ)", fesz);
        // Visit type and character of each request (a long cell wraps: its second line comes after the row's first).
        Assert.Contains("T-501 P-77 101 Röntgen R Forgalmi Előzetes Mellkas PA", fesz);
        Assert.Contains("T-502 102 Röntgen R Munkaköri Időszakos Mellkas PA", fesz);
        // The two requests give the total of 2.
        Assert.Contains("Összesen: 2", fesz);

        // The later start of the period leaves out request 9001 and keeps only 9002, so the total
        // is 1 even with both units given.
        string altalanos = await Pdf(browser, "KulsoBeut", ("id", "KulsoBeut"), ("egysegIds", "900,901"), ("Kezd", "2025-03-11"), ("Vege", "2025-03-31"));
        Assert.Contains("2025.03.11 Nagy Éva T-502 102 Röntgen R Mellkas PA", altalanos);
        Assert.DoesNotContain("Kovács János", altalanos);
        Assert.Contains("Összesen: 1", altalanos);
    }

    [Fact]
    public async Task SpecialistOpinionPrintsTheDrugThePatientAndTheSignedInDoctor()
    {
        var browser = await SignInAsync();

        // Opinion 1 links the drug, the BNO code, the patient and unit 900, whose jelentokod
        // prints in parentheses after its name.
        string szakv = await Pdf(browser, "SzakvelemenyPrint", ("id", "SzakvelemenyPrint"), ("szakvelId", "1"));
        Assert.Contains("Szakorvosi javaslat", szakv);
        Assert.Contains("FESZ Rendelő (J900)", szakv);
        Assert.Contains("I10 Esszenciális hypertonia", szakv);
        // The drug's padded CHAR columns come out single-spaced because of how Text joins words,
        // followed by the item number in parentheses.
        Assert.Contains("NORMODIPINE 5 MG TABLETTA 30X (123456789)", szakv);
        // The validity period comes from the opinion's datum_tol and datum_ig.
        Assert.Contains("2025.03.10 – 2026.03.09", szakv);
        // The doctor printed is the signed-in staff member 900, not staff member 901 stored on the
        // opinion row.
        Assert.Contains("dr. Admin Anna (RootAdmin)", szakv);
    }

    [Fact]
    public async Task ProformaPrintsTheIssuerTheBuyerAndTheItems()
    {
        var browser = await SignInAsync();

        // Pro-forma 1 has two items, 1 × 15000 and 2 × 2500 = 5000, which gives the total of
        // 20000.
        string proforma = await Pdf(browser, "Proforma", ("id", "Proforma"), ("idprof", "1"));
        Assert.Contains("Díjbekérő", proforma);
        // The issuer comes from szamla_adat, and the payment method name from the fizmod row K.
        Assert.Contains("Egészség Kft.", proforma);
        Assert.Contains("Fizetési mód: Készpénz", proforma);
        Assert.Contains("Foglalkozás-egészségügyi vizsgálat", proforma);
        Assert.Contains("Látásvizsgálat", proforma);
        Assert.Contains("Összesen: 20000", proforma);
    }

    [Fact]
    public async Task TanitaPrintShowsTheMeasurementOfThePatient()
    {
        var browser = await SignInAsync();

        // Tanita row 1 reaches its patient through history 7003.
        string tanita = await Pdf(browser, "TanitaPrint", ("id", "TanitaPrint"), ("idTanita", "1"));
        Assert.Contains("TANITA diagnosztikai vizsgálat eredménye", tanita);
        Assert.Contains("Nagy Éva (1990.06.15)", tanita);
        Assert.Contains("Vizsgálat időpontja: 2025.03.11", tanita);
        // BMR is converted at 4.184 kJ per kcal: 6276 / 4.184 = 1500.00.
        Assert.Contains("BMR: 6276 kJ = 1500.00 kcal", tanita);
        // The fat-free mass is shown as a share of the weight: 45.3 / 60 = 0.755, printed as 75.50
        // %.
        Assert.Contains("45.3 kg 75.50 %", tanita);
    }

    [Fact]
    public async Task StoredFormsPrintByIdAndLabelTestAndSaveOnly()
    {
        var browser = await SignInAsync();

        int elso = await PreviewAsync("<html><body><h1>Orvosi igazolás</h1><p>Kovács János munkára alkalmas.</p></body></html>");
        // A formsId starting with * picks the stored form by its label instead of its id; the
        // PDF's text equals the preview HTML's text, so the form adds no words of its own.
        string nyomtatvany = await Pdf(browser, "GetPdfNyomtatvany", ("id", "Nyomtatvany"), ("adatId", elso.ToString()), ("formsId", "*Igazolas"));
        Assert.Equal("Orvosi igazolás Kovács János munkára alkalmas.", nyomtatvany);

        int teszt = await PreviewAsync("<p>Próbanyomat: Nagy Éva</p>");
        // The test variant takes margins, paper size and orientation from the request instead of
        // from the forms row.
        string proba = await Pdf(browser, "GetPdfNyomtatvanyTeszt", ("id", "Nyomtatvany"), ("adatId", teszt.ToString()), ("formsId", "1"),
            ("mt", "20"), ("mb", "20"), ("ml", "15"), ("mr", "15"), ("pw", "148"), ("ph", "210"), ("orient", "portrait"));
        Assert.Equal("Próbanyomat: Nagy Éva", proba);

        int mentes = await PreviewAsync("<p>Nagy Éva igazolása, csak mentve</p>");
        // With a table and tableId in the form and the PdfOnlySave cookie set to I, the PDF is
        // stored, not returned, and the answer is JSON with success true.
        var request = new HttpRequestMessage(HttpMethod.Post, "/Pdf/GetPdfNyomtatvany")
        {
            Content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["id"] = "Nyomtatvany", ["adatId"] = mentes.ToString(), ["formsId"] = "1", ["table"] = "TAROLT_NYOMT", ["tableId"] = "7004"
            })
        };
        request.Headers.Add("Cookie", "PdfOnlySave=I");
        var saved = await browser.SendAsync(request);
        Assert.Equal(HttpStatusCode.OK, saved.StatusCode);
        Assert.Contains("\"success\":true", await saved.Content.ReadAsStringAsync());
        // The stored row is found by FI_HISTORY equal to tableId 7004, and its NYT bytes must open
        // as a PDF holding exactly the preview text.
        byte[] stored = await Db(db => db.TAROLT_NYOMT.Where(t => t.FI_HISTORY == 7004).Select(t => t.NYT).SingleAsync());
        Assert.Equal("Nagy Éva igazolása, csak mentve", Text(stored));
    }
}
