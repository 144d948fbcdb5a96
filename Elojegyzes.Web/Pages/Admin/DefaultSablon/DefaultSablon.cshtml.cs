/*
 * Serves the admin default-template page through named POST handlers and renders nothing itself on
 * GET. Every handler first checks the "defaultsablon" permission through AdminService, then reads
 * the bound encoded ids, decodes them with GetValue and the key from GetKey, and passes the plain
 * values to DefaultSablonService. Read handlers return partial HTML views and save or delete
 * handlers return JSON. The handlers share no state beyond the bound properties, which each
 * request fills anew.
 */
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Newtonsoft.Json;

namespace Elojegyzes.Web.Pages.Admin.DefaultSablon
{
    /// <summary>
    /// BindProperties binds every public property on POST as well as GET, so the encoded "H"
    /// records are filled from the request before any handler body runs.
    /// </summary>
    [BindProperties]
    public class DefaultSablonModel : PageModel
    {
        private readonly DefaultSablonService ds;
        private readonly AdminService As;
        public DefaultSablonModel(DefaultSablonService ds, AdminService As)
        {
            this.ds = ds;
            this.As = As;
        }


        /// <summary>
        /// Each pair has an encoded variant, which arrives from the client, and a plain variant,
        /// which the handlers build from the decoded values.
        /// </summary>
        public IdClass idClass { get; set; }
        public IdClassH idClassH { get; set; }

        public GetNumberTwoRec getNumberTwoRec { get; set; }
        public GetNumberTwoRecH getNumberTwoRecH { get; set; }

        public GetNumberThreeRec get3NRec { get; set; }
        public GetNumberThreeRecH get3NRecH { get; set; }


        /// <summary>
        /// Empty, so a GET renders only the page shell and the lists are fetched later through the
        /// post handlers below.
        /// </summary>
        public void OnGet()
        {
        }
        public IActionResult OnPostEloVizsgSablonList()
        {
            // When permission is denied, the handlers that return partial views redirect to
            // /Index.
            if(!As.GetJogok(["defaultsablon"], true)) return RedirectToPage("/Index");

            // Reading .Value assumes the decode produced a value, and the result is cast to int
            // before it reaches the service.
            idClass = new IdClass { Id = (int)As.GetValue(idClassH.Id, As.GetKey()).Value };
            var itemsEloVizsSabList = ds.GetEloVizsgSablonList(idClass.Id.Value);
            return Partial("~/Pages/Admin/DefaultSablon/_EloVizsgSablon.cshtml", itemsEloVizsSabList);
        }
        public IActionResult OnPostGetEloVizsRovatTetel()
        {
            if (!As.GetJogok(["defaultsablon"], true)) return RedirectToPage("/Index");
            // The key is fetched once and reused for both decodes in this request.
            var key = As.GetKey();
            getNumberTwoRec = new GetNumberTwoRec(As.GetValue(getNumberTwoRecH.Ertek1, key), As.GetValue(getNumberTwoRecH.Ertek2, key));
            var itemsEloVizsRovTetList = ds.GetEloVizsRovatTetel(getNumberTwoRec.Ertek1.Value, getNumberTwoRec.Ertek2.Value);
            return Partial("~/Pages/Admin/DefaultSablon/_EloVizsRovatTetel.cshtml", itemsEloVizsRovTetList);
        }

        public IActionResult OnPostGetEloVizsBNOTetel()
        {
            if (!As.GetJogok(["defaultsablon"], true)) return RedirectToPage("/Index");
            var key = As.GetKey();
            getNumberTwoRec = new GetNumberTwoRec(As.GetValue(getNumberTwoRecH.Ertek1, key), As.GetValue(getNumberTwoRecH.Ertek2, key));
            var items = ds.getBNOList(getNumberTwoRec.Ertek1.Value, getNumberTwoRec.Ertek2.Value);
            // Reuses a diagnosis partial from another page area, fed with this template's items.
            return Partial("~/Pages/FESZ/Esemenyek/BNO/_DiagnozisAct.cshtml", items);
        }
        /// <summary>
        /// Makes no service call and always renders the earlier-diagnoses partial with an empty
        /// list.
        /// </summary>
        public IActionResult OnPostGetEloVizsBNOTetel1()
        {
            if (!As.GetJogok(["defaultsablon"], true)) return RedirectToPage("/Index");
            var items = new List<DiagnozisKorabbiRec>();
            return Partial("~/Pages/FESZ/Esemenyek/BNO/_DiagnozisKorabbi.cshtml", items);
        }

        /// <summary>
        /// The body is a JSON string holding comma-separated objects without brackets.
        /// </summary>
        public JsonResult OnPostRovatTetelSave([FromBody] string e)
        {
            // JSON handlers answer a denied permission with this fixed string instead of a
            // redirect, so callers get a bare string, not the HandlerResult wrapper.
            if (!As.GetJogok(["defaultsablon"], true)) return new JsonResult("a1s2d3");
            var key = As.GetKey();
            // Wrapping the text in brackets turns it into a JSON array, so `{..},{..}`
            // deserializes to a two-item list.
            var item = JsonConvert.DeserializeObject<List<EloVizsRovatTetelSaveH>>("["+ e + "]");
            // Szoveg is passed through unchanged, while idleiras, vizsgid, egyseg and id are each
            // decoded with the same key.
            var items = item.Select(x => new EloVizsRovatTetelSave(x.Szoveg, As.GetValue(x.idleiras, key), As.GetValue(x.vizsgid, key), As.GetValue(x.egyseg, key), As.GetValue(x.id, key))).ToList();
            string s = ds.GetEloVizsRovatTetelSave(items);
            // The service's string reply is wrapped in HandlerResult, unlike the bare string sent
            // on denial.
            return new JsonResult(new HandlerResult<string>(s));
        }
        public JsonResult OnPostBnoTetelSave()
        {
            if (!As.GetJogok(["defaultsablon"], true)) return new JsonResult("a1s2d3");
            var key = As.GetKey();
            // The three decoded values travel to the service as one record.
            get3NRec = new GetNumberThreeRec(As.GetValue(get3NRecH.Ertek1, key), As.GetValue(get3NRecH.Ertek2, key), As.GetValue(get3NRecH.Ertek3, key));
            var items = ds.GetEloVizsBNOTetelSave(get3NRec);
            return new JsonResult(new HandlerResult<string>(items));
        }
        public JsonResult OnPostBnoTetelDel()
        {
            if (!As.GetJogok(["defaultsablon"], true)) return new JsonResult("a1s2d3");
            var key = As.GetKey();
            // Decodes exactly as the save handler does and differs only in the service call.
            get3NRec = new GetNumberThreeRec(As.GetValue(get3NRecH.Ertek1, key), As.GetValue(get3NRecH.Ertek2, key), As.GetValue(get3NRecH.Ertek3, key));
            var items = ds.GetEloVizsBNOTetelDel(get3NRec);
            return new JsonResult(new HandlerResult<string>(items));
        }

        public IActionResult OnPostGetEloVizsBeavTetel()
        {
            // Same flow as the diagnosis list, but for the intervention list and its partial.
            if (!As.GetJogok(["defaultsablon"], true)) return RedirectToPage("/Index");
            var key = As.GetKey();
            getNumberTwoRec = new GetNumberTwoRec(As.GetValue(getNumberTwoRecH.Ertek1, key), As.GetValue(getNumberTwoRecH.Ertek2, key));
            var items = ds.GetBeavList(getNumberTwoRec.Ertek1.Value, getNumberTwoRec.Ertek2.Value);
            return Partial("~/Pages/FESZ/Esemenyek/OENO/_BeavatkAct.cshtml", items);
        }

        public JsonResult OnPostBeavTetelSave()
        {
            if (!As.GetJogok(["defaultsablon"], true)) return new JsonResult("a1s2d3");
            var key = As.GetKey();
            // Mirrors the diagnosis save handler, but targets the intervention items.
            get3NRec = new GetNumberThreeRec(As.GetValue(get3NRecH.Ertek1, key), As.GetValue(get3NRecH.Ertek2, key), As.GetValue(get3NRecH.Ertek3, key));
            var items = ds.GetEloVizsBeavTetelSave(get3NRec);
            return new JsonResult(new HandlerResult<string>(items));
        }
        public JsonResult OnPostBeavTetelDel()
        {
            if (!As.GetJogok(["defaultsablon"], true)) return new JsonResult("a1s2d3");
            var key = As.GetKey();
            // Deletes an intervention item using the same three-value decode as the save handler.
            get3NRec = new GetNumberThreeRec(As.GetValue(get3NRecH.Ertek1, key), As.GetValue(get3NRecH.Ertek2, key), As.GetValue(get3NRecH.Ertek3, key));
            var items = ds.GetEloVizsBeavTetelDel(get3NRec);
            return new JsonResult(new HandlerResult<string>(items));
        }
    }
}
