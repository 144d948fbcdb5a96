/*
 * Serves a page that lists the properties linked to a treatment room and saves a key against it.
 * Every handler first checks the "KezeloszobaPage" right and sends users without it to /Index. A
 * plain post loads the linked properties into GetKszobaProp for display. The Save post stores the
 * key and then returns to the room list.
 */
using System.Collections.Generic;
using Elojegyzes.Models;
using static Elojegyzes.Models.SzotarModel;
using Elojegyzes.Services;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc;

namespace Elojegyzes.Web.Pages.Szotarak
{
    public class KezeloszobaPropModel : PageModel
    {
        private readonly SzotarService sService;
        private readonly FESZService fe;

        public KezeloszobaPropModel(SzotarService sService, FESZService fe)
        {
            this.sService = sService;
            this.fe = fe;
        }

        [BindProperty]
        public int Id { get; set; }

        [BindProperty]
        public int Id_tulajd { get; set; }
        public List<KezeloszobaKapcsTuladRec> GetKszobaProp { get; set; }

        [BindProperty]
        public string Kulcs { get; set; }

        public IActionResult OnGet()
        {
            if (!fe.As.GetJogok(new[] { "KezeloszobaPage" }, true))
                return RedirectToPage("/Index");

            return Page();
        }
        public IActionResult OnPost(int id, string kulcs)
        {
            if (!fe.As.GetJogok(new[] { "KezeloszobaPage" }, true))
                return RedirectToPage("/Index");

            // The list is fetched for the model-bound Id property, which is filled from the posted
            // form field, not for the id handler parameter.
            GetKszobaProp = sService.SzobaKapcsTulajd(Id);
            return Page();
        }

        public IActionResult OnPostSave(int id, string kulcs)
        {
            if (!fe.As.GetJogok(new[] { "KezeloszobaPage" }, true))
                return RedirectToPage("/Index");

            sService.KszobaKapcsTulajdSave(id, kulcs);
            return RedirectToPage("/Szotarak/Kezeloszoba");
        }

    }
}
