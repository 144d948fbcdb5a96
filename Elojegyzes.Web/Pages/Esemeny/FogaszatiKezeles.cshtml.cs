/*
 * A Razor page model for viewing and editing the intervention rows (getFog) recorded under one id.
 * Each handler first checks the "FogaszatiKezeles" permission through fe.As.GetJogok and redirects
 * to /Index when it is denied. It then calls an ElojegyzesService method to change data, reloads
 * getFog with GetFogBeavatk and rebuilds the TerkatDD dropdown before returning the same page.
 * fogTerkat is built from GetTerkat only when it was not bound from the form, so getFog must be
 * loaded first.
 */
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.RazorPages;
using System;
using System.Collections.Generic;
using System.Linq;
using static System.Net.Mime.MediaTypeNames;

namespace Elojegyzes.Web.Pages.Esemeny
{
    public class FogaszatiKezelesModel : PageModel
    {
        private readonly ElojegyzesService eService;
        private readonly EloDbContext db;
        private readonly FESZService fe;
        public FogaszatiKezelesModel(ElojegyzesService eService, EloDbContext Db, FESZService fe) { this.eService = eService; db = Db; this.fe = fe; }

        [BindProperty]
        public List<GetFogBeavatkRec> getFog { get; set; }

        [BindProperty(SupportsGet = true)]
        public int Id { get; set; }

        public List<SelectListItem> TerkatDD { get; set; }

        [BindProperty]
        public string TeritesiKat { get; set; }

        [BindProperty]
        public FogTerkat fogTerkat { get; set; }

        [BindProperty]
        public int IdBNO { get; set; }

        [BindProperty]
        public bool Alap { get; set; }

        [BindProperty]
        public int Id_BeavFog { get; set; }

        [BindProperty]
        public int Kerdes { get; set; }

        [BindProperty]
        public int Getrow { get; set; }

        [BindProperty]
        public int Temp_Id { get; set; }

        [BindProperty]
        public string NoScroll { get; set; }

        [BindProperty]
        public int Edit { get; set; }

        [BindProperty]
        public string Szoveg { get; set; }

        [BindProperty]
        public string Lezarva { get; set; }


        public IActionResult OnGet(int id)
        {
            if (!fe.As.GetJogok("FogaszatiKezeles", true)) return RedirectToPage("/Index");
            Id = id;
            getFog = eService.GetFogBeavatk(id);
            TerkatDD = TkatDD();
            // On GET, fogTerkat is not model-bound because its BindProperty lacks SupportsGet, so
            // it is always built here from the loaded rows.
            if (fogTerkat == null) fogTerkat = new FogTerkat(GetTerkat());
            return Page();
        }

        /// <summary>
        /// Returns the Fi_Fogterkat of the first row that has one, or "01" when getFog is empty or
        /// no row has a value; getFog must already be loaded.
        /// </summary>
        public string GetTerkat()
        {
            string te = "01";
            foreach (var f in getFog)
            {
                if (f.Fi_Fogterkat != null)
                {                    
                    te = f.Fi_Fogterkat;
                    break;
                }
            }
            return te;
        }

        public IActionResult OnPostBack(decimal bno, int beavfog, int hist)
        {
            if (!fe.As.GetJogok("FogaszatiKezeles", true)) return RedirectToPage("/Index");
            // A zero beavfog argument falls back to the posted Id_BeavFog field.
            if (beavfog == 0) beavfog = Id_BeavFog;
            // The decimal bno is cast to int, which drops the fraction, so 12.7 becomes 12.
            eService.FogBnoToltes((int)bno, Alap, beavfog, hist);
            // Id takes the hist value so that the reload below and the rendered page use that
            // record's rows.
            Id = hist;
            getFog = eService.GetFogBeavatk(Id);
            TerkatDD = TkatDD();
            
            if (fogTerkat == null) fogTerkat = new FogTerkat(GetTerkat());
            return Page();
        }

        /// <summary>
        /// The Id parameter hides the property here; fogTerkat has to arrive in the posted form
        /// because its Kod is read without a null check.
        /// </summary>
        public IActionResult OnPostTerkat(int Id)
        {
            if (!fe.As.GetJogok("FogaszatiKezeles", true)) return RedirectToPage("/Index");
            eService.FogBnoTerkat(Id, fogTerkat.Kod);
            getFog = eService.GetFogBeavatk(Id);
            TerkatDD = TkatDD();
            return Page();
        }

        public IActionResult OnPost(int id)
        {
            if (!fe.As.GetJogok("FogaszatiKezeles", true)) return RedirectToPage("/Index");
            // Kerdes set to 1 asks for deletion: it is reset to 0, and the row Id_BeavFog is
            // removed only when that id is positive. Any other value only reloads the page.
            if (Kerdes == 1)
            {
                Kerdes = 0;

                 if (Id_BeavFog > 0)
                {
                    eService.DeleteFogBeavatkSingle(Id_BeavFog);
                }
            }
            Id = id;            
            getFog = eService.GetFogBeavatk(id);
            TerkatDD = TkatDD();

            if (fogTerkat == null) fogTerkat = new FogTerkat(GetTerkat());
            return Page();
        }

        public IActionResult OnPostTorles(int id)
        {
            if (!fe.As.GetJogok("FogaszatiKezeles", true)) return RedirectToPage("/Index");
            return Page();
        }

        /// <summary>
        /// Counts the loaded rows whose Fogszam equals szam exactly, giving 0 when none match.
        /// </summary>
        public int GetFogszam(string szam)
        {
            var da = getFog.Where(t => t.Fogszam == szam).ToList();
            return da.Count;
        }

        public IActionResult OnPostSzerk(string szoveg)
        {
            if (!fe.As.GetJogok("FogaszatiKezeles", true)) return RedirectToPage("/Index");
            eService.SaveFogMegj(Id_BeavFog, szoveg);
            // The reload uses the Id property bound from the request, not any handler parameter.
            getFog = eService.GetFogBeavatk(Id);
            TerkatDD = TkatDD();
            return Page();
        }

        /// <summary>
        /// Lists only codes with ARCHIV "N" as "KOD - NEV" text, for example "01 - name", sorted by
        /// that text. An empty entry is placed first so that no code is preselected.
        /// </summary>
        public List<SelectListItem> TkatDD()
        {
            var f = db._FOGTERKAT.Where(t => t.ARCHIV=="N").Select(t => new { Kod = t.KOD, Nev = t.KOD + " - " + t.NEV }).ToList();

            var list = new List<SelectListItem>(f.Select(t => new SelectListItem { Value = t.Kod, Text = t.Nev }).OrderBy(t => t.Text));
            list.Insert(0, new SelectListItem { Value = "", Text = "" });
            return list;             
        }
    }
}
