/*
 * Serves an admin page over a chain of related records: employers, their sites, the sites' plants
 * and job roles, and below those exposures, protective equipment, measurements and plant
 * walkthroughs, all read and written through SzotarService. Every handler first runs the same
 * rights check through fe.As.GetJogok; handlers that return pages or partials redirect to /Index
 * on failure, and JSON handlers return a fixed string. List, edit and create handlers fill one
 * bound property and render a partial view with it as the model, and create handlers pass null.
 * Save handlers pass a bound record to a Save method and wrap the string result in HandlerResult.
 * The "empty" checks report whether a list has rows, and ids arrive either as bound decimals or as
 * strings decoded through fe.As.GetValue with fe.As.GetKey().
 */
using ClosedXML.Excel;
using Elojegyzes.Models;
using static Elojegyzes.Models.SzotarModel;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using System.Data.Common;

namespace Elojegyzes.Web.Pages.Admin
{
    /// <summary>
    /// All public properties are bound from the request on every handler, POST included, so each
    /// record and id a handler reads must be posted by the client in that same request. A new
    /// instance is made per request, so nothing set here carries over to the next call.
    /// </summary>
    [BindProperties]
    public class MunkaadoModel : PageModel
    {
        /// <summary>
        /// Provides every list, single-record and save call the handlers make.
        /// </summary>
        private readonly SzotarService se;
        /// <summary>
        /// Only its As member is used: GetJogok for the rights check, and GetKey with GetValue to
        /// turn posted strings into decimal ids.
        /// </summary>
        private readonly FESZService fe;
        /// <summary>
        /// Backing field for Ertek; its setter also fills ErtekId.
        /// </summary>
        private string ertek;
        public MunkaadoModel(SzotarService se, FESZService fe)
        {
            this.se = se;
            this.fe = fe;
        }
        /// <summary>
        /// These ids keep the decimal default of 0 when a request does not post them. Each handler
        /// reads only the one or two that its service call needs.
        /// </summary>
        public decimal Id { get; set; }
        public decimal Id_telep {  get; set; }
        public decimal Id_munkakor { get; set; }
        public decimal Id_munkaado { get; set; }
        public decimal Id_uzem { get; set; }
        public decimal Id_vedfelsz { get; set; }
        public decimal Id_exp { get; set; }
        public decimal Id_mkkormeres { get; set; }
        /// <summary>
        /// Read by the two protective-equipment create handlers to choose a partial: "uzem" or
        /// "mkkor". Any other value, including an unposted one, makes them return null.
        /// </summary>
        public string KeresHelye { get; set; }
        /// <summary>
        /// The record properties are both bound input for the save handlers and the model passed to
        /// the partials.
        /// </summary>
        public List<MunkaadoRec> Munkaadok { get; set; }
        public MunkaadoCreateRec MunkaadoCreate { get; set; }
        public List<MunkaadoTelepRecord> Telephelyek { get; set; }
        public MunkaadoTelepRecord TelepEditRec { get; set; }
        public List<TelepUzemRec> Uzemek { get; set; }
        public List<TelepMunkakorRec> Munkakorok { get; set; }
        public TelepMunkakorRec Munkakor { get; set; }
        public TelepUzemRec TelepUzem { get; set; }
        public ExpozicioRec ExpozicioRec { get; set; }
        public List<ExpozicioRec> ExpozicioList { get; set; }
        public List<VedofelszRec> VedofelszList { get; set; }
        public VedofelszRec Vedofelsz { get; set; }
        public List<MeresRec> Meresek { get; set; }
        public MeresRec Meres { get; set; }
        public List<UzemBejarRec> UzemBejarList {  get; set; }
        public UzemBejarRec UzemBejar { get; set; } 
        /// <summary>
        /// When binding sets this string, it is decoded at once into ErtekId, so handlers read
        /// ErtekId and never parse Ertek themselves.
        /// </summary>
        public string Ertek
        {
            get
            {
                return ertek;
            }
            set
            {
                ertek = value;
                // The decode uses a key fetched from fe.As on each set, and .Value is taken from
                // GetValue's result. The constructor has already assigned fe before binding runs,
                // which this line depends on.
                ErtekId = fe.As.GetValue(value, fe.As.GetKey()).Value;
            }
        }
        /// <summary>
        /// Also a bound property in its own right, so a posted ErtekId field can set it without
        /// going through Ertek.
        /// </summary>
        public decimal ErtekId { get; set; }
        /// <summary>
        /// Ertek1 and Ertek2 are decoded inside the handlers that use them, and their meaning
        /// differs per handler. In OnPostIsMunkakorListEmpty they are the first and second ids for
        /// GetTelepMunkakorok. In OnPostIsVedofListEmpty, Ertek1 is the job-role id and Ertek2 the
        /// plant id.
        /// </summary>
        public string Ertek1 { get; set; }
        public string Ertek2 { get; set; }
        public string Ertek3 { get; set; }
        public string Ertek4 { get; set; }

        /// <summary>
        /// Loads no data; lists are fetched afterwards through the POST partial handlers.
        /// </summary>
        public IActionResult OnGet()
        {
            // The same two permission names are checked in every handler of this class.
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            return Page();
        }

        /// <summary>
        /// Does the same as OnGet for a plain POST without a handler name.
        /// </summary>
        public IActionResult OnPost()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            return Page();
        }
        #region autocomplete
        public JsonResult OnPostListTelephelyek()
        {
            // JSON handlers cannot redirect, so a failed rights check returns this fixed string
            // instead of a HandlerResult-wrapped result. The client has to tell the two shapes apart.
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return new JsonResult("a1s2d3");
            var list = se.GetMunkTelep(ErtekId);
            // Only the emptiness of the list is sent, never its rows. For example, three sites
            // give "" and none give "Nincs record". The other Is…Empty handlers follow this same
            // pattern.
            var ret = list.Count > 0 ? "" : "Nincs record";
            return new JsonResult(new HandlerResult<string>(ret));
        }
        public JsonResult OnPostIsUzemListEmpty()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return new JsonResult("a1s2d3");
            // The id comes from Ertek through ErtekId.
            var list = se.GetTelepUzemek(ErtekId);
            var ret = list.Count>0?"":"Nincs record";
            return new JsonResult(new HandlerResult<string>(ret));
        }
        public JsonResult OnPostIsMunkakorListEmpty()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return new JsonResult("a1s2d3");
            // The key is fetched once and reused for both decodes below.
            var AsKey=fe.As.GetKey();
            // Ertek1 goes first and Ertek2 second, in the same order as Id_munkaado and Id_uzem in
            // OnPostTelepMunkakorok.
            var list=se.GetTelepMunkakorok(fe.As.GetValue(Ertek1,AsKey).Value, fe.As.GetValue(Ertek2, AsKey).Value);
            var ret= list.Count>0?"":"Nincs record";
            return new JsonResult(new HandlerResult<string>(ret));
        }
        public JsonResult OnPostIsMunkakorMeresListEmpty()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return new JsonResult("a1s2d3");
            var list = se.GetMunkakorMeresek(ErtekId);
            var ret = list.Count > 0 ? "" : "Nincs record";
            return new JsonResult(new HandlerResult<string>(ret));
        }
        public JsonResult OnPostIsUzemExpListEmpty()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return new JsonResult("a1s2d3");
            // Uses the bound Id_uzem directly rather than a decoded Ertek value.
            var list = se.GetUzemExpk(Id_uzem);
            var ret = list.Count > 0 ? "" : "Nincs record";
            return new JsonResult(new HandlerResult<string>(ret));
        }
        public JsonResult OnPostIsVedofListEmpty()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return new JsonResult("a1s2d3");
            var AsKey = fe.As.GetKey();
            var munkkorId = fe.As.GetValue(Ertek1, AsKey).Value;
            var uzemId = fe.As.GetValue(Ertek2, AsKey).Value;
            // Decoded ids are written into the bound properties, but they last only for this
            // request.
            Id_uzem = uzemId;
            Id_munkakor = munkkorId;
            // A nonzero plant id takes priority. For example, if Ertek2 decodes to 5, plant 5 is
            // queried whatever Ertek1 holds; if Ertek2 decodes to 0 and Ertek1 to 7, job role 7 is
            // queried. fiid equals Id_uzem in the only branch that reads it.
            var fiid = Id_uzem!=0?Id_uzem:Id_munkakor;
            List<VedofelszRec> list;
            if (Id_uzem != 0)
            {
                list = se.GetVedofelszekByFi_Uzem(fiid);
            }
            else
            {
                list = se.GetVedofelszekByFi_munkakor(Id_munkakor);
            }
           
            var ret = list.Count > 0 ? "" : "Nincs record";
            return new JsonResult(new HandlerResult<string>(ret));
        }
        public JsonResult OnPostIsUzembejarListEmpty()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return new JsonResult("a1s2d3");
            var list = se.GetUzemBejarasok(ErtekId);
            var ret = list.Count > 0 ? "" : "Nincs record";
            return new JsonResult(new HandlerResult<string>(ret));
        }
        #endregion

        #region partial

        //munkaado
        public IActionResult OnPostGetMunkaadok()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            // List handlers put the fetched list into the bound property and pass it on as the
            // partial's model.
            Munkaadok = se.GetMunkaadok();
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_MunkaadoList.cshtml", Munkaadok);
        }
        public IActionResult OnPostCreateMunkaado()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            // Renders the form with whatever MunkaadoCreate holds after binding, and makes no
            // service call.
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_MunkaadoCreate.cshtml", MunkaadoCreate);
        }
        public IActionResult OnPostEditMunkaado()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            // Edit reuses the create partial and fills it with the record loaded for the decoded
            // Ertek id.
            MunkaadoCreate = se.GetMunkaado(ErtekId);
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_MunkaadoCreate.cshtml", MunkaadoCreate);
        }
        public JsonResult OnPostSavemunkaado()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return new JsonResult("a1s2d3");
            // The record is copied with Id_munkaado replaced by the id decoded from Ertek, so any
            // posted Id_munkaado inside the record is overridden. MunkaadoCreate must be bound,
            // because `with` on a null record throws.
            MunkaadoCreate = MunkaadoCreate with { Id_munkaado = ErtekId };
            // A null result from the save becomes an empty string, so HandlerResult never wraps null. What a
            // non-empty string means is up to the client.
            string ret = se.SaveMunkaado(MunkaadoCreate) ?? "";
            return new JsonResult(new HandlerResult<string>(ret));
        }
        //munkaado telephelyek
        public IActionResult OnPostTelephelyek()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            // Here the site list is keyed by the plain bound Id, not by ErtekId as in
            // OnPostListTelephelyek.
            Telephelyek = se.GetMunkTelep(Id);
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_MunkaadoTelepekList.cshtml", Telephelyek);
        }
        public IActionResult OnPostTelepLetrehoz()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            // Create and edit share one partial: create passes null, and edit passes the loaded
            // record.
            TelepEditRec = null;
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_MunkaadoTelepEdit.cshtml", TelepEditRec);
        }
        public IActionResult OnPostTelepEdit()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            TelepEditRec = se.GetMunkTelepOne(Id_telep);
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_MunkaadoTelepEdit.cshtml", TelepEditRec);
        }
        public JsonResult OnPostTelepSave()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return new JsonResult("a1s2d3");
            // The bound record goes to the service as posted, so the ids inside it come from the
            // form. The other save handlers below work the same way.
            string ret = se.SaveTelep(TelepEditRec) ?? "";
            return new JsonResult(new HandlerResult<string>(ret));
        }
        //telephely munkakorok
        public IActionResult OnPostTelepMunkakorok()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            // Needs both Id_munkaado and Id_uzem posted; either one left out is bound as 0.
            Munkakorok = se.GetTelepMunkakorok(Id_munkaado, Id_uzem);
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_TelepMunkakorok.cshtml", Munkakorok);
        }
        public IActionResult OnPostMunkakorEdit()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            Munkakor = se.GetTelepMunkakor(Id_munkakor);
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_MunkakorEdit.cshtml", Munkakor);
        }
        public IActionResult OnPostMunkakorCreate()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            Munkakor = null;
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_MunkakorEdit.cshtml", Munkakor);
        }
        public JsonResult OnPostSaveMunkakor()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return new JsonResult("a1s2d3");
            string ret = se.SaveMunkakor(Munkakor) ?? "";
            return new JsonResult(new HandlerResult<string>(ret));
        }
        //telephelyek üzemei
        public IActionResult OnPostTelepUzemek()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            Uzemek = se.GetTelepUzemek(Id_telep);
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_TelepUzemekList.cshtml", Uzemek);
        }
        public IActionResult OnPostUzemLetrehoz()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            // The value is null, so this behaves like the other create handlers.
            TelepUzemRec? uzem = null!;
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_MunkaadoUzemEdit.cshtml", uzem);
        }
        public IActionResult OnPostUzemEdit()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            // The plant is looked up by both its own id and its site id.
            var uzem = se.GetUzem(Id_uzem, Id_telep);
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_MunkaadoUzemEdit.cshtml", uzem);
        }
        public JsonResult OnPostSaveUzem()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return new JsonResult("a1s2d3");
            string ret = se.SaveUzem(TelepUzem) ?? "";
            return new JsonResult(new HandlerResult<string>(ret));
        }
        //uzemek expozíciói
        public IActionResult OnPostUzemExpList()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            ExpozicioList = se.GetUzemExpk(Id_uzem);
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_UzemExpozicioList.cshtml", ExpozicioList);
        }
        public IActionResult OnPostExpozicioEdit()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            // The exposure is looked up by its id together with the plant id.
            ExpozicioRec = se.GetUzemExp(Id_exp, Id_uzem);
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_ExpozicioEdit.cshtml", ExpozicioRec);
        }
        public IActionResult OnPostExpozicioCreate()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            ExpozicioRec = null;
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_ExpozicioEdit.cshtml", ExpozicioRec);
        }
        public JsonResult OnPostExpozicioMentes()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return new JsonResult("a1s2d3");
            string ret = se.SaveExpozicio(ExpozicioRec) ?? "";
            return new JsonResult(new HandlerResult<string>(ret));
        }
        //uzemek védőfelszerelései
        public IActionResult OnPostUzemVedFelszList()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");

            // The same list call is used by OnPostIsVedofListEmpty when a plant id is given.
            VedofelszList = se.GetVedofelszekByFi_Uzem(Id_uzem);

            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_UzemVedFelszList.cshtml", VedofelszList);
        }
        public IActionResult OnPostFelszEdit()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            Vedofelsz = se.GetVedofelszByFi_Uzem(Id_vedfelsz, Id_uzem);
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_UzemVedFelszEdit.cshtml", Vedofelsz);
        }
        public IActionResult OnPostFelszCreate()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            Vedofelsz = null;
            // The same create action serves plant and job-role equipment; KeresHelye picks the
            // form.
            if (KeresHelye == "uzem")
                return Partial("~/Pages/Szotarak/FESZ/Munkaado/_UzemVedFelszEdit.cshtml", Vedofelsz);

            if (KeresHelye == "mkkor")
                return Partial("~/Pages/Szotarak/FESZ/Munkaado/_MkkorVedFelszEdit.cshtml", Vedofelsz);
            // Reached only when KeresHelye is neither value; no partial is rendered.
            return null;
        }
        public JsonResult OnPostVedoFelszMentes()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return new JsonResult("a1s2d3");
            string ret = se.SaveVedofelsz(Vedofelsz) ?? "";
            return new JsonResult(new HandlerResult<string>(ret));
        }
        //uzemek méréseinek listája
        public IActionResult OnPostUzemMeresList()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            Meresek = se.GetUzemMeresekByFi_Uzem(Id_uzem);
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_UzemMeresekList.cshtml", Meresek);
        }
        public IActionResult OnPostUzemMeresEdit()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            // Only the plant id is passed, unlike the other edit handlers, which also send the
            // record's own id.
            Meres = se.GetUzemMeresByFi_Uzem(Id_uzem);

            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_UzemMeresekEdit.cshtml", Meres);
        }
        public IActionResult OnPostUzemMeresCreate()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            Meres = null;
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_UzemMeresekEdit.cshtml", Meres);
        }
        //munkakör mérések listája
        public IActionResult OnPostMunkakorMeresList()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            Meresek = se.GetMeresekByFi_Munkakor(Id_munkakor);
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_MunkakorMeresekList.cshtml", Meresek);
        }
        public IActionResult OnPostMunkakorMeresEdit()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");

            // Looks up by Id_mkkormeres alone. It renders the same _UzemMeresekCreate partial as
            // OnPostMunkakorMeresCreate, while plant measurements use _UzemMeresekEdit.
            Meres = se.GetMeresByFi_Munkakor(Id_mkkormeres);

            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_UzemMeresekCreate.cshtml", Meres);
        }
        public IActionResult OnPostMunkakorMeresCreate()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            Meres = null;
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_UzemMeresekCreate.cshtml", Meres);
        }
        public JsonResult OnPostMunkakorMeresSave()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return new JsonResult("a1s2d3");
            // This is the only measurement save handler, and it saves the bound Meres.
            string ret = se.SaveMunkakorMeres(Meres) ?? "";
            return new JsonResult(new HandlerResult<string>(ret));
        }
        //munkkörök védőfelszerelései
        public IActionResult OnPostMkVedfelszList()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");

            VedofelszList = se.GetVedofelszekByFi_munkakor(Id_munkakor);

            // Job-role equipment reuses the plant equipment list partial; only the query differs.
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_UzemVedFelszList.cshtml", VedofelszList);
        }
        public IActionResult OnPostMkVedFelszEdit()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");

            Vedofelsz = se.GetVedofelszByFi_munkakor(Id_vedfelsz, Id_munkakor);
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_MkkorVedFelszEdit.cshtml", Vedofelsz);
        }
        public IActionResult OnPostMkVedFelszCreate()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            // Does exactly what OnPostFelszCreate does, including the null return for an unknown
            // KeresHelye.
            Vedofelsz = null;
            if (KeresHelye == "uzem")
                return Partial("~/Pages/Szotarak/FESZ/Munkaado/_UzemVedFelszEdit.cshtml", Vedofelsz);

            if (KeresHelye == "mkkor")
                return Partial("~/Pages/Szotarak/FESZ/Munkaado/_MkkorVedFelszEdit.cshtml", Vedofelsz);
            return null;
        }
        //üzemek bejárásainak listája
        public IActionResult OnPostUzemBejarasList()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            UzemBejarList = se.GetUzemBejarasok(Id_uzem);
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_UzemBejarList.cshtml", UzemBejarList);
        }
        public IActionResult OnPostUzemBejarasEdit()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            // The walkthrough is fetched by plant id alone, as in OnPostUzemMeresEdit.
            UzemBejar = se.GetUzemBejaras(Id_uzem);
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_UzemBejarEdit.cshtml", UzemBejar);
        }
        public IActionResult OnPostUzemBejarasCreate()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            UzemBejar = null ;
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_UzemBejarEdit.cshtml", UzemBejar);
        }
        public JsonResult OnPostBejarasMent()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return new JsonResult("a1s2d3");
            string ret = se.SaveUzemBejar(UzemBejar) ?? "";
            return new JsonResult(new HandlerResult<string>(ret));
        }
        //munkakör leírás megnyitás
        public IActionResult OnPostMkorLeirEdit()
        {
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return RedirectToPage("/Index");
            // The partial receives an empty string as its model, and no data is loaded.
            var path = "";
            return Partial("~/Pages/Szotarak/FESZ/Munkaado/_MunkakorLeirasEdit.cshtml", path);
        }
        #endregion
        //Azonosító keresése
        public JsonResult OnPostAzonosito()
        {
            // Reads no bound input.
            if (!fe.As.GetJogok(new[] { "MunkaadoPage", "MunkaadoSzotar" })) return new JsonResult("a1s2d3");
            // The string comes from SetFeAzonosito and is wrapped in HandlerResult the same way as the save
            // results.
            string ret = se.SetFeAzonosito();
            // Unlike the save handlers, there is no ?? "" here, so whatever SetFeAzonosito
            // returns, null included, is wrapped as is.
            return new JsonResult(new HandlerResult<string>(ret));
        }
    }
}
