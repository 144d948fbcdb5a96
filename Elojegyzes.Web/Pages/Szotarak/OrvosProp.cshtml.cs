/*
 * Razor page handlers that load and save the property links of one user record; each handler first
 * checks the "OrvosPropPage" right and sends the user to /Index if it is missing. OnPost loads the
 * rows for the posted Id_kezelo, and OnPostSave stores the posted key string for it, then leaves
 * for the user list.
 */
using Elojegyzes.Data;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Text.Json;
using static Elojegyzes.Models.SzotarModel;

namespace Elojegyzes.Web.Pages.Szotarak
{
    public class OrvosPropModel : PageModel
    {
        private readonly SzotarService sService;
        private readonly FESZService fe;

        public OrvosPropModel(SzotarService sService, FESZService fe)
        {
            this.sService = sService;
            this.fe = fe;
        }

        [BindProperty]
        public int Id { get; set; }

        [BindProperty]
        public decimal Id_kezelo { get; set; }

        public List<OrvosKapcsTuladRec> GetOrvosProp { get; set; }

        [BindProperty]
        public string Kulcs { get; set; }

        public IActionResult OnPost(int id, string kulcs)
        {
            if (!fe.As.GetJogok(new[] { "OrvosPropPage" }, true))
            {
                return RedirectToPage("/Index");
            }

            // The id and kulcs parameters go unused here. The value comes from the bound
            // Id_kezelo, and the cast truncates it, so 12.7 becomes 12.
            Id = (int)Id_kezelo;
            GetOrvosProp = sService.OrvosKapcsTulajd(Id);


            return Page();
        }

        public IActionResult OnPostSave(int id, string kulcs)
        {
            if (!fe.As.GetJogok(new[] { "OrvosPropPage" }, true))
            {
                return RedirectToPage("/Index");
            }

            // The handler writes the bound Id_kezelo, not the id parameter, together with kulcs.
            // It returns a redirect rather than Page(), so the browser makes a fresh GET for the
            // user list.
            sService.OrvosKapcsTulajdSave(Id_kezelo, kulcs);
            return new RedirectToPageResult("/Admin/KezeloList");
        }
    }
}
