/*
 * Drives the FESZ visit workspace's last panels through their HTTP handlers. Each test calls
 * OpenAsync first, which creates a patient with one open visit, signs in a doctor who has the
 * needed rights, and keeps the workspace page's antiforgery token. Every later request reuses that
 * browser and token. The tests post forms, check the HTML or JSON replies, and read the database
 * directly to confirm what was stored.
 */
using System.Net;
using System.Text.Json;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using static Elojegyzes.Tests.FeszWorkspace;

namespace Elojegyzes.Tests;

/// <summary>
/// xUnit builds one instance of this factory per test class through IClassFixture, and the class's
/// tests share it.
/// </summary>
public class FeszEsemenyekSzakvFactory() : SuffixedWebFactory("_szakv");

/// <summary>
/// The FESZ visit workspace's last panels (FESZ/Esemenyek/FeszEsemenyek), used as a signed-in doctor
/// uses them through the page's handlers: specialist opinions, eLÜKER travel-cost requests (the stand-in
/// stubs/Eluker must run on ElukerURL, localhost:5083), outside files, the eye-examination form, consultations,
/// confidential visits. Each test makes its own unit, doctor, patient and visit.
/// </summary>
[Collection("web")]
public class FeszEsemenyekSzakvTests(FeszEsemenyekSzakvFactory web) : IClassFixture<FeszEsemenyekSzakvFactory>
{
    /// <summary>
    /// Static and shared by every test in the class, so ids handed out here stay unique across
    /// tests within one process.
    /// </summary>
    static int nextId = 250000;
    /// <summary>
    /// Interlocked.Add returns the value after the add, so the first call gives 250010, then
    /// 250020, and so on, even when tests run in parallel.
    /// </summary>
    static decimal NextId() => Interlocked.Add(ref nextId, 10);

    /// <summary>
    /// These rights are granted to the doctor and cover every handler group the tests below call.
    /// </summary>
    static readonly string[] Rights = ["FeszEsemenyekPage", "esemeny", "szakvelemeny", "szakvelemenyCreate", "ReceptPage", "eluker",
        "nyomtatvanyexportimport", "kulsoallomany", "szemeszetiurlap", "AVBengedely"];

    /// <summary>
    /// The ids of the unit, doctor, patient and visit, plus the patient's TAJ, the cookie-holding
    /// browser and the workspace token.
    /// </summary>
    record Setup(decimal Unit, decimal Kezelo, decimal Beteg, decimal Hist, string Taj, HttpClient Browser, string Token);

    /// <summary>A 9-digit TAJ number with its check digit (3, 7 weights), new at each call.</summary>
    static string Taj()
    {
        // Next's upper bound is exclusive, so this always gives exactly 8 digits with no leading
        // zero.
        string s = Random.Shared.Next(10_000_000, 99_999_999).ToString();
        // Digits at even positions are weighted 3 and odd ones 7. For 12345678 the sum is
        // 3+14+9+28+15+42+21+56 = 188.
        int sum = s.Select((c, i) => (c - '0') * (i % 2 == 0 ? 3 : 7)).Sum();
        // The last digit of the sum becomes the check digit, so 12345678 becomes 123456788.
        return s + sum % 10;
    }

    /// <summary>A unit, a doctor with the rights of the panels, a patient with one open visit; signed in, the workspace open.</summary>
    async Task<Setup> OpenAsync(string user)
    {
        string taj = Taj();
        // DoctorAsync returns the unit and doctor ids for a doctor holding every entry in Rights.
        var (unit, kezelo) = await web.DoctorAsync(user, Rights);
        var (beteg, hist) = await web.Db(async db =>
        {
            var beteg = new BETEG { TAJ = taj, BETEGNEV = "Beteg " + user, ANYJANEV = "Anyja", SZULDAT = new DateTime(1975, 3, 4), MODDATUM = DateTime.Now, ARCHIV = "N", PASSZIV = "N", MEGHALT = "N" };
            // The patient is saved on its own first so its ID_BETEG is set before the visit refers
            // to it.
            db.Add(beteg);
            await db.SaveChangesAsync();
            // The visit is left open (HISTLEZARVA "N"). Its NAPLO is "N" plus the user name, which
            // later tests expect to see prefilled in forms, such as "Nszakv25".
            var h = new HISTORY { FI_BETEG = beteg.ID_BETEG, FI_EGYSEG = unit, FI_KEZELOORVOS = kezelo, FI_FELVIVO = kezelo, FI_KEZELO = kezelo, HISTTIPUS = "E", HISTLEZARVA = "N", ERKEZESIDO = DateTime.Today, MODDATUM = DateTime.Now, NAPLO = "N" + user };
            db.Add(h);
            await db.SaveChangesAsync();
            return (beteg.ID_BETEG, h.ID_HISTORY);
        });
        var (browser, html) = await web.OpenWorkspaceAsync(user, unit, beteg);
        // The button panel only appears when the workspace really opened for this patient.
        Assert.Contains("id=\"valasztottGombok\"", html);
        // The token is read once from the workspace page and sent with every later post.
        return new Setup(unit, kezelo, beteg, hist, taj, browser, WebSignInTests.Token(html));
    }

    /// <summary>
    /// Posts to the workspace page itself. PostTo is used when a handler lives on another page.
    /// </summary>
    static async Task<string> Post(Setup s, string handler, params (string, string)[] fields) => await PostTo(s, Page, handler, fields);

    static Task<string> PostTo(Setup s, string page, string handler, params (string, string)[] fields) =>
        FeszWorkspace.PostTo(s.Browser, s.Token, page, handler, fields);

    [Fact]
    public async Task ASpecialistOpinionOfTheChosenKindIsSavedAndListedAndAnUnknownBnoCodeIsRefused()
    {
        var s = await OpenAsync("szakv25");
        await web.Db(async db =>
        {
            // The drug's OEP_TTT is "25" plus the visit id, so each run has its own drug row that
            // the opinion can point to.
            db.Add(new PUPHA_GYOGYSZ { ID = NextId(), OEP_TTT = "25" + s.Hist, OEP_NEV = "TESZTOPIRIN TABLETTA", KISZ_EGYS = "20x" });
            // The BNO code is added only when missing, because a database that already holds it
            // would otherwise get a second copy.
            if (!await db._BNO.AnyAsync(b => b.BNOKOD == "M5450"))
                db.Add(new _BNO { ID_BNO = NextId(), BNOKOD = "M5450", BNONEV = "Deréktáji fájdalom", ALSOKORHAT = 0, FELSOKORHAT = 120 });
            return await db.SaveChangesAsync();
        });
        // Choosing the kind returns a script that calls letrehoz with 'S'.
        Assert.Contains("feszSzakv.letrehoz('S')", await Post(s, "SzakvGyValaszt"));
        // The create form for kind "G" must be marked data-fajta="G" and carry the visit's NAPLO.
        string form = await Post(s, "SzakvLetrehoz", ("Szakvelemeny.SzakFelvitelTipus", "G"), ("getNumberTwoRec.Ertek1", s.Beteg.ToString()), ("getNumberTwoRec.Ertek2", s.Hist.ToString()));
        Assert.Contains("data-fajta=\"G\"", form);
        Assert.Contains("value=\"Nszakv25\"", form);

        (string, string)[] Opinion(string bno) => [("SzakvelMentes.DrugTTT", "25" + s.Hist), ("SzakvelMentes.Bno", bno), ("SzakvelMentes.Fi_Bno", "0"),
            ("SzakvelMentes.EsemId", s.Hist.ToString()), ("SzakvelMentes.BetegId", s.Beteg.ToString()), ("SzakvelMentes.Fi_Eupontok", "0"),
            ("SzakvelMentes.Datum_Tol", "2026-01-01"), ("SzakvelMentes.Datum_Ig", "2026-01-08"), ("SzakvelMentes.Jogcim", "1"), ("SzakvelMentes.Dozis", "napi 1"), ("SzakvelMentes.Pecset", "szakv25")];
        // An empty result means the opinion was saved.
        Assert.Equal("", Value(await PostTo(s, "/FESZ/Recept/Recept", "SaveSzakvelemeny", Opinion("M5450"))));
        // The same opinion with an unknown BNO code is refused with a message.
        Assert.Equal("Nem sikerült a mentés.", Value(await PostTo(s, "/FESZ/Recept/Recept", "SaveSzakvelemeny", Opinion("X99999"))));

        string list = await Post(s, "SzakvelemenyList", ("getNumberTwoRec.Ertek1", s.Beteg.ToString()), ("getNumberTwoRec.Ertek2", s.Hist.ToString()));
        // Exactly one row shows that the refused opinion was not stored.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(list, "<tr data-szakv="));
        // The list shows the drug name followed by its packaging in brackets.
        Assert.Contains("TESZTOPIRIN TABLETTA (20x)", list);
        Assert.Contains("M5450 - Deréktáji fájdalom", list);
    }

    [Fact]
    public async Task AnElukerRequestIsSentToTheStandInListedByTajAndAWrongTajComesBackAsItsRefusal()
    {
        var s = await OpenAsync("eluker25");
        await web.Db(async db =>
        {
            // A supply type is added only when the table is empty; either way, code "1" must exist
            // for the request below.
            if (!await db.ELUKER_SUPPLYTYPES.AnyAsync())
                db.Add(new ELUKER_SUPPLYTYPES { CODE = "SUPPLYTYPES", NAME = "Outpatient", KOD = "1", NEV = "Járóbeteg-ellátás", CAN_TERRITORIAL_CARE = "I" });
            return await db.SaveChangesAsync();
        });
        // The edit form is opened for the unit. It must offer supply type "1" and the doctor's
        // code as choices.
        string edit = await Post(s, "ElukerEdit", ("getNumberRec.Ertek", s.Unit.ToString()));
        Assert.Contains("<option value=\"1\">1 – Járóbeteg-ellátás</option>", edit);
        Assert.Contains("<option value=\"eluker25\">", edit);

        (string, string)[] Request(string taj) => [("eluker.TAJ", taj), ("eluker.SelectedSupplyTypeCode", "1"), ("eluker.CanTerritorialCare", "I"),
            ("eluker.DoctorCode", "eluker25"), ("eluker.ErkIdo", "2026-03-02T08:30"), ("eluker.Kozforg_Oda", "I"), ("eluker.Kozforg_Vissza", "N"),
            ("eluker.Kisero_Oda", "N"), ("eluker.Kisero_Vissza", "N"), ("eluker.Esetanotosito", "ESET-" + s.Hist)];
        // A request with the correct TAJ is accepted (empty result).
        Assert.Equal("", Value(await Post(s, "ElukerSave", Request(s.Taj))));
        // Raises the last digit by one, wrapping 9 to 0, so the check digit no longer matches. For
        // 123456788 this gives 123456789.
        string wrong = s.Taj[..8] + (char)('0' + (s.Taj[8] - '0' + 1) % 10);
        // The refusal comes back as the request's result, so nothing is sent for a wrong TAJ.
        Assert.Equal("Hibás TAJ szám.", Value(await Post(s, "ElukerSave", Request(wrong))));

        // The list is filtered by TAJ and by a date range that contains the request's arrival
        // time.
        string list = await Post(s, "ElukerList", ("getDDDTDTBS.ErtekS1", s.Taj), ("getDDDTDTBS.ErtekDt1", "2026-03-01"), ("getDDDTDTBS.ErtekDt2", "2026-03-31"));
        // One row only: the refused request left nothing behind.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(list, "<tr data-eluker="));
        Assert.Contains("ESET-" + s.Hist, list);
        Assert.Contains("2026-03-02 08:30", list);
    }

    [Fact]
    public async Task AnOutsideFileIsUploadedIntoTheVisitAndListedAndOneWhoseContentIsNotItsExtensionIsRefused()
    {
        var s = await OpenAsync("kulso25");
        // sentName and sentMime make the form's name and type fields differ from the file part's
        // own name and content type.
        async Task<string> Upload(string name, byte[] content, string mime, string sentName = null, string sentMime = null)
        {
            var form = new MultipartFormDataContent();
            var file = new ByteArrayContent(content);
            file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(mime);
            // The file part is named UploadedFile and carries its own file name and content type.
            form.Add(file, "UploadedFile", name);
            foreach (var (k, v) in new[] { ("megnev", "Lelet " + name), ("filename", sentName ?? name), ("mime", sentMime ?? mime), ("esem", s.Hist.ToString()), ("beteg", s.Beteg.ToString()),
                ("kezelo", s.Kezelo.ToString()), ("egyseg", s.Unit.ToString()), ("__RequestVerificationToken", s.Token) })
                form.Add(new StringContent(v), k);
            // A multipart post, so the antiforgery token travels as a form field added above
            // rather than through PostTo.
            var answer = await s.Browser.PostAsync(Page + "?handler=FormsImport", form);
            Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
            return await answer.Content.ReadAsStringAsync();
        }
        // Content that begins with the PDF header matches the .pdf name and is accepted.
        Assert.Equal("", Value(await Upload("lelet.pdf", "%PDF-1.4\n%%EOF\n"u8.ToArray(), "application/pdf")));
        // A .png whose bytes are plain text fails the content check, and the JSON reply has
        // success false.
        string refused = await Upload("kep.png", "nem kep"u8.ToArray(), "image/png");
        Assert.False(JsonSerializer.Deserialize<JsonElement>(refused).GetProperty("success").GetBoolean());

        // Files are listed by patient id.
        string list = await Post(s, "KulsoAllomanyok", ("getNumberRec.Ertek", s.Beteg.ToString()));
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(list, "<tr data-file="));
        // The row holds the description, file name, type, size and visit id. The size is 15 bytes:
        // "%PDF-1.4" is 8, then a newline, "%%EOF" at 5 and another newline.
        Assert.Contains("<td>Lelet lelet.pdf</td><td>lelet.pdf</td><td>application/pdf</td><td>15</td><td>" + s.Hist + "</td>", list);

        // The checked file's own name and type are stored, whatever the form's name and type fields say.
        Assert.Equal("", Value(await Upload("masik.pdf", "%PDF-1.4\n%%EOF\n"u8.ToArray(), "application/pdf", "masik.html", "text/html")));
        // Listed again to see which name and type were stored for the second upload.
        list = await Post(s, "KulsoAllomanyok", ("getNumberRec.Ertek", s.Beteg.ToString()));
        Assert.Contains("<td>Lelet masik.pdf</td><td>masik.pdf</td><td>application/pdf</td><td>15</td>", list);
    }

    [Fact]
    public async Task TheEyeFormIsSavedReopenedShownAsItsPrintViewAndThatViewKeptForThePdf()
    {
        var s = await OpenAsync("szem25");
        // An unsaved form opens with the visit id already in its hidden FI_HISTORY field.
        Assert.Contains("name=\"szemeszetiUrlapDto.FI_HISTORY\" value=\"" + s.Hist + "\"", await Post(s, "SzemeszetiUrlap", ("idClass.Id", s.Hist.ToString())));
        // Saving to PDF before any form exists for the visit is refused.
        Assert.Equal("Nincs mentett szemészeti űrlap.", Value(await Post(s, "SzemeszetiUrlapSaveToPdf", ("getNNS.Ertek1", s.Hist.ToString()), ("getNNS.Ertek3", "<p></p>"))));

        // Id_urlap 0 saves a new form for the visit.
        Assert.Equal("", Value(await Post(s, "SzemeszetiUrlapSave", ("szemeszetiUrlapDto.Id_urlap", "0"), ("szemeszetiUrlapDto.FI_HISTORY", s.Hist.ToString()),
            ("szemeszetiUrlapDto.FI_KEZELO", s.Kezelo.ToString()), ("szemeszetiUrlapDto.Sut_od", "0.8"), ("szemeszetiUrlapDto.Sut_od_Dsph", "-1.25"), ("szemeszetiUrlapDto.Velemeny", "Szemüveg javasolt"))));
        // Reopening shows the stored sphere value and the doctor's name.
        string again = await Post(s, "SzemeszetiUrlap", ("idClass.Id", s.Hist.ToString()));
        Assert.Contains("name=\"szemeszetiUrlapDto.Sut_od_Dsph\" value=\"-1.25\"", again);
        Assert.Contains("Dr. szem25", again);

        // The print view shows the saved values as table cells.
        string print = await Post(s, "SzemeszetiUrlapTo", ("idClass.Id", s.Hist.ToString()));
        Assert.Contains(">-1.25</td>", print);
        Assert.Contains(">Szemüveg javasolt</td>", print);
        // The print HTML is posted as the PDF content, and this time it is accepted.
        Assert.Equal("", Value(await Post(s, "SzemeszetiUrlapSaveToPdf", ("getNNS.Ertek1", s.Hist.ToString()), ("getNNS.Ertek3", print))));
        // SingleAsync also proves the visit has exactly one form row, and its SavedHtml is exactly
        // the posted HTML.
        Assert.Equal(print, await web.Db(db => db.SzemeszetiUrlap.Where(u => u.FI_HISTORY == s.Hist).Select(u => u.SavedHtml).SingleAsync()));
    }

    [Fact]
    public async Task AConsultationIsSavedOpensAgainWithItsNoteIsListedAndOneWithoutANoteIsNotSaved()
    {
        var s = await OpenAsync("konz25");
        // Id 0 opens a blank consultation form for the visit.
        string blank = await Post(s, "KonziliumEdit", ("getDDDTDTBS.ErtekD1", "0"), ("getDDDTDTBS.ErtekD2", s.Hist.ToString()));
        // The sender's log field is prefilled with the visit's NAPLO.
        Assert.Contains("name=\"konziliumRec.KULDO_NAPLO\" value=\"Nkonz25\"", blank);

        (string, string)[] Konz(string id, string note) => [("konziliumRec.ID_KONZILIUM", id), ("konziliumRec.FI_HISTORY", s.Hist.ToString()),
            ("konziliumRec.FI_KERTE", s.Kezelo.ToString()), ("konziliumRec.FI_KEROEGYSEG", s.Unit.ToString()), ("konziliumRec.FI_VEGZOEGYSEG", s.Unit.ToString()),
            ("konziliumRec.KERTDATUM", "2026-04-01T10:00"), ("konziliumRec.SURGOSSEG", "S"), ("konziliumRec.MEGJEGYZES", note),
            ("getDDDTDTBS.ErtekD1", "0"), ("getDDDTDTBS.ErtekD2", s.Beteg.ToString())];
        // A consultation with a note is saved.
        Assert.Equal("", Value(await Post(s, "KonziliumSave", Konz("0", "Szemészeti vizsgálatot kérek."))));
        // Saving with an empty note gives no value at all, not even an empty string.
        Assert.Null(Value(await Post(s, "KonziliumSave", Konz("0", ""))));
        // SingleAsync throws on zero or several rows, so this proves the note-less save added
        // nothing.
        decimal id = await web.Db(db => db.KONZILIUM.Where(k => k.FI_HISTORY == s.Hist).Select(k => k.ID_KONZILIUM).SingleAsync());

        // Reopening by id shows the note in the textarea.
        Assert.Contains(">Szemészeti vizsgálatot kérek.</textarea>", await Post(s, "KonziliumEdit", ("getDDDTDTBS.ErtekD1", id.ToString()), ("getDDDTDTBS.ErtekD2", s.Hist.ToString())));
        // Saving with the existing id changes the same consultation.
        Assert.Equal("", Value(await Post(s, "KonziliumSave", Konz(id.ToString(), "Rövid"))));
        Assert.Contains(">Rövid</textarea>", await Post(s, "KonziliumEdit", ("getDDDTDTBS.ErtekD1", id.ToString()), ("getDDDTDTBS.ErtekD2", s.Hist.ToString())));
        // Each successful save adds a KARTONOZO row holding the note at that moment, so the
        // history is the first note and then the edited one.
        Assert.Equal(["Szemészeti vizsgálatot kérek.", "Rövid"], await web.Db(db => db.KARTONOZO.Where(k => k.FI_KONZILIUM == id).OrderBy(k => k.id_kart).Select(k => k.MEGJ).ToListAsync()));
        string list = await Post(s, "KonziliumList", ("getNumberRec.Ertek", s.Hist.ToString()));
        // Still one consultation: the edit did not add a second.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(list, "<tr data-konz="));
        // The list shows the requesting doctor and the performing unit.
        Assert.Contains("<td>Dr. konz25</td><td>Üzemorvos konz25</td>", list);
    }

    [Fact]
    public async Task AConfidentialVisitOfAnotherDoctorIsRefusedAndAnAvbCodeWithItsPasswordGrantsAccess()
    {
        var s = await OpenAsync("avb25");
        await web.Db(async db =>
        {
            // Another doctor who holds the AVB right. Their code is unique per visit.
            var other = new KEZELO { BELEPOKOD = "avbmas", KEZELONEV = "Dr. Adatvédelmi", AKTIVKEZELO = "I", MODDATUM = DateTime.Now, AVBJOG = "I", AVBKOD = "AVB-" + s.Hist };
            db.Add(other);
            // Saved first so ID_KEZELO is known before the visit is reassigned to this doctor.
            await db.SaveChangesAsync();
            using var scope = web.Services.CreateScope();
            // The password value is produced by the program's own UserService, so it matches how
            // the handler checks it.
            other.AVBJELSZO = scope.ServiceProvider.GetRequiredService<UserService>().SetAvbPwd("Titok-2026");
            var h = await db.HISTORY.SingleAsync(x => x.ID_HISTORY == s.Hist);
            // The visit becomes confidential ("A") and belongs to the other doctor, not the
            // signed-in one.
            h.BIZALMAS = "A";
            h.FI_KEZELOORVOS = other.ID_KEZELO;
            return await db.SaveChangesAsync();
        });
        // The reply is a JSON string, and it refuses the signed-in doctor because they are not the
        // visit's doctor.
        Assert.Equal("Bizalmas információ, csak az eredeti orvos tekintheti meg!",
            JsonSerializer.Deserialize<string>(await Post(s, "BizalmasEllen", ("getNumberTwoRec.Ertek1", s.Hist.ToString()), ("getNumberTwoRec.Ertek2", "0"))));
        // The check is asked for with the unit and patient, and answers "1".
        Assert.Equal("1", await Post(s, "AvbEllenorzes", ("getNumberTwoRec.Ertek1", s.Unit.ToString()), ("getNumberTwoRec.Ertek2", s.Beteg.ToString())));
        Assert.Contains("AVB engedély – Dr. avb25", await Post(s, "AvbEngedelyview", ("getNumberRec.Ertek", s.Kezelo.ToString())));

        // The password differs only in its first letter's case, and it is refused.
        Assert.Equal("A felhasználóhoz / jelszó nem megfelelő!",
            JsonSerializer.Deserialize<string>(await Post(s, "AvbUserPwd", ("getStringTwoRec.Ertek1", "AVB-" + s.Hist), ("getStringTwoRec.Ertek2", "titok-2026"))));
        // The exact password grants access (empty reply).
        Assert.Equal("", JsonSerializer.Deserialize<string>(await Post(s, "AvbUserPwd", ("getStringTwoRec.Ertek1", "AVB-" + s.Hist), ("getStringTwoRec.Ertek2", "Titok-2026"))));
    }
}
