/*
 * Serves family-anamnesis records: a posted number loads them into a partial view, posted records
 * are saved with the service's error text returned as JSON, and plain GETs redirect to the index
 * page.
 */
using Elojegyzes.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace Elojegyzes.Web.Pages.EESZT.EHR.eCsaladiAnam
{
    /// <summary>
    /// BindProperties fills both properties from every POST, so each handler reads its input from
    /// them rather than from parameters.
    /// </summary>
    [BindProperties]
    public class FoglEuEHRModel(EESZTService es) : PageModel
    {
        public GetNumberRec numberRec { get; set; }
        public List<ECsaladiAnamnezisRec> eCsaladiAnamnezis { get; set; }

        public IActionResult OnGet()
        {
            return RedirectToPage("/Index");
        }

        public PartialViewResult OnPostCsaladiAnamLoad()
        {
            eCsaladiAnamnezis = es.CsaladiAnamLoad(numberRec.Ertek.Value);

            return Partial("~/Pages/EESZT/EHR/FoglEuEHR/_ECsaladiAnam.cshtml", eCsaladiAnamnezis);
        }

        public JsonResult OnPostCsaladiAnamSave()
        {
            string hiba = es.CsaladiAnamSave(eCsaladiAnamnezis);

            return new JsonResult(new { hiba });
        }
    }
}
