/*
 * Backs a unit list page and its detail modal. Every handler first asks AdminService whether the
 * caller holds the egyseglistteszt right, and redirects to /Index if not. GET loads the full list
 * from ElojegyzesService.GetEgysegRendido. The two POST handlers parse the posted unit code, fetch
 * the matching records with GetEgysegId and return them in the probaModal partial.
 */
using System;
using System.Collections.Generic;
using Elojegyzes.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static Elojegyzes.Models.Model;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using Elojegyzes.Bll;

namespace Elojegyzes.Web.Pages.Admin
{
    public class EgysegListModel : PageModel
    {
        private readonly AdminService ss;

        public EgysegListModel(ElojegyzesService eloService, EloDbContext _db, AdminService ss)
        {
            EloService = eloService;
            db = _db;
            this.ss = ss;
        }

        public ElojegyzesService EloService { get; }
        public EloDbContext db { get; }

        /// <summary>
        /// Filled from the query string or route on GET as well as on POST.
        /// </summary>
        [BindProperty(SupportsGet = true)]
        public int ID_EGYSEG { get; set; }        
        public List<Proba_Esem> Proba_Esem { get; set; }

        /// <summary>
        /// Bound from posted form data; each handler then overwrites it with service results before
        /// rendering.
        /// </summary>
        [BindProperty]
        public List<EgysegRecord> EgysegRecord { get; set; }


        public IActionResult OnGet()
        {
            if (ss.GetJogok("egyseglistteszt", true) == false)
            {
                return RedirectToPage("/Index");
            }

            EgysegRecord = EloService.GetEgysegRendido();
            return Page();
        }

        public IActionResult OnPostGetDetails(string egyseg)
        {
            if (ss.GetJogok("egyseglistteszt", true) == false)
            {
                return RedirectToPage("/Index");
            }

            int EgyKod = 0;
            // int.Parse throws on a null, empty or non-numeric code, so a bad request fails here
            // before reaching the service; for example, "12" gives 12.
            EgyKod = int.Parse(egyseg);

            EgysegRecord = EloService.GetEgysegId(EgyKod);

            Egyseg1 egysegRecord = new Egyseg1
                {
                    ID_EGYSEG = 1,
                    EGYSEGNEV = "nev",
                    BELSOKOD = "belso",
                    AKTV = "a",
                    Kod ="b",
                };

            return Partial("probaModal", EgysegRecord);
        }

        public IActionResult OnPOST(string egyseg)
        {
            if (ss.GetJogok("egyseglistteszt", true) == false)
            {
                return RedirectToPage("/Index");
            }

            int EgyKod = 0;
            EgyKod = int.Parse(egyseg);

            EgysegRecord = EloService.GetEgysegId(EgyKod);

            // The new ViewDataDictionary copies the page's existing view data and sets its model
            // to the fetched list. The view is found through the Admin/probaModal path.
            return new PartialViewResult
            {
                ViewName = "Admin/probaModal",
                ViewData = new ViewDataDictionary<List<EgysegRecord>>(ViewData, EgysegRecord)
            };
        }

        public class Egyseg1
        {
            public decimal ID_EGYSEG { get; set; }
            public string EGYSEGNEV { get; set; }
            public string BELSOKOD { get; set; }
            public string AKTV { get; set; }
            public string Kod { get; set; }
        }
    }
}
