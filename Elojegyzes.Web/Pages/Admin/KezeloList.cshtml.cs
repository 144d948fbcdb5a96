/*
 * Serves the admin page for choosing a kezelo and for editing which examinations a kezelo or an
 * egyseg is linked to. Every handler first checks the "kezelolistpage" right through
 * AdminService.GetJogok. Without that right, page handlers redirect to /Index and the JSON save
 * handlers return the string "a1s2d3". OnPostBack hands the chosen Id_kezelo to the page stored in
 * Tarolo.PageLepes. The ...ToVizsg handlers return partials for the item in ErtekId, and the
 * matching ...Save handlers post back a "text|id" string in gSr.Ertek.
 */
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using System;
using System.Collections.Generic;
using System.Security.AccessControl;

namespace Elojegyzes.Web.Pages.Admin
{
    public class KezeloListModel : PageModel
    {
        #region PriVáltozok
        private readonly UserService uService;
        private readonly AdminService ss;
        private readonly ElojegyzesService es;
        #endregion
        public KezeloListModel(UserService uService,AdminService ss, ElojegyzesService es)
        {
            this.uService = uService;
            this.ss = ss;
            this.es = es; 
        }
        #region Model változók

        [BindProperty]
        public int Id { get; set; }
        
        [BindProperty]
        public List<KezeloQueryRec> KezeloValaszt { get; set; }

        [BindProperty]
        public Decimal Id_kezelo { get; set; }

        [BindProperty]
        public string Kezelonev { get; set; }

        [BindProperty]
        public IdClass idClass { get; set; }

        [BindProperty]
        public GetStringRec gSr { get; set; }
        #endregion

        #region Combo
        private string ertek;
        [BindProperty]
        public string Ertek
        {
            get => ertek;
            set
            {
                ertek = value;
                // Binding Ertek also derives ErtekId by looking the posted text up through
                // ss.GetValue with the key from ss.GetKey, so a posted Ertek yields its id.
                ErtekId = ss.GetValue(value, ss.GetKey()).Value;
            }
        }

        [BindProperty]
        public decimal ErtekId { get; set; }
        #endregion
        #region Az adatszerkezet betöltésze
        [BindProperty]
        public string Ertek1 { get; set; }

        [BindProperty]
        public string Ertek2 { get; set; }
        [BindProperty]
        public string Ertek3 { get; set; }
        #endregion

        public IActionResult OnGet()
        {
            if (!ss.GetJogok("kezelolistpage", true))
            {
                return RedirectToPage("/Index");
            }
            KezeloValaszt = uService.KezeloValaszt();
            return Page();
        }

        public IActionResult OnPost()
        {
            if (!ss.GetJogok("kezelolistpage", true))
            {
                return RedirectToPage("/Index");
            }
            // Reloaded on POST so the rendered page has the selection list again.
            KezeloValaszt = uService.KezeloValaszt();
            return Page();
        }
        public IActionResult OnPostBack()
        {

            if (!ss.GetJogok("kezelolistpage", true))
            {
                return RedirectToPage("/Index");
            }
            // The target page is read and then cleared before validation, so it serves one
            // postback only. With none stored, the user goes to /index.
            string PPage = Tarolo.PageLepes;
            if (PPage == null)
            {
                PPage = "/index";
            }
            Tarolo.PageLepes = null;
            if (!ModelState.IsValid) { return Page(); }
            else
            {
                // Only a valid post stores the chosen kezelo in Tarolo.IdKezelo for the page it
                // redirects to.
                Tarolo.IdKezelo = Id_kezelo;

                return RedirectToPage(PPage);
            }
        }

        public IActionResult OnPostValaszt()
        {
            if (!ss.GetJogok("kezelolistpage", true))
            {
                return RedirectToPage("/Index");
            }
            return Page() ;
        }

        public IActionResult OnPostKezeloToVizsg()
        {
            if (!ss.GetJogok("kezelolistpage", true))
            {
                return RedirectToPage("/Index");
            }

            // ErtekId, derived from the posted Ertek, selects whose examinations are loaded into
            // the partial.
            var ert = es.GetOrvosELvVizsg(ErtekId);
            return Partial("~/Pages/Rendido/Naptar/_KezeloToVizsg.cshtml", ert);
        }

        public JsonResult OnPostKezeloToVizsgSave()
        {
            if (!ss.GetJogok("kezelolistpage", true))
            {
                return new JsonResult("a1s2d3"); ;
            }

            string val = "";
            val = gSr.Ertek;
            // gSr.Ertek has the form "text|id": for "abc|42" the part after the first '|' gives
            // iDkezelo 42, and the part before it gives val "abc". A missing '|' or a non-numeric
            // id ends in an exception from Substring or int.Parse.
            int iDkezelo = int.Parse(val.Substring(val.IndexOf("|") + 1));
            val = val.Substring(0, val.IndexOf("|"));
            var ert = es.SaveOrvosELvVizsg(iDkezelo, val);
           
            return new JsonResult(new
            {
                message = ert
            });

        }



        public IActionResult OnPostEgysegToVizsg()
        {
            if (!ss.GetJogok("kezelolistpage", true))
            {
                return RedirectToPage("/Index");
            }

            // The kezelo comes from the "idkezelo" session value. If that key isn't set, GetInt32
            // gives null and the cast to decimal throws.
            var ert = es.GetEgysegELvVizsg(ErtekId, (decimal)HttpContext.Session.GetInt32("idkezelo"));
            return Partial("~/Pages/Rendido/Naptar/_EgysegToVizsg.cshtml", ert);
        }

        public JsonResult OnPostEgysegToVizsgSave()
        {
            if (!ss.GetJogok("kezelolistpage", true))
            {
                return new JsonResult("a1s2d3"); ;
            }

            string val = "";
            val = gSr.Ertek;
            // Same "text|id" split as in OnPostKezeloToVizsgSave. Here the number goes to
            // SaveEgysegELvVizsg along with the session's idkezelo.
            int iD = int.Parse(val.Substring(val.IndexOf("|") + 1));
            val = val.Substring(0, val.IndexOf("|"));

            var ert = es.SaveEgysegELvVizsg(iD, val, (decimal)HttpContext.Session.GetInt32("idkezelo"));

            return new JsonResult(new
            {
                message = ert
            });

        }

    }
}
