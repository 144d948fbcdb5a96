/*
 * Serves the event page for a worker or patient, plus the many AJAX calls that page makes.
 * OnGetAsync first sets up the operator and unit context. It may decode the patient and unit ids
 * from encoded parameters, stores the unit and the operator's rights for it in the session, and
 * then loads either the worker's events and job roles or the patient's events. Most other handlers
 * follow one pattern: they check a page/permission pair with fe.As.GetJogok, read a bound input
 * record such as idClass or getNumberTwoRec, call a service, and return JSON or a partial view.
 * State passes between requests only through the session keys "egyseg", "idkezelo", "kezelofull"
 * and "altmessage". Many handlers read "egyseg" and "idkezelo" with .Value, so those keys must
 * already be set, which OnGetAsync does for the unit whenever egyseg is positive.
 */
using Elojegyzes.Bll;
using Elojegyzes.Models;
using Elojegyzes.Bll;
using Elojegyzes.AsyncServices;
using Elojegyzes.Models.Fesz;
using static Elojegyzes.Models.Model;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Elojegyzes.Bll.VwKezeloKarbC;
using Elojegyzes.Bll.DTO;
using Elojegyzes.Bll.Dto;
using Elojegyzes.Bll.Data_Class;
using Elojegyzes.Bll.DataClasses.BejelentesReact.Beutalok;
using Elojegyzes.Bll.Eeszt;
using Elojegyzes.Data;
using Elojegyzes.Web.Helpers;

namespace Elojegyzes.Web.Pages.FESZ.Esemenyek
{
    /// <summary>
    /// Public settable properties are model-bound on POST requests, so each handler takes its input
    /// from whichever record the client posts (idClass, getNumberRec, getNumberTwoRec and so on).
    /// Properties that were not posted stay null, and a handler that calls .Value on a missing
    /// number throws InvalidOperationException.
    /// </summary>
    [BindProperties]
    public class FeszEsemenyekModel : PageModel
    {
        /// <summary>
        /// The main synchronous service. Its As member supplies permission checks, settings
        /// lookups, raw SQL execution and the AltMessage text that handlers read after a call to
        /// learn whether it failed. Its us and Bs members serve operator rights and a few list
        /// queries.
        /// </summary>
        private readonly FESZService fe;
        private readonly FESZServiceAsync feAsync;
        private readonly BetegserviceAsync beAsync;
        private readonly Elojegyzes.AsyncServices.EgysegService egysegService;
        private readonly Elojegyzes.Bll.ElojegyzesService ee;
        private readonly ReceptService re;
        private readonly EESZTService es;
        /// <summary>
        /// Used directly only by the two HistTipus handlers, which read a unit's RENDSZERTIPUS with
        /// LINQ instead of going through a service.
        /// </summary>
        private readonly Elojegyzes.Data.EloDbContext db;
        /// <summary>
        /// Serves the outpatient closing flow in OnPostLezarasJaroDatumOK: first the intervention
        /// check, then the closing itself.
        /// </summary>
        private readonly EllenorzesService el;
        private readonly JaroService js;
        private readonly KonziliumService ks;
        private readonly AdminServiceAsync adsync;

        /// <summary>
        /// Receives every dependency through ASP.NET Core dependency injection and only stores each
        /// one in its field; no call happens here.
        /// </summary>
        public FeszEsemenyekModel(FESZService fe, FESZServiceAsync feAsync, BetegserviceAsync beAsync, Elojegyzes.AsyncServices.EgysegService egysegService, Bll.ElojegyzesService ee, ReceptService re, EESZTService es, EloDbContext db, EllenorzesService el, JaroService js, KonziliumService ks, AdminServiceAsync Adsync)
        {
            this.fe = fe;
            this.feAsync = feAsync;
            this.beAsync = beAsync;
            this.egysegService = egysegService;
            this.ee = ee;
            this.re = re;
            this.es = es;
            this.db = db;
            this.el = el;
            this.js = js;
            this.ks = ks;
            adsync = Adsync;
        }
        /// <summary>
        /// 1 means the page shows a worker's events. OnGetAsync sets it to 0 when it falls back to
        /// the patient's own event list.
        /// </summary>
        public int Fesz { get; set; } = 1;
        /// <summary>
        /// Keeps "N" unless the worker branch of OnGetAsync replaces it with the value
        /// GetLejaroAlkalmassagi returns for the worker.
        /// </summary>
        public string LejaroAlkalmassagi { get; set; } = "N";
        /// <summary>
        /// Worker record found by patient id. OnGetAsync looks it up in mode "B" and, in the
        /// patient branch, looks it up again in mode "C".
        /// </summary>
        public FeszMunkavallaloRec Dolgozo { get; set; }
        public List<FeszEsemenyek> feszEsemenyeks { get; set; }
        /// <summary>
        /// Job roles of the worker. When exactly one exists, OnGetAsync marks it with Jel = true so
        /// the view shows it preselected.
        /// </summary>
        public List<MunkavallaloMunkakorokViewRec> Munkakor { get; set; }
        public KezeloFullRec GetKezeloFullRec { get; set; }
        public HistoryRec History { get; set; }
        /// <summary>
        /// Input of OnPostNewHistSave. A nover of 0 is turned into null before the save.
        /// </summary>
        public NewHistSaveClass adat { get; set; }
        /// <summary>
        /// Generic id input that many handlers read as idClass.Id.Value. OnPostJogsiDel also
        /// overwrites it with a row count.
        /// </summary>
        public IdClass idClass { get; set; }
        public FeszVizsgalatRec Vizsgalat { get; set; }
        public GetStringClass GetString { get; set; }
        public GetStringRec Getstring { get; set; }
        public GetStringThreeRec GetSSS { get; set; }
        public GetNNSRec getNNS { get; set; }
        public List<Elojegyzes.Models.Model.EgysegClass> EgysegPartial { get; set; }
        public FeszStatuszTextRec StatText { get; set; }
        public OltasokSavetRec OltasokSave { get; set; }
        /// <summary>
        /// Set either from the session key "egyseg" or from OnGetAsync; it is read back from the
        /// session in each handler that needs it.
        /// </summary>
        public int Id_egyseg { get; set; }
        public decimal Id_history { get; set; }
        public decimal Id_vizsgalat { get; set; }
        public string Histlezarva { get; set; }
        public GetNumberTwoRec getNumberTwoRec { get; set; }
        public GetNumberThreeRec getNumberThreeRec { get; set; }
        public GetNumberRec getNumberRec { get; set; }
        public GetStringTwoRec getStringTwoRec { get; set; }
        public FeJogsiSaveRec jogsiSave { get; set; }
        public Get3Number1StringRec get3Number1StringRec { get; set; }
        public GetDDDTDTBSRec getDDDTDTBS { get; set; }
        public Get_I_S_D_S_Rec GISDSRec { get; set; }
        public SaveHallas saveHallas { get; set; }
        public OepKodokRec OepKodok { get; set; }
        public EesztJogositvanyRec EesztJogositvany { get; set; }
        public List<EesztBeutaloKeresesRec> eesztBeutalok { get; set; }
        public EesztBeutaloRec eesztBeutaloRec { get; set; }
        public EesztReceptClass eesztRecept { get; set; }
        public GetNumber4 Get4N { get; set; }
        public int Idbeteg { get; set; }
        /// <summary>
        /// Taken from the one-shot "id_kart" cookie in OnGetAsync; it stays 0 when the cookie is
        /// missing or not numeric.
        /// </summary>
        public int Idkart { get; set; }
        public BetegRec BetegAdatok { get; set; }
        public LezarasMegjRec lezarasMegj { get; set; }
        public SzakvelemenyClass Szakvelemeny { get; set; }
        public GetDDDtRec getDDDtRec { get; set; }
        public ElukerClass eluker { get; set; }
        public SzemeszetiUrlapDto szemeszetiUrlapDto { get; set; }
        public KonziliumRec konziliumRec { get; set; }
        public GetDDDISSSSRec getDDDISSSSRec { get; set; }
        public KezeloKarbCRec kezeloKarb { get; set; }
        public decimal? Aktivkezelo { get; set; }

        /// <summary>
        /// Builds the initial page. It reads the cookie, checks the "esemeny" right, resolves id
        /// and egyseg (decoding id_ and egyseg_ when given), updates the session unit and rights,
        /// loads the unit, the patient data and the operator, and then fills either the worker's or
        /// the patient's event list. A non-empty id_ overrides the plain id argument.
        /// </summary>
        public async Task<IActionResult> OnGetAsync(int id, int egyseg, int? feszesemeny = 0, string id_ = "", string egyseg_ = "")
        {
            #region Kezelő adatok
            // The cookie is read and then deleted at once, so its value applies only to this page
            // load and not to later reloads.
            string query = Request.Cookies["id_kart"];
            Response.Cookies.Delete("id_kart");
            // Without the page's "esemeny" right the user is sent back to /Index before any data
            // is loaded.
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "esemeny" }, true))
            {
                return RedirectToPage("/Index");
            }
            int InputValue;
            // TryParse guards the assignment: a cookie value "57" gives Idkart 57, while a missing
            // or non-numeric value such as "abc" leaves Idkart at 0.
            if (query != null && Int32.TryParse(query, out InputValue))
            {
                Idkart = InputValue;
            }
            // Encoded ids: with a non-empty id_, both id_ and egyseg_ are decoded with the key
            // from fe.As.GetKey and cast to int. egyseg_ is ignored when id_ is empty, and then
            // egyseg comes only from the plain argument.
            if (id_ != "")
            {
                string key = fe.As.GetKey();
                id = (int)fe.As.GetValue(id_, key);
                if (egyseg_ != "")
                {
                    egyseg = (int)fe.As.GetValue(egyseg_, key);
                }
            }
            // A positive unit becomes the session unit, and the operator's actual rights for that
            // unit are cached under "kezelojogfull". The operator id must already be in the
            // session, or GetInt32("idkezelo").Value throws.
            if (egyseg > 0)
            {
                HttpContext.Session.SetInt32("egyseg", egyseg);
                HttpContext.Session.Set("kezelojogfull", await fe.us.GetKezeloActualJogokAsync(egyseg, HttpContext.Session.GetInt32("idkezelo").Value));
            }
            // A unit of 0 means "keep the current one": it is read back from the session, and the
            // call throws if no unit was ever stored. A negative unit passes through both branches
            // unchanged.
            if (egyseg == 0)
            {
                egyseg = HttpContext.Session.GetInt32("egyseg").Value;
            }
            var egys = await egysegService.EgysegOneAsync(egyseg);
            BetegAdatok = await beAsync.GetBetegAdatAsync(id);
            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            // Re-read from the session after the branches. For a positive or zero egyseg it equals
            // the unit resolved above; for a negative one it keeps the earlier session unit.
            Id_egyseg = HttpContext.Session.GetInt32("egyseg").Value;
            Idbeteg = id;
            #endregion
            #region dolgozó munkakörök
            // Worker lookup by patient id in mode "B". Its result, together with the unit's
            // RENDSZERTIPUS, decides which list the page shows.
            this.Dolgozo = fe.Munkas(id, "B");
            // Worker view: the request is not aimed at a specific event (feszesemeny is 0) and
            // either a worker record exists or the unit's RENDSZERTIPUS is "E". feszesemeny is
            // nullable, so an explicit null does not equal 0 and leads to the patient view.
            if (feszesemeny == 0 && (this.Dolgozo != null || egys.RENDSZERTIPUS == "E"))
            {
                feszEsemenyeks = await feAsync.GetFeszEsemenyekAsync((int)this.Dolgozo.ID_MUNKAVALLALO);
                Munkakor = await feAsync.DolgozoMunkakorViewAsync((int)this.Dolgozo.ID_MUNKAVALLALO);
                // Preselects the role only when there is exactly one, so the user never has to
                // choose; with several roles none is marked.
                if (Munkakor != null && Munkakor.Count == 1)
                {
                    Munkakor[0].Jel = true;
                }
                // The service's pending message is handed to the next rendered page through the
                // session, but only when there is text to show.
                if (fe.As.AltMessage != null && fe.As.AltMessage != "")
                {
                    HttpContext.Session.SetString("altmessage", fe.As.AltMessage);
                }
                LejaroAlkalmassagi = await feAsync.GetLejaroAlkalmassagi(this.Dolgozo.ID_MUNKAVALLALO);
            }
            else
            {
                // Patient view: the worker record is fetched again in mode "C", events are listed
                // by patient id, and Fesz = 0 tells the view it is not the worker layout.
                // AltMessage is copied here without the emptiness check of the worker branch.
                this.Dolgozo = fe.Munkas(id, "C");
                feszEsemenyeks = await feAsync.GetFeszEsemenyekBetegAsync(id);
                Fesz = 0;
                HttpContext.Session.SetString("altmessage", fe.As.AltMessage);
            }
            return Page();
            #endregion
        }

        #region Események Panel
        /// <summary>
        /// Opens one or more new events. It checks the "uj_esemeny" right, saves through
        /// fe.NewHistSave with the session operator and, when the save succeeds and the unit has
        /// setting "Y2" = "I", queues an "addEventEntry" EESZT process for the new history id. The
        /// client receives GetMessageClass with the service text in Ertek.
        /// </summary>
        public JsonResult OnPostNewHistSave()
        {
            #region Kezelő adatok
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "uj_esemeny" }, true))
            {
                // Each JSON handler here that refuses on permission returns this same fixed string
                // instead of data, so the client script has to compare the response against it.
                return new JsonResult("a1s2d3");
            }
            var KezeloFull = HttpContext.Session.Get<KezeloFullRec>("kezelofull");

            #endregion
            // A zero nover is turned into null so that the service receives "no value" instead of
            // the number 0.
            if (adat.nover == 0)
            {
                adat.nover = null;
            }
            RetHist retd = fe.NewHistSave(adat, KezeloFull);
            // The EESZT submission runs only after the save reports exactly "OK", because it needs
            // the Id_hist the save returns. Units whose "Y2" setting is not "I" never trigger it.
            if (retd.Message == "OK" && fe.As.GetEgysparam(adat.egyseg, "Y2") == "I")
            {
                EesztProcessRec eesztReq = new EesztProcessRec(KezeloFull.ID_KEZELO, "KAT", "addEventEntry", retd.Id_hist, "", 0, adat.egyseg, true, 0);
                string ret = es.EesztProcess(eesztReq, adat.egyseg, KezeloFull.ID_KEZELO);
            }

            string datumok = retd.Message;
            var veg = new GetMessageClass();
            veg.Ertek = datumok;
            // Only an "OK" result gets the success text in Message. For any other result Message
            // stays unset and Ertek carries the service's error text.
            if (datumok == "OK")
            {
                veg.Message = "Sikerült az események nyítás(ai)!";
            }
            return new JsonResult(veg);
        }
        /// <summary>
        /// Reloads a worker's event list by the worker id in idClass.Id, for example after an event
        /// is saved; a missing id throws at .Value.
        /// </summary>
        public async Task<JsonResult> OnPostRefresh()
        {
            #region Kezelő adatok
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "esemeny" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            #endregion
            feszEsemenyeks = null;
            List<FeszEsemenyek> retd = await feAsync.GetFeszEsemenyekAsync(idClass.Id.Value);
            feszEsemenyeks = retd;
            return new JsonResult(feszEsemenyeks);
        }
        /// <summary>
        /// Patient-side counterpart of OnPostRefresh: it reads events by patient id synchronously
        /// and needs the "beteg" right instead of "esemeny".
        /// </summary>
        public JsonResult OnPostRefreshBeteg()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "beteg" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            feszEsemenyeks = null;
            feszEsemenyeks = fe.GetFeszEsemenyekBeteg(idClass.Id.Value);
            return new JsonResult(feszEsemenyeks);
        }
        /// <summary>
        /// Returns the examination record for the id in idClass.Id as JSON, for the status sheet.
        /// </summary>
        public JsonResult OnPostStatusz()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "statuszlap" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            Vizsgalat = fe.GetFeszVizsgalat(idClass.Id.Value);

            return new JsonResult(Vizsgalat);
        }
        /// <summary>
        /// Returns one history (event) record by the id in idClass.Id as JSON.
        /// </summary>
        public JsonResult OnPostHistory()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "esemeny" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            History = fe.GetHistoryOne(idClass.Id.Value);
            return new JsonResult(History);
        }
        /// <summary>
        /// Returns the status sheet text record for the id in idClass.Id, under the same
        /// "statuszlap" right as OnPostStatusz.
        /// </summary>
        public JsonResult OnPostStatusztext()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "statuszlap" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            FeszStatuszTextRec fesz = fe.GetFeszStatuszText(idClass.Id.Value);
            return new JsonResult(fesz);
        }
        /// <summary>
        /// Passes the bound GetString.Ertek to fe.As.DDv_jelleg_kod and returns that lookup result
        /// unchanged as JSON.
        /// </summary>
        public JsonResult OnPostJelleg()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "statuszlap" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            return new JsonResult(fe.As.DDv_jelleg_kod(GetString.Ertek));
        }

        /// <summary>
        /// Sends the whole bound Getstring record to the async service and returns the GetStringRec
        /// it produces.
        /// </summary>
        public async Task<JsonResult> OnPostVizsJellegEredmenyeAsync()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "statuszlap" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            GetStringRec s = await feAsync.GetVizsgJellegEredmenyeAsync(Getstring);
            return new JsonResult(s);
        }

        /// <summary>
        /// GET handler that renders the unit partial from ElojegyzesService.GetEgyseg0. It checks
        /// only the page-level right through the single-string GetJogok overload.
        /// </summary>
        public IActionResult OnGetTesztPartial()
        {
            if (!fe.As.GetJogok("FeszEsemenyekPage", true))
            {
                return RedirectToPage("/Index");
            }
            EgysegPartial = ee.GetEgyseg0();
            // Removing the model-state entry makes the partial render the freshly loaded list
            // instead of any value posted under the same key.
            ModelState.Remove("EgysegPartial");
            return new PartialViewResult
            {
                ViewName = "_EgysegPartial",
                ViewData = new ViewDataDictionary<List<Elojegyzes.Models.Model.EgysegClass>>(
                ViewData, EgysegPartial)
            };
        }
        /// <summary>
        /// Requires only the page-level right and returns the same DDv_jelleg_kod lookup of
        /// GetString.Ertek as OnPostJelleg.
        /// </summary>
        public JsonResult OnPostTeszt([FromBody] string egysegPartial)
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            List<EgysegRecord> eeq = JsonConvert.DeserializeObject<List<EgysegRecord>>(egysegPartial);
            var ez = EgysegPartial;
            return new JsonResult(fe.As.DDv_jelleg_kod(GetString.Ertek));
        }

        /// <summary>
        /// Saves a status sheet. The body is a JSON string holding a serialized StatuszLap, which
        /// is deserialized with Newtonsoft and passed to fe.GetStatuszLapSave. The service's reply
        /// goes back in a HandlerResult, and AltMessage is stored in the session.
        /// </summary>
        public JsonResult OnPostVizsgsave([FromBody] string e)
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "statuszlapsave" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            StatuszLap statusz = new StatuszLap();
            string returning = "";
            // A null body, or a body that deserializes to null, saves nothing and returns an empty
            // result string.
            if (e != null)
            {
                statusz = JsonConvert.DeserializeObject<StatuszLap>(e);
                if (statusz != null)
                {
                    returning = fe.GetStatuszLapSave(statusz);
                }

            }
            // The null-coalescing keeps the session value a string: a null AltMessage is stored as
            // "".
            HttpContext.Session.SetString("altmessage", fe.As.AltMessage ?? "");
            return new JsonResult(new HandlerResult<string>(returning));
        }

        /// <summary>
        /// Lists the text templates of the current session unit and renders them with the shared
        /// Admin template picker partial.
        /// </summary>
        public IActionResult OnPostSablonpartial()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "eloreszov" }, true))
            {
                return RedirectToPage("/Index");
            }
            Id_egyseg = HttpContext.Session.GetInt32("egyseg").Value;
            List<Elojegyzes.Models.Beteg.SablonListRec> sbl = fe.As.GetSablonList(Id_egyseg);
            return new PartialViewResult
            {
                ViewName = "~/Pages/Admin/_Sablonleker.cshtml",
                ViewData = new ViewDataDictionary<List<Elojegyzes.Models.Beteg.SablonListRec>>(
                ViewData, sbl)
            };

        }
        /// <summary>
        /// Renders the FeszKotVizsgalatok rows of the worker whose id is posted in idClass.Id.
        /// </summary>
        public IActionResult OnPostKotvizsgalatok()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "kotvizsgalat" }, true))
            {
                return RedirectToPage("/Index");
            }
            List<FeszKotVizsgalatokRec> sbl = fe.GetFeszKotVizsgalatok(idClass.Id.Value);
            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Dolgozo/KotVizsgalatok/_KotVizsgalatok.cshtml",
                ViewData = new ViewDataDictionary<List<FeszKotVizsgalatokRec>>(
                ViewData, sbl)
            };

        }
        /// <summary>
        /// Saves the posted FeszKotVizsgalatok rows and re-renders the table. The body holds
        /// comma-separated JSON objects with no enclosing brackets, so it is wrapped in "[" and
        /// "]": '{"A":1},{"A":2}' becomes a two-element list. At least one element with
        /// FI_MUNKAVALLALO set is required, because the worker id comes from the first row.
        /// </summary>
        public IActionResult OnPostKotvizsgsave([FromBody] string e)
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "kotvizsgalat" }, true))
            {
                return RedirectToPage("/Index");
            }
            List<FeszKotVizsgalatokRec> sbl = new List<FeszKotVizsgalatokRec>();
            if (e != null && e != "")
            {
                sbl = JsonConvert.DeserializeObject<List<FeszKotVizsgalatokRec>>("[" + e + "]");
                decimal id_munkavallalo = sbl[0].FI_MUNKAVALLALO.Value;
                string a = fe.Kotvizsgsave(sbl);
                // An empty-string reply from Kotvizsgsave means success, and the table is reloaded
                // from storage for that worker. A null or any text reply re-renders the rows
                // exactly as posted.
                if (a != null && a == "")
                {
                    sbl = fe.GetFeszKotVizsgalatok((int)id_munkavallalo);
                }
            }
            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Dolgozo/KotVizsgalatok/_KotVizsgalatok.cshtml",
                ViewData = new ViewDataDictionary<List<FeszKotVizsgalatokRec>>(
                ViewData, sbl)
            };

        }
        /// <summary>
        /// Builds the FESZ closing dialog. The history is loaded by idClass.Id and, when it exists,
        /// the examination with the same id, the job role from the examination's FI_BEOSZTAS and
        /// the worker from the history's FI_BETEG in mode "B". When no history is found only Korlat
        /// is filled.
        /// </summary>
        public IActionResult OnPostFeszlezaras()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "feszlezaras" }, true))
            {
                return RedirectToPage("/Index");
            }
            FeszLezaras fl = new FeszLezaras();
            fl.lezaras = new Elojegyzes.Models.Fesz.FeszLezaras.Lezaras();
            fl.lezaras.hist = fe.GetHistoryOne(idClass.Id.Value);
            // When a history exists, its examination and that examination's FI_BEOSZTAS must exist
            // too, because .Value is called on it.
            if (fl.lezaras.hist != null)
            {
                fl.lezaras.vizsg = fe.GetFeszVizsgalat(idClass.Id.Value);
                fl.lezaras.munkakor = fe.DolgozoMunkakorOne((int)fl.lezaras.vizsg.FI_BEOSZTAS.Value);
                fl.lezaras.dolgozo = fe.Munkas((int)fl.lezaras.hist.FI_BETEG, "B");

            }
            // Korlat gets the value of the named setup entry whether or not a history was found,
            // so the dialog can show or hide that button on its own.
            fl.Korlat = fe.As.F_setup("Nem kell 12 hónapnál nagyobb gomb FESZ lezárás ablakon");
            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Esemenyek/_FeszLezaras.cshtml",
                ViewData = new ViewDataDictionary<Elojegyzes.Models.Fesz.FeszLezaras>(
                ViewData, fl)
            };

        }
        /// <summary>
        /// Deserializes the body into FeszLezarasRec and saves it with fe.FeszLezarasSave; a null
        /// body returns a fixed error message without calling the service.
        /// </summary>
        public JsonResult OnPostFeszlezarassave([FromBody] string e)
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "feszlezaras" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            string returning = "";
            if (e != null)
            {
                FeszLezarasRec fl = JsonConvert.DeserializeObject<FeszLezarasRec>(e);
                returning = fe.FeszLezarasSave(fl);
            }
            else
            {
                returning = "Hibás adat! Nem sikerült a mentés!";
            }
            return new JsonResult(new HandlerResult<string>(returning));
        }
        /// <summary>
        /// Builds the restriction dialog. Ertek1 is the worker id (looked up in mode "D") and
        /// Ertek2 keys the current restrictions. The earlier restrictions come from both numbers
        /// together.
        /// </summary>
        public async Task<IActionResult> OnPostKorlatozasstart()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Korlatozasok" }, true))
            {
                return RedirectToPage("/Index");
            }
            KorlatozasClass korlatozasClass = new KorlatozasClass();
            korlatozasClass.korl = new KorlatozasClass.Korl();
            korlatozasClass.korl.dolgozo = fe.Munkas((int)getNumberTwoRec.Ertek1.Value,"D");
            korlatozasClass.korl.korlatozas = await fe.GetKorlatozasok(getNumberTwoRec.Ertek2.Value);
            // A null restriction list is passed on as null. An empty one gets one placeholder row
            // with zero ids and the text "Nincs korlátozás", so the table still shows a line.
            if (korlatozasClass.korl.korlatozas != null)
            {
                if (korlatozasClass.korl.korlatozas.Count == 0)
                {
                    korlatozasClass.korl.korlatozas.Add(new KorlatozasokRec(0, 0,0,"","", "Nincs korlátozás",""));
                }
            }
            korlatozasClass.korl.korabbi = fe.GetKorlKorabbi(getNumberTwoRec.Ertek1.Value, getNumberTwoRec.Ertek2.Value);
            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Esemenyek/_Korlatozasok.cshtml",
                ViewData = new ViewDataDictionary<KorlatozasClass>(
                ViewData, korlatozasClass)
            };

        }
        /// <summary>
        /// Renders the restrictions stored for the history id in idClass.Id, as a read-only view
        /// partial.
        /// </summary>
        public async Task<IActionResult> OnPostKorlatozasView()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Korlatozasok" }, true))
            {
                return RedirectToPage("/Index");
            }
            List<KorlatozasokRec> korlatozasClass = await fe.GetKorlatozasokFromHistory(idClass.Id.Value);

            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Esemenyek/_KorlatozasokView.cshtml",
                ViewData = new ViewDataDictionary<List<KorlatozasokRec>>(
                ViewData, korlatozasClass)
            };

        }

        /// <summary>
        /// Stores a restriction from the two posted numbers (Ertek1, Ertek2) and returns the
        /// service's text in a HandlerResult.
        /// </summary>
        public JsonResult OnPostKorlatozasnew()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Korlatozasok" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            string returning = "";
            returning = fe.SaveKorlatozasok(getNumberTwoRec.Ertek1.Value, getNumberTwoRec.Ertek2.Value);

            return new JsonResult(new HandlerResult<string>(returning));
        }
        /// <summary>
        /// Deletes the restriction whose id is in getNumberTwoRec.Ertek1; Ertek2 is not read here.
        /// </summary>
        public JsonResult OnPostKorlatozasdel()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Korlatozasok" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            string returning = "";
            returning = fe.DelKorlatozasok(getNumberTwoRec.Ertek1.Value);

            return new JsonResult(new HandlerResult<string>(returning));
        }

        /// <summary>
        /// Loads the restriction categories for the helper picker; OnPostKorlatozashelperrows then
        /// loads the types of the chosen category.
        /// </summary>
        public IActionResult OnPostKorlatozashelper()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Korlatozasok" }, true))
            {
                return RedirectToPage("/Index");
            }
            List<KorlatozasKategoria> korlatozasKategorias = fe.GetKorlatozasKategoria();
            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Esemenyek/_Korlatozashelper.cshtml",
                ViewData = new ViewDataDictionary<List<KorlatozasKategoria>>(
                ViewData, korlatozasKategorias)
            };

        }
        /// <summary>
        /// Loads the restriction types for the category string posted in GetString.Ertek and
        /// renders them as picker rows.
        /// </summary>
        public IActionResult OnPostKorlatozashelperrows()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Korlatozasok" }, true))
            {
                return RedirectToPage("/Index");
            }
            List<KorlatozasTipus> korlatozasKategorias = fe.GetKorlatozasTipus(GetString.Ertek);
            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Esemenyek/_Korlatozashelperrows.cshtml",
                ViewData = new ViewDataDictionary<List<KorlatozasTipus>>(
                ViewData, korlatozasKategorias)
            };
        }
        #endregion
        /// <summary>
        /// Earlier diagnoses are queried with all three numbers of getNumberThreeRec, so each of
        /// them must be posted.
        /// </summary>
        public IActionResult OnPostDiagnoziskorabbi()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Diagnozis" }, true))
            {
                return RedirectToPage("/Index");
            }
            List<DiagnozisKorabbiRec> diag = fe.GetDiagnozisKorabbiak(getNumberThreeRec.Ertek1.Value, getNumberThreeRec.Ertek2.Value, getNumberThreeRec.Ertek3.Value);
            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Esemenyek/BNO/_DiagnozisKorabbi.cshtml",
                ViewData = new ViewDataDictionary<List<DiagnozisKorabbiRec>>(
                ViewData, diag)
            };
        }
        /// <summary>
        /// Lists the BNO codes kept for the current session unit.
        /// </summary>
        public IActionResult OnPostEgysbno()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Diagnozis" }, true))
            {
                return RedirectToPage("/Index");
            }
            Id_egyseg = HttpContext.Session.GetInt32("egyseg").Value;
            List<DiagnozisKorabbiRec> diag = fe.GetEgysBno(Id_egyseg);
            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Esemenyek/BNO/_BNOEgyseg.cshtml",
                ViewData = new ViewDataDictionary<List<DiagnozisKorabbiRec>>(
                ViewData, diag)
            };
        }

        /// <summary>
        /// Opens the empty diagnosis editor. The partial receives a GetStringClass with Ertek "2",
        /// the same value OnPostBeavatkstart passes to its editor.
        /// </summary>
        public IActionResult OnPostDiagnozisstart()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Diagnozis" }, true))
            {
                return RedirectToPage("/Index");
            }
            GetStringClass s = new GetStringClass();
            s.Ertek = "2";
            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Esemenyek/BNO/_DiagnozisEdit.cshtml",
                ViewData = new ViewDataDictionary<GetStringClass>(
                ViewData, s)
            };
        }
        /// <summary>
        /// Lists the diagnoses of the history id in idClass.Id, scoped to the current session unit.
        /// </summary>
        public IActionResult OnPostDiagnozisact()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Diagnozis" }, true))
            {
                return RedirectToPage("/Index");
            }
            Id_egyseg = HttpContext.Session.GetInt32("egyseg").Value;
            List<DiagnozisRec> diag = fe.GetDiagnozis(idClass.Id.Value, Id_egyseg);
            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Esemenyek/BNO/_DiagnozisAct.cshtml",
                ViewData = new ViewDataDictionary<List<DiagnozisRec>>(
                ViewData, diag)
            };
        }//_DiagnozisAct
        /// <summary>
        /// Opens the empty intervention editor with the same Ertek "2" model as the diagnosis
        /// editor.
        /// </summary>
        public IActionResult OnPostBeavatkstart()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "beavatkozas" }, true))
            {
                return RedirectToPage("/Index");
            }
            GetStringClass s = new GetStringClass();
            s.Ertek = "2";
            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Esemenyek/OENO/_BeavatkEdit.cshtml",
                ViewData = new ViewDataDictionary<GetStringClass>(
                ViewData, s)
            };
        }
        /// <summary>
        /// Lists the interventions of the history id in idClass.Id for the current session unit.
        /// </summary>
        public IActionResult OnPostBeavatkact()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "beavatkozas" }, true))
            {
                return RedirectToPage("/Index");
            }
            Id_egyseg = HttpContext.Session.GetInt32("egyseg").Value;
            List<BeavatkRec> diag = fe.GetBeavatkozas(idClass.Id.Value, Id_egyseg);
            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Esemenyek/OENO/_BeavatkAct.cshtml",
                ViewData = new ViewDataDictionary<List<BeavatkRec>>(
                ViewData, diag)
            };
        }
        /// <summary>
        /// Earlier interventions use only Ertek1 and Ertek2 of getNumberThreeRec plus the session
        /// unit; Ertek3 is not read, unlike in OnPostDiagnoziskorabbi.
        /// </summary>
        public IActionResult OnPostBeavatkkorabbi()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "beavatkozas" }, true))
            {
                return RedirectToPage("/Index");
            }
            Id_egyseg = HttpContext.Session.GetInt32("egyseg").Value;
            List<BeavatkRec> diag = fe.GetBeavatkKorabbiak(getNumberThreeRec.Ertek1.Value, getNumberThreeRec.Ertek2.Value, Id_egyseg);
            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Esemenyek/OENO/_BeavatkKorabbi.cshtml",
                ViewData = new ViewDataDictionary<List<BeavatkRec>>(
                ViewData, diag)
            };
        }
        /// <summary>
        /// Lists the OENO codes kept for the current session unit.
        /// </summary>
        public IActionResult OnPostEgysOeno()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "beavatkozas" }, true))
            {
                return RedirectToPage("/Index");
            }
            Id_egyseg = HttpContext.Session.GetInt32("egyseg").Value;
            List<BeavatkRec> diag = fe.GetEgysOeno(Id_egyseg);
            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Esemenyek/OENO/_OENOEgyseg.cshtml",
                ViewData = new ViewDataDictionary<List<BeavatkRec>>(
                ViewData, diag)
            };
        }
        /// <summary>
        /// Adds an intervention. The arguments go to SaveOenoInsert in the order Ertek2, Ertek1,
        /// session operator id, Ertek4, Ertek3, so swapping fields on the client changes what gets
        /// stored.
        /// </summary>
        public JsonResult OnPostOenoinsert()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "beavatkozas" }, false))
            {
                return new JsonResult("a1s2d3");
            }
            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            string s = "";
            s = fe.SaveOenoInsert(get3Number1StringRec.Ertek2.Value, get3Number1StringRec.Ertek1.Value, GetKezeloFullRec.ID_KEZELO, get3Number1StringRec.Ertek4, get3Number1StringRec.Ertek3);

            return new JsonResult(new HandlerResult<string>(s));
        }
        /// <summary>
        /// Searches BNO codes with the three posted strings. The raw strings go to the search,
        /// while the editor model receives Ertek1 and Ertek2 with null replaced by "", and an empty
        /// third field.
        /// </summary>
        public IActionResult OnPostBnosearch()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Diagnozis" }, true))
            {
                return RedirectToPage("/Index");
            }
            GetStringThreeRec s = GetSSS;
            BNOSearchClass bNOSearchClass = new BNOSearchClass();
            bNOSearchClass.bNOSearch_ = new BNOSearchClass.BNOSearch_();
            bNOSearchClass.bNOSearch_.bNOSearch = fe.GetBnoSearch(s.Ertek1, s.Ertek2, s.Ertek3);
            bNOSearchClass.bNOSearch_.BnoEdit = new DiagnozisEdit(s.Ertek1 == null ? "" : s.Ertek1, s.Ertek2 == null ? "" : s.Ertek2, "");
            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Esemenyek/BNO/_BNOSearch.cshtml",
                ViewData = new ViewDataDictionary<BNOSearchClass>(
                ViewData, bNOSearchClass)
            };
        }
        /// <summary>
        /// Searches OENO codes with the two posted strings, passed on unchanged, null included.
        /// </summary>
        public IActionResult OnPostOenoSearch()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "beavatkozas" }, true))
            {
                return RedirectToPage("/Index");
            }
            GetStringTwoRec ju = getStringTwoRec;
            OENOSearchClass ok = new OENOSearchClass();
            ok.oENOSearch = fe.GetOenoSearch(ju.Ertek1, ju.Ertek2);
            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Esemenyek/OENO/_OENOSearch.cshtml",
                ViewData = new ViewDataDictionary<OENOSearchClass>(
                ViewData, ok)
            };
        }
        /// <summary>
        /// Performs no query: it echoes the two posted strings into the tree view, which then loads
        /// its rows through OnPostBnotreerows.
        /// </summary>
        public IActionResult OnPostBnotree()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Diagnozis" }, true))
            {
                return RedirectToPage("/Index");
            }
            GetStringTwoRec s = getStringTwoRec;
            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Esemenyek/BNO/_BNOTreeView.cshtml",
                ViewData = new ViewDataDictionary<GetStringTwoRec>(
                ViewData, s)
            };
        }
        /// <summary>
        /// Loads one level of the BNO tree for the node number in getNumberRec.Ertek; the explicit
        /// int cast throws when no number was posted.
        /// </summary>
        public IActionResult OnPostBnotreerows()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Diagnozis" }, true))
            {
                return RedirectToPage("/Index");
            }
            List<BNOSearchRec> tree = fe.GetBnoTree((int)getNumberRec.Ertek);
            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Esemenyek/BNO/_BNOTreeRowsView.cshtml",
                ViewData = new ViewDataDictionary<List<BNOSearchRec>>(
                ViewData, tree)
            };
        }
        /// <summary>
        /// Attaches a diagnosis. SaveBnoInsert receives Ertek2 first, then Ertek1, then the session
        /// operator id.
        /// </summary>
        public JsonResult OnPostBnoinsert()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Diagnozis" }, false))
            {
                return new JsonResult("a1s2d3");
            }
            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            string s = "";
            s = fe.SaveBnoInsert(getNumberTwoRec.Ertek2.Value, getNumberTwoRec.Ertek1.Value, GetKezeloFullRec.ID_KEZELO);

            return new JsonResult(new HandlerResult<string>(s));
        }
        /// <summary>
        /// Removes a diagnosis by the id in getNumberTwoRec.Ertek1.
        /// </summary>
        public JsonResult OnPostBnodel()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Diagnozis" }, false))
            {
                return new JsonResult("a1s2d3");
            }
            string s = "";
            s = fe.BnoDel(getNumberTwoRec.Ertek1.Value);

            return new JsonResult(new HandlerResult<string>(s));
        }


        /// <summary>
        /// Stars the diagnosis in idClass.Id for the session unit; BnoStar takes the id first and
        /// the unit second.
        /// </summary>
        public async Task<JsonResult> OnPostBnoStar()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Diagnozis" }, false))
            {
                return new JsonResult("a1s2d3");
            }
            string s = "";
            Id_egyseg = HttpContext.Session.GetInt32("egyseg").Value;
            s = await fe.BnoStar(idClass.Id.Value, Id_egyseg);

            return new JsonResult(new HandlerResult<string>(s));
        }
        /// <summary>
        /// Removes the star from the diagnosis, with the same id-then-unit argument order as
        /// OnPostBnoStar.
        /// </summary>
        public async Task<JsonResult> OnPostBnoStarLe()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Diagnozis" }, false))
            {
                return new JsonResult("a1s2d3");
            }
            string s = "";
            Id_egyseg = HttpContext.Session.GetInt32("egyseg").Value;
            s = await fe.BnoStarLe(idClass.Id.Value, Id_egyseg);

            return new JsonResult(new HandlerResult<string>(s));
        }
        /// <summary>
        /// BeavStar takes the unit first and the id second, the reverse of BeavStarLe below, so
        /// each call keeps its own order.
        /// </summary>
        public async Task<JsonResult> OnPostBeavStar()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "beavatkozas" }, false))
            {
                return new JsonResult("a1s2d3");
            }
            string s = "";
            Id_egyseg = HttpContext.Session.GetInt32("egyseg").Value;
            s = await fe.BeavStar(Id_egyseg, idClass.Id.Value);

            return new JsonResult(new HandlerResult<string>(s));
        }
        public async Task<JsonResult> OnPostBeavStarLe()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "beavatkozas" }, false))
            {
                return new JsonResult("a1s2d3");
            }
            string s = "";
            Id_egyseg = HttpContext.Session.GetInt32("egyseg").Value;
            s = await fe.BeavStarLe(idClass.Id.Value, Id_egyseg);

            return new JsonResult(new HandlerResult<string>(s));
        }
        /// <summary>
        /// Removes an intervention by the id in getNumberTwoRec.Ertek1.
        /// </summary>
        public JsonResult OnPostOenodel()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "beavatkozas" }, false))
            {
                return new JsonResult("a1s2d3");
            }
            string s = "";
            s = fe.OenoDel(getNumberTwoRec.Ertek1.Value);

            return new JsonResult(new HandlerResult<string>(s));
        }
        /// <summary>
        /// Changes a diagnosis type with a direct SQL update. Ertek2 is the diagnosis id, and
        /// int.Parse throws FormatException when it is not an integer. Ertek1 is the new type code,
        /// written as a quoted literal.
        /// </summary>
        public JsonResult OnPostDiagtipMod()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "beavatkozas" }, false))
            {
                return new JsonResult("a1s2d3");
            }
            string s = "";
            int id_diag = int.Parse(getStringTwoRec.Ertek2);
            // Quotes are doubled so the value stays one literal: O'B is written as 'O''B'. A null
            // Ertek1 produces an empty literal ''.
            _ = fe.As.ExecuteSql("update diagnozis set fi_diagtip = '" + getStringTwoRec.Ertek1?.Replace("'", "''") + "' where id_diagnozis = " + id_diag);
            // ExecuteSql reports through AltMessage: "" means success and gives an empty result,
            // any other value (null included) is returned to the client as the error text.
            if (fe.As.AltMessage == "")
            {
                s = "";
            }
            else
            {
                s = fe.As.AltMessage;
            }
            return new JsonResult(new HandlerResult<string>(s));
        }
        /// <summary>
        /// Changes an intervention's jelleg code by the id in Ertek2 and returns the AltMessage of
        /// ExecuteSql as in OnPostDiagtipMod.
        /// </summary>
        public JsonResult OnPostBeavjellegMod()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "beavatkozas" }, false))
            {
                return new JsonResult("a1s2d3");
            }
            string s = "";
            // TryParse with NumberStyles.Number and the invariant culture accepts a thousands
            // separator, so "1,234" becomes 1234. Text that cannot be parsed leaves the id at 0,
            // and the update then targets id 0.
            decimal.TryParse(getStringTwoRec.Ertek2, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal id_ambbeav);
            _ = fe.As.ExecuteSql("update ambbeav set fi_beav_jelleg = '" + getStringTwoRec.Ertek1?.Replace("'", "''") + "' where id_ambbeav = " + id_ambbeav.ToString(CultureInfo.InvariantCulture));
            if (fe.As.AltMessage == "")
            {
                s = "";
            }
            else
            {
                s = fe.As.AltMessage;
            }
            return new JsonResult(new HandlerResult<string>(s));
        }
        /// <summary>
        /// Writes the posted quantity text into BEAVMENNY as a quoted literal, with the same id
        /// parsing and quote doubling as OnPostBeavjellegMod.
        /// </summary>
        public JsonResult OnPostBeavMennyMod()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "beavatkozas" }, false))
            {
                return new JsonResult("a1s2d3");
            }
            string s = "";
            decimal.TryParse(getStringTwoRec.Ertek2, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal id_ambbeav);
            _ = fe.As.ExecuteSql("update ambbeav set BEAVMENNY = '" + getStringTwoRec.Ertek1?.Replace("'", "''") + "' where id_ambbeav = " + id_ambbeav.ToString(CultureInfo.InvariantCulture));
            if (fe.As.AltMessage == "")
            {
                s = "";
            }
            else
            {
                s = fe.As.AltMessage;
            }
            return new JsonResult(new HandlerResult<string>(s));
        }

        /// <summary>
        /// Opens the shared editor partial with an empty string model.
        /// </summary>
        public IActionResult OnPostEditorka()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "editor" }, false))
            {
                return RedirectToPage("/Index");
            }
            GetStringRec s = new GetStringRec("");
            return new PartialViewResult
            {
                ViewName = "~/Pages/Admin/Editor/_Editor.cshtml",
                ViewData = new ViewDataDictionary<GetStringRec>(
                ViewData, s)
            };
        }
        /// <summary>
        /// Renders the vaccination list for the number posted in getNumberRec.Ertek.
        /// </summary>
        public IActionResult OnPostOltasok()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "oltasok" }, false))
            {
                return RedirectToPage("/Index");
            }
            GetStringRec s = new GetStringRec("");
            
            List<Elojegyzes.Models.Fesz.OltasokListRec> j = fe.GetOltasok(getNumberRec.Ertek.Value);
            return new PartialViewResult
            {
                ViewName = "~/Pages/FESZ/Dolgozo/Oltasok/_OltasokQ.cshtml",
                ViewData = new ViewDataDictionary<List<Elojegyzes.Models.Fesz.OltasokListRec>>(
                ViewData, j)
            };
        }

        /// <summary>
        /// Opens the vaccination editor. Ertek1 0 means a new entry: a blank record is built with
        /// ps (1) in the twelfth position, the current time, "N" in two flag positions and Ertek2
        /// as the last argument. Any other Ertek1 loads the stored record by both numbers. A
        /// missing Ertek1 does not equal 0, so it takes the load branch, where .Value throws.
        /// </summary>
        public IActionResult OnPostOltasokC()
        {
            int ps = 1;
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "oltasok" }, false))
            {
                return RedirectToPage("/Index");
            }
            Elojegyzes.Models.Fesz.OltasokListRec e;
            if (getNumberTwoRec.Ertek1 == 0)
            {
                e = new Elojegyzes.Models.Fesz.OltasokListRec(
                    0,
                    0,
                    0,
                    0,
                    0,
                    0,
                    0,
                    null,
                    "",
                    "",
                    "",
                    ps,
                    "",
                    null,
                    null,
                    "",
                    "",
                    null,
                    0,
                    DateTime.Now,
                    0,
                    "",
                    "",
                    "",
                    "",
                    "",
                    "",
                    "N",
                    0,
                    0,
                    "",
                    "",
                    "",
                    "",
                    "N",
                    null,
                    0,
                    "",
                    0,
                    "",
                    "",
                    "",
                    "",
                    "",
                    getNumberTwoRec.Ertek2.Value
                    );
            }
            else
            {
                e = fe.GetOltasokOne(getNumberTwoRec.Ertek1.Value, getNumberTwoRec.Ertek2.Value);
            }
            return Partial("~/Pages/FESZ/Dolgozo/Oltasok/_OltasokC.cshtml", e);

        }

        /// <summary>
        /// Saves the bound OltasokSave record through the service and returns its reply text.
        /// </summary>
        public JsonResult OnPostOltasoksave()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "oltasok" }, false))
            {
                return new JsonResult("a1s2d3");
            }
            string s = "";

            s = fe.OltasokSave(OltasokSave);

            return new JsonResult(new HandlerResult<string>(s));
        }
        /// <summary>
        /// Archives the vaccination instead of deleting it, by setting ARCHIV to 'I' on the row
        /// whose id is in getNumberRec.Ertek; AltMessage is returned as the result.
        /// </summary>
        public JsonResult OnPostOltasokDel()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "oltasok" }, false))
            {
                return new JsonResult("a1s2d3");
            }
            string s = "";
            _ = fe.As.ExecuteSql("update OLTASOK set ARCHIV = 'I' where ID_OLTASOK = " + getNumberRec.Ertek);
            s = fe.As.AltMessage;
            return new JsonResult(new HandlerResult<string>(s));
        }
        /// <summary>
        /// Renders only the driving licence frame; its rows come from OnPostJogsiQrows.
        /// </summary>
        public IActionResult OnPostJogsiQ()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Jogositvany" }, true))
            {
                return RedirectToPage("/Index");
            }
            return Partial("~/Pages/FESZ/Dolgozo/Jogsi/_JogsiQ.cshtml");
        }
        /// <summary>
        /// Lists licences in mode "Q" for the number in getNumberRec.Ertek, with 0 as the third
        /// argument.
        /// </summary>
        public IActionResult OnPostJogsiQrows()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Jogositvany" }, true))
            {
                return RedirectToPage("/Index");
            }
            List<FeJogsiRec> j = fe.GetJogsi(getNumberRec.Ertek.Value, "Q",0);

            return Partial("~/Pages/FESZ/Dolgozo/Jogsi/_JogsiQRows.cshtml", j);
        }
        /// <summary>
        /// Lists the restrictions linked to the licence id in getNumberRec.Ertek.
        /// </summary>
        public IActionResult OnPostJogsiQkorl()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Jogositvany" }, true))
            {
                return RedirectToPage("/Index");
            }
            List<FeJogsiKorlatozasRec> j = fe.GetJogsiKorlatozasJogsi(getNumberRec.Ertek.Value);

            return Partial("~/Pages/FESZ/Dolgozo/Jogsi/_JogsiQKorl.cshtml", j);
        }
        /// <summary>
        /// Opens the licence editor. The view always receives a list: for Ertek1 0, a one-item list
        /// holding a blank record with Ertek2 in the third position; otherwise GetJogsi in mode "C"
        /// with Ertek3 cast to int.
        /// </summary>
        public IActionResult OnPostJogsiC()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Jogositvany" }, true))
            {
                return RedirectToPage("/Index");
            }
            List<FeJogsiRec> p = null;
            if (getNumberThreeRec.Ertek1 == 0)
            {
                FeJogsiRec j = new FeJogsiRec(
                0,
                0,
                getNumberThreeRec.Ertek2.Value,
                "",
                "",
                0,
                "",
                null,
                null,
                "",
                "",
                "",
                0,
                null,
                DateTime.Now,
                "",
                "");
                p = new List<FeJogsiRec>();
                p.Add(j);

            }
            else
            {
                p = fe.GetJogsi(getNumberThreeRec.Ertek1.Value, "C", (int)getNumberThreeRec.Ertek3.Value);
            }

            return Partial("~/Pages/FESZ/Dolgozo/Jogsi/_JogsiC.cshtml", p);
        }

        /// <summary>
        /// Saves the bound jogsiSave record and returns the service's reply text.
        /// </summary>
        public JsonResult OnPostJogsisave()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Jogositvany" }, false))
            {
                return new JsonResult("a1s2d3");
            }
            string s = "";

            s = fe.JogsiSave(jogsiSave);

            return new JsonResult(new HandlerResult<string>(s));
        }
        /// <summary>
        /// Deletes a licence only when no FE_JOGSI_KORLATOZAS row references it; otherwise it
        /// returns a message asking to remove the restriction first. OnPostJogsilDel instead
        /// removes the linked rows itself.
        /// </summary>
        public JsonResult OnPostJogsiDel()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Jogositvany" }, false))
            {
                return new JsonResult("a1s2d3");
            }
            string s = "";
            // The count is aliased to Id so that GetSqlOne can map it onto IdClass; this replaces
            // the bound idClass for the rest of the request.
            idClass = fe.As.GetSqlOne<Models.Model.IdClass>("select count(ID) as Id from FE_JOGSI_KORLATOZAS where fi_jogsi =" + getNumberRec.Ertek);
            if (idClass.Id == 0)
            {
                _ = fe.As.ExecuteSql("delete FE_JOGSI where ID_JOGSI = " + getNumberRec.Ertek);
                s = fe.As.AltMessage;
            }
            else
            {
                s = "A 'jogosítvány/engedély' korlátozáshoz van kapcsolva. Előbb azt kell törölni!";
            }
            return new JsonResult(new HandlerResult<string>(s));
        }
        #region jogsi korlátozások
        /// <summary>
        /// Links a restriction to a licence from the two posted numbers and returns the service's
        /// reply text.
        /// </summary>
        public JsonResult OnPostJogsiKorlatozasnew()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Korlatozasok" }, false))
            {
                return new JsonResult("a1s2d3");
            }
            string returning = "";
            returning = fe.SaveJogsiKorlatozasok(getNumberTwoRec.Ertek1.Value, getNumberTwoRec.Ertek2.Value);

            return new JsonResult(new HandlerResult<string>(returning));
        }
        /// <summary>
        /// Deletes one licence restriction row by its ID and returns AltMessage as the result.
        /// </summary>
        public JsonResult OnPostJogsiKorlDel()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Korlatozasok" }, false))
            {
                return new JsonResult("a1s2d3");
            }
            string s = "";
            fe.As.ExecuteSql("delete FE_JOGSI_KORLATOZAS where ID = " + getNumberRec.Ertek);
            s = fe.As.AltMessage;
            return new JsonResult(new HandlerResult<string>(s));
        }
        /// <summary>
        /// Deletes a licence together with its restrictions. The linked FE_JOGSI_KORLATOZAS rows go
        /// first, and FE_JOGSI is deleted only when that step left AltMessage exactly "", so a
        /// failed first delete keeps the licence.
        /// </summary>
        public JsonResult OnPostJogsilDel()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Jogositvany" }, false))
            {
                return new JsonResult("a1s2d3");
            }
            string s = "";
            fe.As.ExecuteSql("delete FE_JOGSI_KORLATOZAS where Fi_jogsi = " + getNumberRec.Ertek);
            if (fe.As.AltMessage == "")
            {
                fe.As.ExecuteSql("delete FE_JOGSI where Id_jogsi = " + getNumberRec.Ertek);
            }
            s = fe.As.AltMessage;
            return new JsonResult(new HandlerResult<string>(s));
        }
        #endregion
        /// <summary>
        /// Lists the patient's earlier prescriptions. Ertek2 is the patient and Ertek1 the history.
        /// LezartEsemeny is true only when the history's histlezarva is exactly "I", so the view
        /// can block changes on closed events.
        /// </summary>
        public IActionResult OnPostReceptek()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "receptek" }, true))
            {
                return RedirectToPage("/Index");
            }
            #region receptek
            KorabbiReceptClass receptClass = new KorabbiReceptClass();
            receptClass.korabbiReceptekRecs = re.GetKorabbiReceptek(getNumberTwoRec.Ertek2.Value);
            receptClass.history = getNumberTwoRec.Ertek1.Value;
            receptClass.beteg = getNumberTwoRec.Ertek2.Value;
            Elojegyzes.Models.Model.ShortHistory szolg = fe.GetHistlezarva(receptClass.history, HttpContext.Session.GetInt32("idkezelo").Value);
            if (szolg.histlezarva == "I")
            {
                receptClass.LezartEsemeny = true;
            }
            else
            {
                receptClass.LezartEsemeny = false;
            }
            return Partial("~/Pages/FESZ/Recept/_KorabbiReceptekTabla.cshtml", receptClass);
            #endregion
        }
        /// <summary>
        /// Same flow as OnPostReceptek, for the patient's earlier medical aid prescriptions (GYSE).
        /// </summary>
        public IActionResult OnPostGYSEk()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "gyse" }, true))
            {
                return RedirectToPage("/Index");
            }
            #region gysek
            KorabbiGYSEClass gYSEClass = new KorabbiGYSEClass();
            gYSEClass.korabbiGYSEkRecs = re.GetKorabbiGYSEk(getNumberTwoRec.Ertek2.Value);
            gYSEClass.history = getNumberTwoRec.Ertek1.Value;
            gYSEClass.beteg = getNumberTwoRec.Ertek2.Value;
            Elojegyzes.Models.Model.ShortHistory szolg = fe.GetHistlezarva(gYSEClass.history, HttpContext.Session.GetInt32("idkezelo").Value);
            if (szolg.histlezarva == "I")
            {
                gYSEClass.LezartEsemeny = true;
            }
            else
            {
                gYSEClass.LezartEsemeny = false;
            }
            return Partial("~/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml", gYSEClass);
            #endregion
        }
        /// <summary>
        /// Fills the posted eesztRecept with the EESZT prescription list for the two numbers.
        /// eesztRecept is a bound property, so the client must post its fields, or the assignment
        /// fails on null.
        /// </summary>
        public IActionResult OnPostEesztReceptek()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "receptek" }, true))
            {
                return RedirectToPage("/Index");
            }
            eesztRecept.ReceptList = es.GetEesztReceptLista(getNumberTwoRec.Ertek1.Value, getNumberTwoRec.Ertek2.Value);
            return Partial("~/Pages/EESZT/Recept/_EesztReceptekLista.cshtml", eesztRecept);
        }
        /// <summary>
        /// Filters the EESZT list in memory. DatumIg is inclusive: it is compared against midnight
        /// at the start of the following day, so prescriptions issued at any time on the DatumIg
        /// day stay in. A null bound leaves that side open. With AktivReceptek set, rows with
        /// status KIADOTT or TOROLT are dropped.
        /// </summary>
        public IActionResult OnPostEesztReceptekKereses()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "receptek" }, true))
            {
                return RedirectToPage("/Index");
            }
            // The search lists the prescriptions within the posted filter (it rendered the list without reading it).
            eesztRecept.ReceptList = es.GetEesztReceptLista(getNumberTwoRec.Ertek1.Value, getNumberTwoRec.Ertek2.Value).Where(r =>
                (eesztRecept.DatumTol == null || r.Kiallitas_Datuma >= eesztRecept.DatumTol) && (eesztRecept.DatumIg == null || r.Kiallitas_Datuma < eesztRecept.DatumIg.Value.AddDays(1))
                && (!eesztRecept.AktivReceptek || (r.ReceptStatus != "KIADOTT" && r.ReceptStatus != "TOROLT"))).ToList();
            return Partial("~/Pages/EESZT/Recept/_EesztReceptekLista.cshtml", eesztRecept);
        }
        /// <summary>
        /// Lists the hearing curves for the number in getNumberRec.Ertek.
        /// </summary>
        public IActionResult OnPostHallasgorbe()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "hallasgorbe" }, true))
            {
                return RedirectToPage("/Index");
            }
            List<FeHallasgorbeClass> h=fe.GetHallasgorbe(getNumberRec.Ertek.Value);
            return Partial("~/Pages/FESZ/Dolgozo/Hallas/_Hallasgorbe.cshtml", h);
        }
        /// <summary>
        /// Opens the hearing curve editor. When no record exists for Ertek1, a blank one is built
        /// with id 0, Ertek2 as owner, the current time, and null for every measurement.
        /// </summary>
        public IActionResult OnPostHallasgorbeC()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "hallasgorbe" }, true))
            {
                return RedirectToPage("/Index");
            }
            FeHallasgorbeClass h =fe.GetHallasgorbeById(getNumberTwoRec.Ertek1.Value);
            if (h == null)
            {
                h = new FeHallasgorbeClass(0,
                    getNumberTwoRec.Ertek2.Value,
                    DateTime.Now,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null
                    );
            }
            return Partial("~/Pages/FESZ/Dolgozo/Hallas/_HallasgorbeC.cshtml", h);
        }
        /// <summary>
        /// Saves the bound saveHallas record and returns the reply wrapped in HandlerResult.
        /// </summary>
        public JsonResult OnPostSavetHallasgorbe()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "hallasgorbe" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            string ret = fe.SavcHallasgorbe(saveHallas);

            return new JsonResult(new HandlerResult<string>(ret));
        }
        /// <summary>
        /// Returns the stored hearing curve record for the id as raw JSON, not wrapped in
        /// HandlerResult, so the client reads its fields directly.
        /// </summary>
        public JsonResult OnPostHallasgorbeGraph()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "hallasgorbe" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            var ret = fe.GetHallasgorbeById(getNumberRec.Ertek.Value);

            return new JsonResult(ret);
        }
        /// <summary>
        /// Deletes the hearing curve by id and returns the service's result without a wrapper.
        /// </summary>
        public JsonResult OnPostHallasgorbeDel()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "hallasgorbe" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            var ret = fe.GetHallasgorbeDel(getNumberRec.Ertek.Value);

            return new JsonResult(ret);
        }

        /// <summary>
        /// Loads the OEP code record for the number in getNumberRec.Ertek into OepKodok and renders
        /// its editor.
        /// </summary>
        public IActionResult OnPostOEPPontStart()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "OEPkódok" }, true))
            {
                return RedirectToPage("/Index");
            }
            OepKodok = fe.GetOepKodokById(getNumberRec.Ertek.Value);
            return Partial("~/Pages/FESZ/Esemenyek/OEP/_OEP.cshtml", OepKodok);
        }

        /// <summary>
        /// Searches referring doctors by the single string in Getstring.Ertek;
        /// OnPostBekuldoOrvosokList1 searches with two strings instead.
        /// </summary>
        public IActionResult OnPostBekuldoOrvosokList()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "bekorv" }, true))
            {
                return RedirectToPage("/Index");
            }
            var bekorv = fe.GetBekorv(Getstring.Ertek);
            return Partial("~/Pages/FESZ/Esemenyek/_BekuldoOrvosok.cshtml", bekorv);
        }
        /// <summary>
        /// Returns the prefill text for a referring doctor. Without a posted number it returns an
        /// empty result at once, without calling the service.
        /// </summary>
        public JsonResult OnPostBekorvPreLoad()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "bekorv" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            if (getNumberRec.Ertek == null)
            {
                return new JsonResult(new HandlerResult<string>(""));
            }
            return new JsonResult(new HandlerResult<string>(fe.BekorvPreLoad(getNumberRec.Ertek.Value)));
        }
        /// <summary>
        /// Same as OnPostBekorvPreLoad, for the referring institution and under the "bekuldo"
        /// right.
        /// </summary>
        public JsonResult OnPostBekuldIntPreLoad()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "bekuldo" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            if (getNumberRec.Ertek == null)
            {
                return new JsonResult(new HandlerResult<string>(""));
            }
            return new JsonResult(new HandlerResult<string>(fe.BekuldIntPreLoad(getNumberRec.Ertek.Value)));
        }
        /// <summary>
        /// Two-field doctor search. Null inputs become "" before the service call, unlike the
        /// single-field version, which passes Ertek unchanged.
        /// </summary>
        public IActionResult OnPostBekuldoOrvosokList1()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "bekorv" }, true))
            {
                return RedirectToPage("/Index");
            }
            var bekorv = fe.GetBekorv(getStringTwoRec.Ertek1 ?? "",getStringTwoRec.Ertek2 ?? "");
            return Partial("~/Pages/FESZ/Esemenyek/_BekuldoOrvosok.cshtml", bekorv);
        }
        /// <summary>
        /// Searches referring institutions by one string, scoped by the session operator id.
        /// </summary>
        public IActionResult OnPostBekuldoIntezmList()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "bekuldo" }, true))
            {
                return RedirectToPage("/Index");
            }
            var bekroku = fe.GetBekuldoIntezmenyek(Getstring.Ertek, HttpContext.Session.GetInt32("idkezelo").Value);
            return Partial("~/Pages/FESZ/Esemenyek/_BekuldoIntezm.cshtml", bekroku);
        }
        /// <summary>
        /// Two-field institution search, with null turned into "" and the same operator scoping.
        /// </summary>
        public IActionResult OnPostBekuldoIntezmList1()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "bekuldo" }, true))
            {
                return RedirectToPage("/Index");
            }
            var bekroku = fe.GetBekuldoIntezmenyek(getStringTwoRec.Ertek1 ?? "", getStringTwoRec.Ertek2 ?? "",HttpContext.Session.GetInt32("idkezelo").Value);
            return Partial("~/Pages/FESZ/Esemenyek/_BekuldoIntezm.cshtml", bekroku);
        }
        /// <summary>
        /// Saves the bound OepKodok record and returns the reply in HandlerResult.
        /// </summary>
        public JsonResult OnPostSaveOepPontok()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "OEPkódok" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            string ret = fe.SaveOepKodok(OepKodok);

            return new JsonResult(new HandlerResult<string>(ret));
        }

        /// <summary>
        /// The EESZT licence handlers check only the page-level right through the single-string
        /// GetJogok overload.
        /// </summary>
        public IActionResult OnPostEesztJogositvanyokList()
        {
            if (!fe.As.GetJogok("FeszEsemenyekPage", true))
            {
                return RedirectToPage("/Index");
            }
            List<EesztJogositvanyRec> rec= fe.EesztJogositvanyList(getNumberRec.Ertek.Value);
            return Partial("~/Pages/EESZT/Jogsi/_EesztJogositvanyList.cshtml", rec);
        }
        /// <summary>
        /// Loads an existing EESZT licence for editing, passing the session operator record and the
        /// session unit to the service.
        /// </summary>
        public IActionResult OnPostEesztJogositvanyokEdit()
        {
            if (!fe.As.GetJogok("FeszEsemenyekPage", true))
            {
                return RedirectToPage("/Index");
            }
            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            Id_egyseg = HttpContext.Session.GetInt32("egyseg").Value;
            EesztJogositvany = fe.GetEesztJogositvany(getNumberRec.Ertek.Value,GetKezeloFullRec, Id_egyseg);

            return Partial("~/Pages/EESZT/Jogsi/_EesztJogositvanyEdit.cshtml", EesztJogositvany);
        }
        /// <summary>
        /// Builds the starting record of a new EESZT licence in the service and renders the same
        /// editor as OnPostEesztJogositvanyokEdit.
        /// </summary>
        public IActionResult OnPostEesztJogositvanyokCreate()
        {
            if (!fe.As.GetJogok("FeszEsemenyekPage", true))
            {
                return RedirectToPage("/Index");
            }
            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");

            Id_egyseg = HttpContext.Session.GetInt32("egyseg").Value;
            EesztJogositvany = fe.EesztJogositvanyStarter(getNumberRec.Ertek.Value, GetKezeloFullRec, Id_egyseg);
           
            return Partial("~/Pages/EESZT/Jogsi/_EesztJogositvanyEdit.cshtml", EesztJogositvany);
        }
        /// <summary>
        /// Saves the bound EesztJogositvany record and returns the reply text.
        /// </summary>
        public JsonResult OnPostSaveEesztJogositvany()
        {
            if (!fe.As.GetJogok("FeszEsemenyekPage", true))
            {
                return new JsonResult("a1s2d3");
            }
            string ret = fe.SaveEesztJogsi(EesztJogositvany);

            return new JsonResult(new HandlerResult<string>(ret));
        }
        /// <summary>
        /// Lists earlier EESZT licence restriction codes. The explicit decimal cast throws when no
        /// number was posted, just as .Value would.
        /// </summary>
        public IActionResult OnPostEesztJogsiKorlView()
        {
            if (!fe.As.GetJogok("FeszEsemenyekPage", true))
            {
                return RedirectToPage("/Index");
            }
            List<EesztJogsiKorlKodRec> rec = es.KorabbiVenKorlList((decimal)getNumberRec.Ertek);
            return Partial("~/Pages/EESZT/Jogsi/_EesztJogsiKorlList.cshtml", rec);
        }
        /// <summary>
        /// Lists the EESZT restriction codes for the number in getNumberRec.Ertek, with the same
        /// partial as OnPostEesztJogsiKorlView.
        /// </summary>
        public IActionResult OnPostEesztJogsiKorlListView()
        {
            if (!fe.As.GetJogok("FeszEsemenyekPage", true))
            {
                return RedirectToPage("/Index");
            }
            List<EesztJogsiKorlKodRec> rec = es.VenKorlList(getNumberRec.Ertek.Value);
            return Partial("~/Pages/EESZT/Jogsi/_EesztJogsiKorlList.cshtml", rec);
        }
        /// <summary>
        /// Builds one restriction record per integer in ErtekIA1, each with id 0 and the shared
        /// ErtekD1. For example, ErtekIA1 [3, 7] with ErtekD1 12 gives (0, 12, 3) and (0, 12, 7).
        /// An empty array saves an empty list; the array itself must be posted.
        /// </summary>
        public JsonResult OnPostSaveEesztJogsiKorlatozasok()
        {
            if (!fe.As.GetJogok("FeszEsemenyekPage", true))
            {
                return new JsonResult("a1s2d3");
            }
            List<EesztJogsiKorlRec> rec = new List<EesztJogsiKorlRec>();
            foreach (int i in getDDDISSSSRec.ErtekIA1)
            {
                rec.Add(new EesztJogsiKorlRec(0,getDDDISSSSRec.ErtekD1,i));
            }
            string ret = es.VenKorlSave(rec);

            return new JsonResult(new HandlerResult<string>(ret));
        }
        /// <summary>
        /// Deletes an OEP return referral using the bound GISDSRec and the session operator id.
        /// </summary>
        public JsonResult OnPostVisszarendelesDel()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "OEPkódok" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            string ret = fe.VisszarendelesDel(GISDSRec, HttpContext.Session.GetInt32("idkezelo").Value);

            return new JsonResult(new HandlerResult<string>(ret));
        }
        /// <summary>
        /// Saves the OEP return referral time from GISDSRec together with the session operator id.
        /// </summary>
        public JsonResult OnPostSaveOepVisszrendido()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "OEPkódok" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            string ret = fe.SaveOepVisszrendido(GISDSRec, HttpContext.Session.GetInt32("idkezelo").Value);

            return new JsonResult(new HandlerResult<string>(ret));
        }
        /// <summary>
        /// Searches EESZT referrals for the number in getNumberRec.Ertek, scoped by the session
        /// operator id.
        /// </summary>
        public IActionResult OnPostEesztBeutaloKeresesList()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "EESZTbeutalo" }, true))
            {
                return RedirectToPage("/Index");
            }
            eesztBeutalok = fe.GetEesztBeutaloList(getNumberRec.Ertek.Value, HttpContext.Session.GetInt32("idkezelo").Value);
            return Partial("~/Pages/EESZT/Beutalo/_EesztBeutaloKeresesList.cshtml", eesztBeutalok);
        }
        /// <summary>
        /// Lists stored EESZT referrals for the number in getNumberRec.Ertek and the session
        /// operator.
        /// </summary>
        public IActionResult OnPostEesztBeutaloList()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "EESZTbeutalo" }, true))
            {
                return RedirectToPage("/Index");
            }
            List<EesztBeutaloListRec> eesztBeutaloLists = fe.EesztBeutList(getNumberRec.Ertek.Value, HttpContext.Session.GetInt32("idkezelo").Value);
            return Partial("~/Pages/EESZT/Beutalo/_EesztBeutaloList.cshtml", eesztBeutaloLists);
        }
        /// <summary>
        /// Loads a referral for editing by all four numbers of Get4N, each of which must be posted.
        /// </summary>
        public IActionResult OnPostEesztBeutaloEdit()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "EESZTbeutalo" }, true))
            {
                return RedirectToPage("/Index");
            }
            eesztBeutaloRec = fe.EesztBeutaloEdit(Get4N.Ertek1.Value, Get4N.Ertek2.Value, Get4N.Ertek3.Value, Get4N.Ertek4.Value);
            return Partial("~/Pages/EESZT/Beutalo/_EesztBeutaloEdit.cshtml", eesztBeutaloRec);
        }
        /// <summary>
        /// Builds a new referral with id 0 and Get4N.Ertek2 to Ertek4; Ertek1 is not read. The
        /// validity runs from the current time to 91 days later.
        /// </summary>
        public IActionResult OnPostEesztBeutaloCreate()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "EESZTbeutalo" }, true))
            {
                return RedirectToPage("/Index");
            }
            int I_EXTRA_KOD_TIPUS = 1;
            eesztBeutaloRec = new EesztBeutaloRec(0, Get4N.Ertek2.Value, Get4N.Ertek3.Value, Get4N.Ertek4.Value, "", "I", "N", "1", "1", "1", "1", "", null, "", "", "", null, "1", "N", "N", "", "", I_EXTRA_KOD_TIPUS, null, null, null, null, "I", null, null, "", DateTime.Now, DateTime.Now.AddDays(91), null, null, null, "I", null, null, null, null, null);
            return Partial("~/Pages/EESZT/Beutalo/_EesztBeutaloEdit.cshtml", eesztBeutaloRec);
        }
        /// <summary>
        /// Saves the bound referral with the session operator id and returns the reply text.
        /// </summary>
        public JsonResult OnPostEesztBeutaloSave()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "EESZTbeutalo" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            string ret = fe.SaveEesztBeutalo(eesztBeutaloRec,HttpContext.Session.GetInt32("idkezelo").Value);
            return new JsonResult(new HandlerResult<string>(ret));
        }
        /// <summary>
        /// Returns the RENDSZERTIPUS of the unit in idClass.Id. FirstOrDefault yields null when no
        /// unit matches, and a null id matches no unit.
        /// </summary>
        public JsonResult OnPostHistTipus()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "esemeny" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            string ret = db.EGYSEG.Where(e => e.ID_EGYSEG == idClass.Id).Select(e => e.RENDSZERTIPUS).FirstOrDefault();
            return new JsonResult(new UnitSystemTypeResult<string>(ret));
        }
        /// <summary>
        /// Returns the RENDSZERTIPUS of unit Ertek1 together with the int from GetHistoryTipus for
        /// Ertek1 and Ertek2, both in one result object.
        /// </summary>
        public JsonResult OnPostHistTipusEll()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "esemeny" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            string ret = db.EGYSEG.Where(e => e.ID_EGYSEG == getNumberTwoRec.Ertek1).Select(e => e.RENDSZERTIPUS).FirstOrDefault();
            var tp = fe.GetHistoryTipus(getNumberTwoRec.Ertek1, getNumberTwoRec.Ertek2);
            return new JsonResult(new UnitSystemTypeResult<string, int>(ret, tp));
        }
        /// <summary>
        /// Returns the short history state (including histlezarva) for the id, seen from the
        /// session operator.
        /// </summary>
        public JsonResult OnPostHistlezarva()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "esemeny" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            var ret = fe.GetHistlezarva(idClass.Id.Value, HttpContext.Session.GetInt32("idkezelo").Value);
            return new JsonResult(new VisitStateResult<ShortHistory>(ret));
        }
        /// <summary>
        /// Prefills the new-event form for units outside the FESZ flow. It takes the session unit
        /// and operator, the current time, Ertek1 and Ertek2 cast to int, and the number
        /// GetVanSablonEgysegen returns for the unit. Every other numeric field starts at 0.
        /// </summary>
        public IActionResult OnPostNewhistory()
        {
            #region
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "uj_esemeny" }, true))
            {
                return RedirectToPage("/Index");
            }
            Id_egyseg = HttpContext.Session.GetInt32("egyseg").Value;
            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            int vanSablonAdottEgysegen = fe.GetVanSablonEgysegen(Id_egyseg);
            NewHistSaveRecord histSave2 = new NewHistSaveRecord(Id_egyseg, "", "", (int)GetKezeloFullRec.ID_KEZELO, 0, DateTime.Now, (int)getNumberTwoRec.Ertek1.Value, 0, 0, 0, 0, 0, (int)getNumberTwoRec.Ertek2.Value, vanSablonAdottEgysegen);
            return Partial("~/Pages/FESZ/Esemenyek/_NewesemenyNotFesz.cshtml", histSave2);
            #endregion
        }
        /// <summary>
        /// Loads the closing note of the event whose id is posted in getNumberRec.Ertek.
        /// </summary>
        public IActionResult OnPostLezarMegjView()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "esemeny" }, true))
            {
                return RedirectToPage("/Index");
            }
            LezarasMegjRec rec = fe.LezarMegj(getNumberRec.Ertek.Value);
            return Partial("~/Pages/FESZ/Esemenyek/_LezarasMegj.cshtml", rec);
        }
        /// <summary>
        /// Saves the bound closing note with the session operator id.
        /// </summary>
        public JsonResult OnPostLezarMegjSave()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "esemeny" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            string ret = fe.LezarMegjSave(lezarasMegj,HttpContext.Session.GetInt32("idkezelo").Value);
            return new JsonResult(new VisitStateResult<string>(ret));
        }
        /// <summary>
        /// Runs the FESZ note check for the posted id and returns its text in a VisitCheckResult.
        /// </summary>
        public async Task<JsonResult> OnPostFeszMegjEll()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "esemeny" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            string ret = fe.FeszMegjEll(getNumberRec.Ertek.Value);
            return new JsonResult(new VisitCheckResult<string>(ret));
        }
        /// <summary>
        /// The service's int id is returned as a string inside VisitStateResult.
        /// </summary>
        public JsonResult OnPostSzolgatatasId()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "esemeny" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            int Szolgatatasid = fe.GetSzolgaltatasId(idClass.Id.Value);
            var dd = Szolgatatasid.ToString();
            return new JsonResult(new VisitStateResult<string>(dd));
        }
        /// <summary>
        /// Loads the previous-event data for the two posted numbers through fe.Bs.
        /// </summary>
        public IActionResult OnPostPrevEsemenyDataView()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "esemeny" }, true))
            {
                return RedirectToPage("/Index");
            }
            PrevEsemenyClass rec = fe.Bs.PrevEsemenyData(getNumberTwoRec.Ertek1.Value, getNumberTwoRec.Ertek2.Value);
            return Partial("~/Pages/FESZ/Esemenyek/_PrevEsemenyDataView.cshtml", rec);
        }
        /// <summary>
        /// Prefills the bound Szakvelemeny, which must be posted. It takes the operator name and
        /// BELEPOKOD as the stamp number, the unit name from session key "egysegnev", today as
        /// issue and validity start, validity end seven days later, and a log number for Ertek2.
        /// </summary>
        public IActionResult OnPostSzakvLetrehoz()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "szakvelemenyCreate" }, true))
            {
                return RedirectToPage("/Index");
            }
            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            string kezelonev = GetKezeloFullRec.KEZELONEV;
            string pecsetszam = GetKezeloFullRec.BELEPOKOD;
            Szakvelemeny.Kezelo = kezelonev;
            Szakvelemeny.SzakorvPecsetszam = pecsetszam;
            Szakvelemeny.Egyseg = HttpContext.Session.GetString("egysegnev");
            Szakvelemeny.SzakvelemenyKiallitasDatum = DateTime.Today.Date;
            Szakvelemeny.ErvenyessegKezd = DateTime.Today.Date;
            Szakvelemeny.ErvenyessegVege = DateTime.Today.Date.AddDays(7);
            Szakvelemeny.NaploSzam = re.GetNaploszam(getNumberTwoRec.Ertek2.Value);
            Szakvelemeny.Id_egyseg = HttpContext.Session.GetInt32("egyseg").Value;
            return Partial("~/Pages/FESZ/Esemenyek/Szakvelemeny/_SzakorvLetrehoz.cshtml", Szakvelemeny);
        }

        /// <summary>
        /// Renders the product chooser partial of the expert opinion; no data is loaded.
        /// </summary>
        public IActionResult OnPostSzakvGyValaszt()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "szakvelemeny" }, true))
            {
                return RedirectToPage("/Index");
            }
            return Partial("~/Pages/FESZ/Esemenyek/Szakvelemeny/_SzakvTermValaszt.cshtml");
        }
        /// <summary>
        /// Lists expert opinions for the two posted numbers through fe.Bs.
        /// </summary>
        public IActionResult OnPostSzakvelemenyList()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "szakvelemeny" }, true))
            {
                return RedirectToPage("/Index");
            }
            List<SzakvelemenyRec> rec = fe.Bs.SzakvelemenyekList(getNumberTwoRec.Ertek1.Value, getNumberTwoRec.Ertek2.Value);
            return Partial("~/Pages/FESZ/Esemenyek/Szakvelemeny/_SzakvelemenyList.cshtml", rec);
        }
        /// <summary>
        /// The with expression copies the posted record and changes only Ertek3 to the current
        /// time, so the date dialog opens with now filled in and the other fields kept.
        /// </summary>
        public IActionResult OnPostEsemenyLezarasJaro()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "jaroesemlezaras" }, true))
            {
                return RedirectToPage("/Index");
            }
            var ret = getDDDtRec with
            {
                Ertek3 = DateTime.Now
            };
            return Partial("~/Pages/FESZ/Esemenyek/_LezarasJaroDatum.cshtml", ret);
        }
        /// <summary>
        /// Closes an outpatient event in steps, each running only when the previous one returned
        /// "": first the intervention check on history Ertek1, then the closing itself, then, for
        /// units whose "Y2" setting is "I", an "updateEventEntry" EESZT process. The first
        /// non-empty message goes back to the client.
        /// </summary>
        public JsonResult OnPostLezarasJaroDatumOK()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "jaroesemlezaras" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            // LezarasJaroEnd fills this through ref, and the EESZT request is then built with that
            // id.
            decimal eesztid = 0;
            string returning = "";
            returning = el.BeavCheckit(getDDDtRec.Ertek1.Value);
            if (returning == "")
            {
                returning = el.LezarasJaroEnd(getDDDtRec,ref eesztid);
                if (returning == "")
                {
                    if (fe.As.GetEgysparam(getDDDtRec.Ertek2.Value, "Y2") == "I")
                    {
                        EesztProcessRec eesztReq = new EesztProcessRec(eesztid, "KAT", "updateEventEntry", getDDDtRec.Ertek1, "", 0, getDDDtRec.Ertek2.Value, true, 0);
                        string ret = es.EesztProcess(eesztReq, getDDDtRec.Ertek2.Value, eesztid);
                    }
                    _ = fe.As.F_setup("Zárás után törli az elöjegyzetteket") == "I";
                }
            }
            return new JsonResult(new HandlerResult<string>(returning));
        }
        /// <summary>
        /// Returns the earlier examination text for the posted id as JSON.
        /// </summary>
        public async Task<JsonResult> OnPostKorabbiVizsgText()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "esemeny" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            KorabbiVizsgText korabbiVizsgText = await fe.GetKorabbiVizsgText(getNumberRec.Ertek.Value);
            return new JsonResult(korabbiVizsgText);
        }

        /// <summary>
        /// Lists earlier examination texts using the whole bound getNNS record as the filter.
        /// </summary>
        public async Task<IActionResult> OnPostKorabbiVizsgTextList()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "esemeny" }, true))
            {
                return RedirectToPage("/Index");
            }
            List<KorabbiVizsgTRec> KorabbiVizsgText = await fe.GetKorabbiVizsgTextList(getNNS);
            return Partial("~/Pages/FESZ/Esemenyek/_KorabbiVizsgTextList.cshtml", KorabbiVizsgText);
        }
        /// <summary>
        /// Opens the list with an empty response, so it renders without rows until OnPostElukerList
        /// is called.
        /// </summary>
        public IActionResult OnPostElukerView()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "eluker" }, true))
            {
                return RedirectToPage("/Index");
            }
            IgenylistaResponse rec = new IgenylistaResponse();
           
            return Partial("~/Pages/FESZ/Esemenyek/Eluker/_ElukerList.cshtml", rec);
        }
        /// <summary>
        /// Queries the list with the string and the two dates of getDDDTDTBS; both dates must be
        /// posted.
        /// </summary>
        public IActionResult OnPostElukerList()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "eluker" }, true))
            {
                return RedirectToPage("/Index");
            }
            IgenylistaResponse rec = es.ElukerList(getDDDTDTBS.ErtekS1, getDDDTDTBS.ErtekDt1.Value, getDDDTDTBS.ErtekDt2.Value);

            return Partial("~/Pages/FESZ/Esemenyek/Eluker/_ElukerList.cshtml", rec);
        }
        /// <summary>
        /// Prepares a new entry: the supply type list from the EESZT service and the operator list
        /// for the posted number.
        /// </summary>
        public IActionResult OnPostElukerEdit()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "eluker" }, true))
            {
                return RedirectToPage("/Index");
            }
            eluker = new ElukerClass();
            eluker.ELUKER_SUPPLYTYPES = es.ElukerSupplyTypesList();
            eluker.Kezelok = fe.As.EgyKezeloList(getNumberRec.Ertek.Value);
            return Partial("~/Pages/FESZ/Esemenyek/Eluker/_ElukerEdit.cshtml", eluker);
        }
        /// <summary>
        /// Maps the bound eluker form onto the outgoing JSON object. doctor_code_type is fixed to
        /// "1", and times are formatted "yyyy-MM-dd HH:mm", so a 9:05 arrival gets the time part
        /// 09:05. care_to is set only for supply type "2", and ErkIdo must be present.
        /// </summary>
        public JsonResult OnPostElukerSave()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "eluker" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            ElukerJsonClass eljsonclass = new ElukerJsonClass();
            eljsonclass.taj = eluker.TAJ;
            eljsonclass.supply_type = eluker.SelectedSupplyTypeCode;
            eljsonclass.is_territorial_care = eluker.CanTerritorialCare;
            eljsonclass.doctor_code_type = "1";
            eljsonclass.doctor_code = eluker.DoctorCode;
            eljsonclass.public_transport_fort = eluker.Kozforg_Oda;
            eljsonclass.public_transport_back = eluker.Kozforg_Vissza;
            eljsonclass.escort_fort = eluker.Kisero_Oda;
            eljsonclass.escort_back = eluker.Kisero_Vissza;
            eljsonclass.care_from = eluker.ErkIdo.Value.ToString("yyyy-MM-dd HH:mm");
            if (eluker.SelectedSupplyTypeCode == "2")
            {
                eljsonclass.care_to = eluker.TavozasIdo.Value.ToString("yyyy-MM-dd HH:mm");
            }
            eljsonclass.care_identifier = eluker.Esetanotosito;
            return new JsonResult(new HandlerResult<string>(es.ElukerSave(eljsonclass)));
        }


        /// <summary>
        /// Uploads an outside file for a patient or event. The checks run in order: the right, a
        /// non-empty file, an allowed extension, a size limit, and content that matches the
        /// extension. Only then is the file saved through fe.SaveKulsoAllomanyok. Any exception is
        /// logged and returned as a failure message that includes the exception text.
        /// </summary>
        public async Task<JsonResult> OnPostFormsImportAsync(IFormFile UploadedFile, decimal? esem, decimal beteg, string megnev, string filename,string mime, decimal kezelo, decimal egyseg)
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "nyomtatvanyexportimport", "kulsoallomany" }, true))
            {
                return new JsonResult("a1s2d3");
            }

            try
            {
                if (UploadedFile == null || UploadedFile.Length == 0)
                    return new JsonResult(new SuccessResult<bool, string>(false, "Nincs kiválasztott fájl."));

                // Ellenőrzések (Extension-ök és méret)
                if (!FajlValidator.EngedelyezettKiterjesztes(UploadedFile.FileName))
                    return new JsonResult(new SuccessResult<bool, string>(false, "Nem engedélyezett fájltípus! Engedélyezett kiterjesztések: " + FajlValidator.EngedelyezettKiterjesztesekSzoveg));

                // 20971520 is 20 × 1024 × 1024 bytes. A file of exactly that size passes, and one
                // byte more is refused.
                if (UploadedFile.Length > 20971520)
                    return new JsonResult(new SuccessResult<bool, string>(false, "A fájl mérete túl nagy (max 20MB)!"));

                // The whole file (at most the size limit above) is buffered in memory, so the
                // content check and the save work on the same bytes.
                using (var memoryStream = new MemoryStream())
                {
                    await UploadedFile.CopyToAsync(memoryStream);
                    var fileBytes = memoryStream.ToArray();

                    // Tartalom (Magic Bytes) ellenőrzése
                    if (!FajlValidator.TartalomErvenyes(UploadedFile.FileName, fileBytes))
                    {
                        // Content that does not match its extension is logged with the file name
                        // and the current operator before the refusal.
                        fe.As.LogTableInsert("FormsImport", "Import error", "Fájltartalom nem egyezik a kiterjesztéssel: " + UploadedFile.FileName, fe.As.GetKezelo());
                        return new JsonResult(new SuccessResult<bool, string>(false, "A fájl tartalma nem felel meg a kiterjesztésének, vagy sérült/nem támogatott fájl."));
                    }

                    // The stored name and content type come from the uploaded file itself; "*" is
                    // passed as the fourth argument, and the event id may be null.
                    KAupload kAupload = new KAupload(megnev, UploadedFile.FileName, UploadedFile.ContentType, "*", esem, beteg, kezelo, egyseg);
                    string uloz = fe.SaveKulsoAllomanyok(kAupload, fileBytes, HttpContext.Session.GetInt32("idkezelo").Value);
                    return new JsonResult(new HandlerResult<string>(uloz));
                }
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("FormsImport", "Import error", ex.Message, fe.As.GetKezelo());
                return new JsonResult(new SuccessResult<bool, string>(false, "Hiba történt a feltöltés során: " + ex.Message));
            }
        }

        // The patient's outside files (the upload above stores them), with the upload form.
        public IActionResult OnPostKulsoAllomanyok()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "nyomtatvanyexportimport", "kulsoallomany" }, true))
            {
                return RedirectToPage("/Index");
            }
            // Lists the files for the number in getNumberRec.Ertek, seen from the current
            // operator.
            return Partial("~/Pages/FESZ/Esemenyek/KulsoAllomany/_KulsoAllomanyok.cshtml", fe.GetKulsoAllomanyok(getNumberRec.Ertek.Value, fe.As.GetKezelo()));
        }

        /// <summary>
        /// Loads the eye examination form for the history in idClass.Id. When none exists, a blank
        /// one is built with id 0, the history, the current operator and every other field null.
        /// </summary>
        public IActionResult OnPostSzemeszetiUrlap()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "szemeszetiurlap" }, true))
            {
                return RedirectToPage("/Index");
            }
            var se = js.GetSzemeszetiUrlapByHistory(idClass.Id.Value);
            if (se == null)
            {
                se = new SzemeszetiUrlapDto(Id_urlap: 0, FI_HISTORY: idClass.Id.Value, FI_KEZELO: fe.As.GetKezelo(),
                    null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
                    null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
                    null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
            }
            return Partial("~/Pages/Jaro/Szemeszet/_SzemeszetiUrlap.cshtml", se);
        }

        /// <summary>
        /// Renders the PDF layout of the stored form. No blank form is built here, so a history
        /// without a form gives the partial a null model.
        /// </summary>
        public IActionResult OnPostSzemeszetiUrlapTo()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "szemeszetiurlap" }, true))
            {
                return RedirectToPage("/Index");
            }
            var se = js.GetSzemeszetiUrlapByHistory(idClass.Id.Value);
            return Partial("~/Pages/Jaro/Szemeszet/_SzemeszetiUrlapToPdf.cshtml", se);
        }
        /// <summary>
        /// Saves the bound eye form and returns the reply text.
        /// </summary>
        public JsonResult OnPostSzemeszetiUrlapSave()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "szemeszetiurlap" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            string ret = js.SzemeszetiUrlapSave(szemeszetiUrlapDto);

            return new JsonResult(new HandlerResult<string>(ret));
        }
        /// <summary>
        /// Saves the form as a PDF using the posted getNNS values.
        /// </summary>
        public JsonResult OnPostSzemeszetiUrlapSaveToPdf()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "szemeszetiurlap" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            string ret = js.SzemeszetiUrlapSaveToPdf(getNNS);

            return new JsonResult(new HandlerResult<string>(ret));
        }
        /// <summary>
        /// Lists the consultations of the history id posted in getNumberRec.Ertek.
        /// </summary>
        public IActionResult OnPostKonziliumList()
        {
            if (!fe.As.GetJogok("FeszEsemenyekPage", true))
            {
                return RedirectToPage("/Index");
            }
            List<KonziliumListRec> rec = ks.GetKonziliumokByHistId(getNumberRec.Ertek.Value);
            return Partial("~/Pages/FESZ/Esemenyek/Konzilium/_KonziliumList.cshtml", rec);
        }
        /// <summary>
        /// Loads one consultation by the two decimals ErtekD1 and ErtekD2 of getDDDTDTBS.
        /// </summary>
        public IActionResult OnPostKonziliumEdit()
        {
            if (!fe.As.GetJogok("FeszEsemenyekPage", true))
            {
                return RedirectToPage("/Index");
            }
            KonziliumRec rec = ks.GetKonziliumById( getDDDTDTBS.ErtekD1, getDDDTDTBS.ErtekD2 );
            return Partial("~/Pages/FESZ/Esemenyek/Konzilium/_KonziliumEditView.cshtml", rec);
        }
        /// <summary>
        /// Saves the bound konziliumRec with the same ErtekD1 and ErtekD2 pair that
        /// OnPostKonziliumEdit uses for loading.
        /// </summary>
        public JsonResult OnPostKonziliumSave()
        {
            string ret=ks.SaveKonzilium(konziliumRec, getDDDTDTBS.ErtekD1, getDDDTDTBS.ErtekD2);
            return new JsonResult(new HandlerResult<string>(ret));
        }
        /// <summary>
        /// GET handler: fok comes from the query string, and the matching licence categories are
        /// returned as combo box items.
        /// </summary>
        public JsonResult OnGetJogsiKategoriaByFok(string fok)
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Jogositvany" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            var comboBoxItemList = fe.As.DDfeJogsiKategoria(fok);
            return new JsonResult(comboBoxItemList);
        }
        /// <summary>
        /// GET handler that returns GetFormsTech's int result for Getstring.Ertek as a string.
        /// </summary>
        public async Task<JsonResult> OnGetJogsiforms()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Jogositvany" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            int a = await fe.GetFormsTech(Getstring.Ertek);
            return new JsonResult(a.ToString());
        }
        /// <summary>
        /// Looks up the forms id for the fixed name "jogsi" and the id in idClass.Id, and returns
        /// it as a string.
        /// </summary>
        public async Task<JsonResult> OnPostJogsiFromsIdEgyseg()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "Jogositvany" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            int a = await fe.GetFormsTech("jogsi",idClass.Id.Value);
            return new JsonResult(a.ToString());
        }

        /// <summary>
        /// Loads an operator record by the posted id through the admin service into kezeloKarb and
        /// renders the AVB permission partial.
        /// </summary>
        public async Task<IActionResult> OnPostAvbEngedelyview()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "AVBengedely" }, true))
            {
                return RedirectToPage("/Index");
            }
            KezeloKarbCRec rec = await adsync.GetKezeloById(getNumberRec.Ertek.Value);
            kezeloKarb = rec;
            return Partial("~/Pages/Admin/Kezelokarb/_KezeloKarb_AVB_Engedely.cshtml", kezeloKarb);
        }
        /// <summary>
        /// Returns the int from GetAvbHistEllen for the two posted numbers as bare JSON.
        /// </summary>
        public async Task<JsonResult> OnPostAvbEllenorzes()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "AVBengedely" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            int ret = await feAsync.GetAvbHistEllen(getNumberTwoRec.Ertek1.Value, getNumberTwoRec.Ertek2.Value);
            return new JsonResult(ret);
        }
        /// <summary>
        /// Passes the two posted strings to fe.us.KezeloAvbEll and returns its string reply
        /// unwrapped.
        /// </summary>
        public async Task<JsonResult> OnPostAvbUserPwd()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "AVBengedely" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            string ret= await fe.us.KezeloAvbEll(getStringTwoRec.Ertek1, getStringTwoRec.Ertek2);
            return new JsonResult(ret);
        }
        /// <summary>
        /// Checks confidentiality for the posted Ertek1 in the context of the current operator and
        /// the session unit, and returns the service text unwrapped.
        /// </summary>
        public async Task<JsonResult> OnPostBizalmasEllen()
        {
            if (!fe.As.GetJogok(new[] { "FeszEsemenyekPage", "AVBengedely" }, true))
            {
                return new JsonResult("a1s2d3");
            }
            int id_egyseg = HttpContext.Session.GetInt32("egyseg").Value;
            decimal id_kezelo = fe.As.GetKezelo();
           string ret = fe.GetBizalmas(getNumberTwoRec.Ertek1.Value, id_kezelo, id_egyseg);

            return new JsonResult(ret);
        }
    }
}
