/*
 * Drives a patient search page: the handlers check the permission key "FeszMindenBetegPage"
 * through fe.As.GetJogok and send the user to /Index when it is denied. Full-page handlers call
 * Load, which reads the current unit from session, builds a date window from two unit parameters
 * and fills FeszKartonozo and Valtas for rendering. Search handlers read the bound input
 * properties and answer with JSON or with partial views whose models are
 * PatientSearchClass.PatientSearch or NapiBetegClass. The session keys "egyseg" and "idkezelo"
 * must already be set, because their .Value or cast throws when a key is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Elojegyzes.Models;
using Elojegyzes.Services;
using Elojegyzes.Models.Fesz;
using Elojegyzes.Data;
using Elojegyzes.Bll;
using Elojegyzes.AsyncServices;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Http;

namespace Elojegyzes.Web.Pages.FESZ
{
  /// <summary>
  /// BindProperties without SupportsGet binds the public properties only on non-GET requests, so
  /// search inputs such as searchPropFesz are filled for the POST handlers only.
  /// </summary>
  [BindProperties]
  public class FeszMindenBetegModel : PageModel
  {

        /// <summary>
        /// Injected services: fe supplies permission checks and unit parameters (through fe.As)
        /// plus most list queries, and beAsync runs the general patient search.
        /// </summary>
        private readonly EloDbContext db;
        private readonly FESZService fe;
        private readonly DropDownService dd;
        private readonly FESZServiceAsync feAsync;
        private readonly BetegserviceAsync beAsync;

      public FeszMindenBetegModel(EloDbContext db, FESZService Fe, DropDownService dd, FESZServiceAsync feAsync, BetegserviceAsync beAsync)
        {
      this.db = db;
            this.fe = Fe;
            this.dd = dd;
            this.feAsync = feAsync;
            this.beAsync = beAsync;
        }

        /// <summary>
        /// Starts at 1; Load sets it to 1 when FeszKartonozo has rows and to 0 otherwise, and
        /// OnPostValaszt forces it to 0 afterwards.
        /// </summary>
        public int Valtas { get; set; } = 1;
        public SearchPropFesz searchPropFesz { get; set; }
        public List<Elojegyzes.Models.BetegSearch_Lista> BetegSearchLista { get; set; }
        public List<FeszKartonozo_Q> FeszKartonozo { get; set; }
        public DateTime DateOfBirth { get; set; }
        public int Id { get; set; }
        public int RecnoElo { get; set; }
        public int RecnoSeach { get; set; }

        public string Tipus { get; set; }
        public SearchBetegMkhely searchBetegMkhely { get; set; }

        public GetStringClass getString { get; set;}
        public GetNumberRec getNumber { get; set;}
        public GetNumberTwoRec getTwoNumber { get; set;}
        public TajcsereRec tajcsereRec { get; set;}
        public GetDDDTDTBSRec getDDDTDTBSRec { get; set;}



      public IActionResult OnGet()
      {
            if (!fe.As.GetJogok(new[]{"FeszMindenBetegPage"}, true)) return RedirectToPage("/Index");

            Load();

        return Page();
      }

        /// <summary>
        /// The unit id goes into session before Load runs, so Load reads the newly chosen unit; the
        /// user's rights for that unit are stored under "kezelojogfull" using the session's
        /// "idkezelo".
        /// </summary>
        public async Task<IActionResult> OnGetEgysegKivalAsync(int id)
        {
            if (!fe.As.GetJogok(new[] { "FeszMindenBetegPage" }, true)) return RedirectToPage("/Index");

            if (!fe.As.GetJogok("FeszMindenBetegPage", true)) return RedirectToPage("/Index");
          HttpContext.Session.SetInt32("egyseg", id);
          HttpContext.Session.Set("kezelojogfull", await fe.us.GetKezeloActualJogokAsync(id, HttpContext.Session.GetInt32("idkezelo").Value));

          Load();

          return Page();
        }


        public IActionResult OnPost()
      {
            if (!fe.As.GetJogok(new[] { "FeszMindenBetegPage" }, true)) return RedirectToPage("/Index");

           Load();

            return Page();
      }

      /// <summary>
      /// Reloads the list and returns only the "FeszKartonozo" view component, so that part can be
      /// refreshed without rendering the whole page.
      /// </summary>
      public IActionResult OnGetKartonozottakPartial()
      {
            if (!fe.As.GetJogok(new[] { "FeszMindenBetegPage" }, true)) return RedirectToPage("/Index");

            Load();

            return ViewComponent("FeszKartonozo", FeszKartonozo);
      }

      public void OnPostSzla()
      {
        }

      /// <summary>
      /// Returns the service result as JSON exactly as received, without the placeholder row that
      /// OnPostSearchlekeresAsync adds.
      /// </summary>
      public async Task<IActionResult> OnPostSearchAsync()
      {
            if (!fe.As.GetJogok(new[] { "FeszMindenBetegPage" }, true)) return RedirectToPage("/Index");

            BetegSearchLista = await beAsync.GetMindenBetegAsync(searchPropFesz);
            return new JsonResult(BetegSearchLista);
        }

       public IActionResult OnPostValaszt()
      {
            if (!fe.As.GetJogok(new[] { "FeszMindenBetegPage" }, true)) return RedirectToPage("/Index");

           Load();

            // Overrides whatever Load derived from the list, so the page renders with Valtas 0
            // even when rows were found.
            Valtas = 0;
            return Page();

      }

        /// <summary>
        /// Builds a window of days around now: unit parameter B0 gives the days back and B1 the
        /// days ahead, and an empty string counts as 0. For example, B0 "3" and B1 "5" query from
        /// three days ago to five days ahead; a non-numeric value makes Convert.ToInt32 throw
        /// FormatException.
        /// </summary>
        public void Load()
        {
            string B1 = "";
            string B0 = "";
            int intervaluma = 0;
            int intervalumb = 0;
            // GetInt32 returns null when no unit has been chosen yet, and .Value then throws
            // InvalidOperationException.
            int eEgyseg = HttpContext.Session.GetInt32("egyseg").Value;

            B0 = fe.As.GetEgysparam(eEgyseg, "B0");
            if (B0 == "") intervalumb = 0; else intervalumb = Convert.ToInt32(B0);

            B1 = fe.As.GetEgysparam(eEgyseg, "B1");
            if (B1 == "") intervaluma = 0; else intervaluma = Convert.ToInt32(B1);

            // Both bounds are built from DateTime.Now, so they carry the current time of day
            // rather than midnight.
            FeszKartonozo = fe.GetFeszKartonozo(eEgyseg, DateTime.Now.AddDays(intervalumb * -1), DateTime.Now.AddDays(intervaluma));

            // a következő kell, hogy a cshtml.chs helyesen működjön
            if (FeszKartonozo != null && FeszKartonozo.Count > 0)
            {
                Valtas = 1;
            }
            else
                Valtas = 0;
        }

        public async Task<IActionResult> OnPostSearchlekeresAsync()
        {
            if (!fe.As.GetJogok(new[] { "FeszMindenBetegPage" }, true)) return RedirectToPage("/Index");

          PatientSearchClass.PatientSearch dp = new PatientSearchClass.PatientSearch
          {
            BetegSearch_Lista = await beAsync.GetMindenBetegAsync(searchPropFesz),
            };
            // Only "T" is kept; any other value, including null, becomes "P".
            if (searchPropFesz.tipus == "T") dp.Tipus = "T"; else dp.Tipus = "P";

          if (dp.BetegSearch_Lista == null)
          {
            // When the search returns null, a single row of zeros, empty strings and nulls is
            // substituted so that the partial always gets a list; Recno then becomes 1, not 0.
            Elojegyzes.Models.BetegSearch_Lista betegSearchLista = new Elojegyzes.Models.BetegSearch_Lista(
                0, // 1: Recotr
                0m, // 2: Id
                0m, // 3: Vezeteknev
                "", // 4: Keresztnev
                "", // 5: Irsz
                "", // 6: Allando_lakcim
                "", // 7: Telefonszam
                "", // 8: Taj
                "", // 9: Nemzeti_azonosito
                "", // 10: Adoazon
                "", // 11: Szuletesi_Nev
                "", // 12: Szuletesi_Hely
                "", // 13: Anyjanev
                null, // 14: Szuletesi_ido
                "", // 15: Nem
                "", // 16: Kod
                "", // 17: Eu_allampolgar
                "", // 18: Allam
                0m, // 19: JBetegId
                "", // 20: Munkahely_kod
                0m, // 21: Emailazonosito
                "", // 22: EMailcim
                null, // 23: Idopontid
                "", // 24: BetegSt
                "", // 25: MegjegyzesSt
                "", // 26: Ido_stt1
                "", // 27: NapokSt
                "", // Hn1St
                "", // Hn2St
                0, // HeteSt
                "", // Bizt_kod1
                0, // szjm
                false, // Tajvalid
                null, // szolg_h_tol
                null  // szolg_h_ig
            );
                        dp.BetegSearch_Lista = new List<Elojegyzes.Models.BetegSearch_Lista>();
                        dp.BetegSearch_Lista.Add(betegSearchLista);
          }

          // The message text comes from fe.As.AltMessage, which this handler does not reset.
          dp.error = fe.As.AltMessage;
          dp.Recno = dp.BetegSearch_Lista.Count();


          return new PartialViewResult() { ViewName = "~/Pages/FESZ/_FeszMindenBeteg.cshtml", ViewData = new ViewDataDictionary<PatientSearchClass.PatientSearch>(this.ViewData, dp), };

        }

        /// <summary>
        /// Returns the same partial with an empty list, an empty error and Recno 0, which clears
        /// earlier results.
        /// </summary>
        public IActionResult OnPostSearchlekeresures()
      {
            if (!fe.As.GetJogok(new[] { "FeszMindenBetegPage" }, true)) return RedirectToPage("/Index");

          PatientSearchClass.PatientSearch dp = new PatientSearchClass.PatientSearch
            {
            BetegSearch_Lista = new List<BetegSearch_Lista>(),
            error = "",
            Recno = 0,
            };

            return new PartialViewResult() { ViewName = "~/Pages/FESZ/_FeszMindenBeteg.cshtml", ViewData = new ViewDataDictionary<PatientSearchClass.PatientSearch>(this.ViewData, dp), };

        }


        /// <summary>
        /// Returns the workplace search form without a model.
        /// </summary>
        public IActionResult OnPostBkeresMkhely()
      {
            if (!fe.As.GetJogok(new[] { "FeszMindenBetegPage" }, true)) return RedirectToPage("/Index");

            return Partial("~/Pages/FESZ/_BetegKeresMunkahely.cshtml");
        }

        /// <summary>
        /// Returns the TAJ exchange form without a model.
        /// </summary>
        public IActionResult OnPostTajcserePage()
        {
            if (!fe.As.GetJogok(new[] { "FeszMindenBetegPage" }, true)) return RedirectToPage("/Index");

            return Partial("~/Pages/Beteg/Tajcsere/_Tajcsere.cshtml");
        }

        public IActionResult OnPostMkhelykeresView()
      {
            if (!fe.As.GetJogok(new[] { "FeszMindenBetegPage" }, true)) return RedirectToPage("/Index");

            PatientSearchClass.PatientSearch dp = new PatientSearchClass.PatientSearch();

            // Casting the nullable session value to decimal throws InvalidOperationException when
            // "idkezelo" is missing; error and Recno keep their defaults here, unlike in
            // OnPostSearchlekeresAsync.
            dp.BetegSearch_Lista = fe.GetMindenBetegByMkhely(searchBetegMkhely, (decimal)HttpContext.Session.GetInt32("idkezelo"));

            return Partial("~/Pages/FESZ/_FeszMindenBeteg.cshtml", dp);

        }
        public JsonResult OnPostTajcsereStart()
        {
            // On a denied permission it answers with a fixed JSON string rather than a redirect,
            // so the response is always JSON.
            if (!fe.As.GetJogok(new[] { "FeszMindenBetegPage" }, true)) return new JsonResult("a1s2d3");
          string melyik = "";
          // Sends the bound tajcsereRec to TajStoredP and wraps the string it returns in
          // StoredProcedureResult.
          melyik = fe.As.TajStoredP(tajcsereRec);
          // The result of the stored procedure call goes back wrapped in StoredProcedureResult<string>.
          return new JsonResult(new StoredProcedureResult<string>(melyik));
        }
        public IActionResult OnPostNapiBetegLista()
        {
            if (!fe.As.GetJogok(new[] { "FeszMindenBetegPage" }, true)) return RedirectToPage("/Index");

            NapiBetegClass mk = new NapiBetegClass();
            // Both values from getDDDTDTBSRec go to the query unchanged; only the date shown in
            // the view gets a fallback.
            mk.NapiBetegek = fe.GetNapiBetegLista(getDDDTDTBSRec.ErtekD1, getDDDTDTBSRec.ErtekDt1);
            if (getDDDTDTBSRec.ErtekDt1.HasValue)
            {
                mk.SearchDatum = getDDDTDTBSRec.ErtekDt1.Value;
            }
            else
            {
                // Without a requested date, the view shows the current date and time as its search
                // date.
                mk.SearchDatum = DateTime.Now;
            }

            return Partial("~/Pages/FESZ/_NapiBetegLista.cshtml", mk);

        }

    }
}
