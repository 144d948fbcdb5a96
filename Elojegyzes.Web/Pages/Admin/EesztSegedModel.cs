/*
 * Serves an admin helper page for EESZT operations: login, EHR document lists, the eSzig flow and
 * prescription data. Every handler first checks the EESZTsegedPage right through fe.As.GetJogok.
 * It then either renders a partial view, returns JSON shaped as { Value = ... }, or returns a
 * fixed string when the right is missing. Posted form fields fill the public properties. Numeric
 * ids arrive in the *H records and pass through fe.As.GetValue with the key from fe.As.GetKey
 * before EESZTService (ee) is called. The operator id comes from the kezelofull session record,
 * from the idkezelo session integer or from fe.As.GetKezelo, depending on the handler.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.EesztLoginClass;
using static Elojegyzes.Models.Model;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.EntityFrameworkCore;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Elojegyzes.Web.Pages.Admin
{
    /// <summary>
    /// Applies model binding to every public property below on POST requests, so each handler finds
    /// eesztLoginRec, GNNH, processH and the rest already filled from the form when its body runs.
    /// </summary>
    [BindProperties]
    public class EesztSegedModel : PageModel
    {
        private readonly IWebHostEnvironment _webHostEnvironment;
        private readonly EloDbContext db;
        private readonly FESZService fe;
        private readonly EESZTService ee;

        public EesztSegedModel(EloDbContext db, FESZService fe, EESZTService ee, IWebHostEnvironment webHostEnvironment)
        {
            this.db = db;
            this.fe = fe;
            this.ee = ee;
            _webHostEnvironment = webHostEnvironment;
        }

        public KezeloFullRec GetKezeloFullRec { get; set; }
        public EesztLoginRec eesztLoginRec { get; set; }
        public IdClass idClass { get; set; }
        public IdClassH idClassH { get; set; }
        public GetNumberTwoRec GNN { get; set; }
        public GetNumberTwoRecH GNNH { get; set; }
        public EesztProcessRec process { get; set; }
        public EesztProcessRecH processH { get; set; }
        public EesztEszigStart eesztEszigStart { get; set; }
        public EesztEszigStartH eesztEszigStartH { get; set; }
        public GetStringRec Szoveg { get; set; }
        public EesztReceptSelectOneRec ReceptAdatok { get; set; }
        public GetNSSSRec GetNSSS { get; set; }
        public GetNumberNumberStringRec GetNNSRec { get; set; }
        public GetNumberNumberStringRecH GetNNSRecH { get; set; }


        /// <summary>
        /// The right is checked here and again in every handler, because a POST reaches its named
        /// handler directly without passing through OnGet.
        /// </summary>
        public IActionResult OnGet()
        {
            if (fe.As.GetJogok("EESZTsegedPage", true)==false)
            {
                return RedirectToPage("/Index");
            }
            return Page();
        }

        public IActionResult OnPostEesztLogin()
        {
            if (fe.As.GetJogok("EESZTsegedPage", true) == false)
            {
                return RedirectToPage("/Index");
            }

            string s = "";

            // Only ID_KEZELO of the session's kezelofull record is used here, to fetch that
            // operator's EESZT login data for the partial.
            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            decimal idKezelo = GetKezeloFullRec.ID_KEZELO;

            EesztLoginclass EesztLogin = new EesztLoginclass();
            EesztLogin.Eesztrss = ee.GetRss();
            EesztLogin.eesztLoginKezeloAdatok = ee.GetEesztLoginKezeloAdatok(idKezelo);

            return new PartialViewResult
            {
                ViewName = "~/Pages/EESZT/Login/_EESZTlogin.cshtml",
                ViewData = new ViewDataDictionary<EesztLoginclass>(ViewData, EesztLogin)
            };

        }

        /// <summary>
        /// When the right is missing this returns a fixed string, not the { Value } object, so
        /// client code can tell the two replies apart by their shape.
        /// </summary>
        public JsonResult OnPostEesztTokenLogin()
        {
            if (fe.As.GetJogok("EESZTsegedPage", true) == false)
            {
                return new JsonResult("a1s2d3");
            }

            string s = "";

            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            decimal idKezelo = GetKezeloFullRec.ID_KEZELO;

            // The branch depends on Token. Null starts the user and password flow, any non-empty
            // token goes to EesztTokenLogin, and an empty Token matches neither branch, so the
            // reply is { Value = "" }. For example, User "u", Pwd "p" and Token null take the
            // first branch, while Token "" returns an empty Value. A null User or Pwd still passes
            // the != "" tests.
            if(eesztLoginRec.User!="" 
                && eesztLoginRec.Pwd!=""
                && eesztLoginRec.Token == null)
            {
                // EesztLoginUser returns the id of an EESZT_USERPASS row; the loop below watches
                // that row's SAML_OK column.
                decimal id_ = ee.EesztLoginUser(eesztLoginRec, idKezelo);
                decimal i = 0;
                // Polls every 400 ms until SAML_OK reads "I" or the client aborts the request, and
                // Thread.Sleep holds the request thread for the whole wait. Ten polls take about 4
                // seconds, and no other limit ends the loop.
                while (i == 0 && !HttpContext.RequestAborted.IsCancellationRequested)
                {
                    System.Threading.Thread.Sleep(400);
                    s = db.EESZT_USERPASS.Where(e => e.ID_EESZT_USERPASS == id_).Select(e => e.SAML_OK).FirstOrDefault();
                    if (s == "I")
                        i = 1;
                }
                // Read once more after the loop, so Value carries the row's current SAML_OK: "I"
                // on success, or whatever the row holds if the request was aborted first.
                s = db.EESZT_USERPASS.Where(e => e.ID_EESZT_USERPASS == id_).Select(e => e.SAML_OK).FirstOrDefault();
                var vt = db.KEZELO
                    .Where(k => k.EESZT_USER == eesztLoginRec.User && k.EESZT_PASS == eesztLoginRec.Pwd)
                    .Select(k => k.VALID_TIME).FirstOrDefault();
            }
            else if (eesztLoginRec.User != ""
                && eesztLoginRec.Pwd != ""
                && eesztLoginRec.Token != "")
            {
                s = ee.EesztTokenLogin(eesztLoginRec, idKezelo);
            }
            return new JsonResult(new { Value = s });
        }

        /// <summary>
        /// Follows the same flow as OnPostEesztTokenLogin, including the polling branch. Only the
        /// token branch differs, calling EesztMobilTokenLogin.
        /// </summary>
        public JsonResult OnPostEesztMobilTokenLogin()
        {
            if (fe.As.GetJogok("EESZTsegedPage", true) == false)
            {
                return new JsonResult("a1s2d3");
            }

            string s = "";

            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            decimal idKezelo = GetKezeloFullRec.ID_KEZELO;

            if (eesztLoginRec.User != ""
                && eesztLoginRec.Pwd != ""
                && eesztLoginRec.Token == null)
            {
                decimal id_ = ee.EesztLoginUser(eesztLoginRec, idKezelo);
                decimal i = 0;
                while (i == 0 && !HttpContext.RequestAborted.IsCancellationRequested)
                {
                    System.Threading.Thread.Sleep(400);
                    s = db.EESZT_USERPASS.Where(e => e.ID_EESZT_USERPASS == id_).Select(e => e.SAML_OK).FirstOrDefault();
                    if (s == "I")
                        i = 1;
                }
                s = db.EESZT_USERPASS.Where(e => e.ID_EESZT_USERPASS == id_).Select(e => e.SAML_OK).FirstOrDefault();
                var vt = db.KEZELO
                    .Where(k => k.EESZT_USER == eesztLoginRec.User && k.EESZT_PASS == eesztLoginRec.Pwd)
                    .Select(k => k.VALID_TIME).FirstOrDefault();
            }
            else if (eesztLoginRec.User != ""
                && eesztLoginRec.Pwd != ""
                && eesztLoginRec.Token != "")
            {
                s = ee.EesztMobilTokenLogin(eesztLoginRec, idKezelo);
            }
            return new JsonResult(new { Value = s });
        }

        /// <summary>
        /// Renders the EHR documents partial with an empty string as its model; no data is fetched
        /// here.
        /// </summary>
        public IActionResult OnPostEHRDocsLeker()
        {
            if (fe.As.GetJogok("EESZTsegedPage", true) == false)
            {
                return RedirectToPage("/Index");
            }

            string s = "";

            return new PartialViewResult
            {
                ViewName = "~/Pages/EESZT/EHR/_EesztEhrDocs.cshtml",
                ViewData = new ViewDataDictionary<string>(ViewData, s)
            };
        }

        public IActionResult OnPostEHRDocsLekerTable()
        {
            if (fe.As.GetJogok("EESZTsegedPage", true) == false)
            {
                return RedirectToPage("/Index");
            }

            // Both GNNH values are read with the same key. Reading .Value on GNN.Ertek1 or
            // GNN.Ertek2 throws if GetValue produced null.
            string key = fe.As.GetKey();
            GNN = new GetNumberTwoRec(
                fe.As.GetValue(GNNH.Ertek1, key),
                fe.As.GetValue(GNNH.Ertek2, key));

            List<EesztEhrDocs> eesztehrdocs = ee.GetEHRLekeres(GNN.Ertek1.Value, GNN.Ertek2.Value);

            return Partial("~/Pages/EESZT/EHR/_EesztEhrDocsTable.cshtml", eesztehrdocs);
        }

        public JsonResult OnPostEHRSend()
        {
            if (fe.As.GetJogok("EESZTsegedPage", true) == false)
            {
                return new JsonResult("a1s2d3");
            }

            string s = "";

            return new JsonResult(new { Value = s });
        }

        public IActionResult OnPostEHRDocsSOS()
        {
            if (fe.As.GetJogok("EESZTsegedPage", true) == false)
            {
                return RedirectToPage("/Index");
            }

            // Uses the idkezelo session integer rather than kezelofull. The explicit cast from
            // int? throws InvalidOperationException when idkezelo is missing from the session.
            List<SosIndoklasRec> LI = ee.GetSOSIndoklas((decimal)HttpContext.Session.GetInt32("idkezelo"));

            return Partial("~/Pages/EESZT/EHR/_EesztEhrSOSindoklas.cshtml", LI);
        }

        public JsonResult OnPostEesztProcess()
        {
            if (fe.As.GetJogok("EESZTsegedPage", true) == false)
            {
                return new JsonResult("a1s2d3");
            }

            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            decimal idKezelo = GetKezeloFullRec.ID_KEZELO;
            // The egyseg session integer is cast explicitly from int?, so this throws
            // InvalidOperationException when egyseg is not in the session.
            decimal idEgyseg = (decimal)HttpContext.Session.GetInt32("egyseg");
            string key = fe.As.GetKey();

            // The numeric fields (kezelo, history, vizsker, egyseg and beteg) pass through
            // GetValue, while Modul, Fuggveny, ExtraParam and Close are used as posted. The
            // constructor order is kezelo, Modul, Fuggveny, history, ExtraParam, vizsker, egyseg,
            // Close, beteg, and OnPostEesztReceptDel builds its record in the same order.
            process = new EesztProcessRec(
                 fe.As.GetValue(processH.Il_kezelo, key),
                 processH.Modul,
                 processH.Fuggveny,
                 fe.As.GetValue(processH.Il_history, key),
                 processH.ExtraParam,
                 fe.As.GetValue(processH.Il_vizsker, key),
                 fe.As.GetValue(processH.Il_egyseg, key),
                 processH.Close,
                 fe.As.GetValue(processH.Il_beteg, key));

            // The session's egyseg and operator id are passed alongside the record, which also
            // carries its own Il_egyseg and Il_kezelo from the form.
            string s = ee.EesztProcess(process, idEgyseg, idKezelo);

            return new JsonResult(new { Value = s });
        }

        public JsonResult OnPostEesztEszigStart()
        {
            if (fe.As.GetJogok("EESZTsegedPage", true) == false)
            {
                return new JsonResult("a1s2d3");
            }

            string key = fe.As.GetKey();
            // Only kezelo passes through GetValue, and its .Value throws on null; user, Nonce and
            // Uid are used exactly as posted.
            eesztEszigStart = new EesztEszigStart(
                 fe.As.GetValue(eesztEszigStartH.kezelo, key).Value,
                eesztEszigStartH.user ,
                eesztEszigStartH.Nonce,
                eesztEszigStartH.Uid );

            string s = ee.EesztEszigStart(eesztEszigStart, (decimal)HttpContext.Session.GetInt32("idkezelo"));

            return new JsonResult(new { Value = s });
        }

        public JsonResult OnPostEesztEszigSelect()
        {
            if (fe.As.GetJogok("EESZTsegedPage", true) == false)
            {
                return new JsonResult("a1s2d3");
            }

            string key = fe.As.GetKey();
            eesztEszigStart = new EesztEszigStart(
                 fe.As.GetValue(eesztEszigStartH.kezelo, key).Value,
                eesztEszigStartH.user,
                eesztEszigStartH.Nonce,
                eesztEszigStartH.Uid);

            // Returns the EesztEszigSelect object itself as JSON instead of wrapping it in { Value
            // }.
            EesztEszigSelect s = ee.EesztEszigSelect(eesztEszigStart, (decimal)HttpContext.Session.GetInt32("idkezelo"));

            return new JsonResult(s);
        }

        public JsonResult OnPostEesztEszigSuccess()
        {
            if (fe.As.GetJogok("EESZTsegedPage", true) == false)
            {
                return new JsonResult("a1s2d3");
            }

            // Unlike Start and Select, this uses the bound eesztEszigStart directly, with no
            // GetValue step. Single quotes in Uid and Nonce are doubled before being spliced into
            // the SQL literals, so ab'c becomes 'ab''c', and a null Uid or Nonce becomes the empty
            // literal ''. The rows matching NONCE get the response and a server-side timestamp.
            string sql = @"update EESZT_ESZIG SET "
                         + " ESZIG_RESP = '" + eesztEszigStart.Uid?.Replace("'", "''") + "'"
                         + ", ESZIG_RESP_DATUM = getdate()"
                        + " WHERE NONCE = '" + eesztEszigStart.Nonce?.Replace("'", "''") + "'";
            fe.As.ExecuteSql(sql);

            // Replies with whatever fe.As.AltMessage holds once the statement has run.
            return new JsonResult(new { Value = fe.As.AltMessage });
        }

        public IActionResult OnPostEesztReceptAdatok()
        {
            if (fe.As.GetJogok("EESZTsegedPage", true) == false)
            {
                return RedirectToPage("/Index");
            }

            string key = fe.As.GetKey();
            // The value returned by GetValue is narrowed to int for IdClass.Id and widened back to
            // decimal for the call below.
            idClass = new IdClass
            {
                Id = (int)fe.As.GetValue(idClassH.Id, key).Value
            };

            ReceptAdatok = ee.GetEesztReceptAdatok((decimal)idClass.Id, (decimal)HttpContext.Session.GetInt32("idkezelo"));

            return Partial("~/Pages/EESZT/Recept/_EesztReceptAdatok.cshtml", ReceptAdatok);
        }

        public JsonResult OnPostEesztReceptDel()
        {
            if (fe.As.GetJogok("EESZTsegedPage", true) == false)
            {
                return new JsonResult("a1s2d3");
            }

            string key = fe.As.GetKey();
            // Ertek1 and Ertek2 pass through GetValue, and .Value throws if either is null. Ertek3
            // stays a string.
            GetNNSRec = new GetNumberNumberStringRec(
                 fe.As.GetValue(GetNNSRecH.Ertek1, key).Value,
                 fe.As.GetValue(GetNNSRecH.Ertek2, key).Value,
                GetNNSRecH.Ertek3);

            decimal idEgyseg;

            idEgyseg = (decimal)HttpContext.Session.GetInt32("egyseg");

            // The arguments follow the same positional order as in OnPostEesztProcess: operator
            // from fe.As.GetKezelo(), module "REC", function "DeletePrescription", history Ertek1,
            // ExtraParam Ertek3 plus "|Hibás adat" (Ertek3 "X1" gives "X1|Hibás adat"), null
            // vizsker, the session egyseg, Close false and beteg 0.
            EesztProcessRec process = new EesztProcessRec(
            fe.As.GetKezelo(),
            "REC", 
            "DeletePrescription",
            GetNNSRec.Ertek1,
            GetNNSRec.Ertek3 + "|Hibás adat",
            null,
            idEgyseg,
            false,
            0);

            // Here the operator id comes from fe.As.GetKezelo(), not from the kezelofull session
            // record that OnPostEesztProcess uses.
            string s = ee.EesztProcess(process, idEgyseg, fe.As.GetKezelo());

            return new JsonResult(new { Value = s });
        }

    }
}
