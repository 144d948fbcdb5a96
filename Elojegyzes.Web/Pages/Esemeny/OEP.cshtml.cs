/*
 * Razor page model for viewing and saving a record of type FogOEPRec that belongs to one history
 * entry, keyed by the bound Id. Every handler first checks the "fogOep" right through
 * fe.As.GetJogok and sends the user to /Index if it fails. OnPostAsync loads the record through
 * Toltes, and the lookup handlers fill getBekorv or getBekuldo from SzotarService. OnPostMentes
 * passes the bound values to eService.SaveFogOEP, then redirects to the FogaszatiKezeles page with
 * the same id. Between posts, state travels only through the [BindProperty] values that come back
 * with the form.
 */
using Elojegyzes.Bll;
using Elojegyzes.Data;
using static Elojegyzes.Models.Model;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.RateLimiting;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query.Internal;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace Elojegyzes.Web.Pages.Esemeny
{
    public partial class OEPModel : PageModel  
    {
        private readonly ElojegyzesService eService;
        private readonly UserService uService;
        private readonly SzotarService sService;
        private readonly FESZService fe;
        public OEPModel( ElojegyzesService eService, UserService uService, EloDbContext Db, SzotarService sService, FESZService fe)
        {
            this.eService = eService;
            this.uService = uService;
            this.Db = Db;
            this.sService = sService;
            this.fe = fe;
        }
        public EloDbContext Db { get; }
        [BindProperty]
        public decimal Id { get; set; }
        [BindProperty]
        public FogOEPRec fogOEP { get; set; }
        [BindProperty]
        public FogOEPRec fogOEP_temp { get; set; }
        [BindProperty]
        public FogOEPRec fogOEP_doki { get; set; }
        [BindProperty]
        public int Kezeloorvos { get; set; }
        // The lookup results of this request (OnPostBekorvkod / OnPostBekkod) for the page to list.
        public IReadOnlyCollection<Tarolo.GetBekorvRec> getBekorv { get; set; }
        public IReadOnlyCollection<Tarolo.GetBekuldoRec> getBekuldo { get; set; }

        /// <summary>
        /// Builds a new two-item list on every read, with the value "N" for Nem and "I" for Igen.
        /// </summary>
        public List<SelectListItem> Igen
        {
            get
            {
                List<SelectListItem> L = new List<SelectListItem>
                {
                    new SelectListItem { Value = "N", Text = "Nem"},
                    new SelectListItem { Value = "I", Text = "Igen"}
                };
                return L;
            }
           
        }
        [BindProperty]
        public List<SelectListItem> kezDD { get; set; }
        /// <summary>
        /// Not bound, so each handler that needs kezDD reads it again from HISTORY.
        /// </summary>
        public long Egyseg { get; set; }
        [BindProperty]
        public bool IskolaFog { get; set; }
        [BindProperty]
        public DateTime? ViszDate { get; set; }

        [BindProperty]
        public decimal Id_bekorv { get; set; } = 0;
        [BindProperty]
        public string Bekorvkod { get; set; }
        [BindProperty]
        public string Bekkod { get; set; }
        [BindProperty]
        public string Bekorvnev { get; set; }
        public List<Elojegyzes.Bll.BekorvRec> Bekorvlist { get; set; }
        [BindProperty]
        public int Lepes { get; set; }
        [BindProperty]
        public string  Naploszam { get; set; }

		/// <summary>
		/// Only checks the right; no record is loaded on GET.
		/// </summary>
		public IActionResult OnGet()
		{
			if (!fe.As.GetJogok("fogOep", true))
			{
				return RedirectToPage("/Index");
			}
            return Page(); 
		}

		public async Task<IActionResult> OnPostAsync(decimal id)
        {
	        if (!fe.As.GetJogok("fogOep", true))
	        {
		        return RedirectToPage("/Index");
	        }
           
            // The route value id replaces the bound Id only when the bound Id is nonzero; a bound
            // Id of 0 stays 0 and Toltes runs with 0.
            if (Id != 0)
            {
                Id = id;
            }

            // Toltes reads the Id property, not its argument.
            Toltes(Id);

            return Page();
        }

        public async Task<IActionResult> OnPostBekorvkod(string bekorv)
        {
			if (!fe.As.GetJogok("fogOep", true))
			{
				return RedirectToPage("/Index");
			}

			// Searches with the bound Bekorvkod property; the bekorv parameter is not read.
			getBekorv = await sService.GetBekorvAsync(Bekorvkod);
           
            return Page();
        }
        
        public async Task<IActionResult> OnPostBekkod(string bekkod)
        {
		
	        if (!fe.As.GetJogok("fogOep", true))
	        {
		        return RedirectToPage("/Index");
	        }
	
            // Searches with the bound Bekkod property; the bekkod parameter is not read.
            getBekuldo = await sService.GetBekuldoAsync(Bekkod);
            return Page();
        }
       

        public IActionResult OnPostMentes(decimal id)
        {
          
	        if (!fe.As.GetJogok("fogOep", true))
	        {
		        return RedirectToPage("/Index");
	        }

	        // The referring-doctor id comes from fogOEP_doki and the sender id from fogOEP_temp,
	        // while the main record fields come from fogOEP.
	        eService.SaveFogOEP(Id, (decimal)fogOEP_doki.Id_Bekorv, (decimal)fogOEP_temp.Id_Bekuldo, ViszDate, fogOEP, IskolaFog, Kezeloorvos);
             
            // Id goes to the target page as the route value id.
            return new RedirectToPageResult("/Esemeny/FogaszatiKezeles", new { id = Id });
        }

        public IActionResult OnPostBekuldo(int idbek, string bekneve, int idorv, string idorvnev)
        {
	        if (!fe.As.GetJogok("fogOep", true))
	        {
		        return RedirectToPage("/Index");
	        }
            

            // The unit of the history entry selects which items KezDD puts in the doctor
            // drop-down.
            Egyseg = uService.GetSQLInt("SELECT FI_EGYSEG FROM HISTORY WHERE ID_HISTORY = " + Id.ToString());
            kezDD = KezDD((int)Egyseg);
            return Page();
        }

    
        public IActionResult OnGetBekorvBack(int id, FogOEPRec fogOEP)
        {
	        if (!fe.As.GetJogok("fogOep", true))
	        {
		        return RedirectToPage("/Index");
	        }
	        return Page();
        }
        public IActionResult OnPostBekorv(string orvneve, int orvid, string orvneve1, int orvid1)
        {
	        if (!fe.As.GetJogok("fogOep", true))
	        {
		        return RedirectToPage("/Index");
	        }

	        Egyseg = uService.GetSQLInt("SELECT FI_EGYSEG FROM HISTORY WHERE ID_HISTORY = " + Id.ToString());
            kezDD = KezDD((int)Egyseg);
            // Sets the step counter back to 0 after a doctor is chosen.
            Lepes = 0;
            return Page();
        }

        public void Toltes(decimal id)
        {
            
            Egyseg = uService.GetSQLInt("SELECT FI_EGYSEG FROM HISTORY WHERE ID_HISTORY = " + Id.ToString());
            kezDD = KezDD((int)Egyseg);
            
            fogOEP = eService.GetFogOEP(Id);
            // All three properties refer to the same object within this request.
            fogOEP_temp = fogOEP;
            fogOEP_doki = fogOEP;
            if (fogOEP != null) 
            { 
                Kezeloorvos = (int)fogOEP.Id_Kezeloorvos;

                // Only the exact value "60" sets IskolaFog; any other value, including null,
                // clears it.
                if (fogOEP.Iskola == "60")
                {
                    IskolaFog = true;
                }
                else
                {
                    IskolaFog = false;
                }
            }

            // With no record, Naploszam and ViszDate keep whatever values were bound from the
            // form.
            if (fogOEP == null)
            {
                return;
            }

            if (fogOEP.Naploszam == null ||  fogOEP.Naploszam == "")
            {
                // An empty or missing log number gets a new one for the record's unit, the current
                // time, "J" and the session's idkezelo. If idkezelo is absent from the session,
                // .Value throws InvalidOperationException.
                Naploszam = uService.GetNaploszam((int)fogOEP.Id_egyseg, DateTime.Now, "J", (decimal)HttpContext.Session.GetInt32("idkezelo").Value);
            }
            else
            {
                Naploszam = fogOEP.Naploszam;

            }

            // Both branches amount to copying Visszarendeles, null included, into ViszDate.
            if (fogOEP.Visszarendeles != null)
            {
                ViszDate = fogOEP.Visszarendeles;
            }
            else
            {
                ViszDate = null;
            }
        }
    }
}
