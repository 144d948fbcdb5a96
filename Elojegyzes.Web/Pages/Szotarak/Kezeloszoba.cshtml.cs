using System.Collections.Generic;
using Elojegyzes.Models;
using static Elojegyzes.Models.SzotarModel;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Elojegyzes.Web.Pages.Szotarak
{
    /// <summary>
    /// The treatment rooms (KEZELOSZOBA), the page KezeloszobaProp returns to after saving a room's
    /// properties: list, add or edit, delete through SzotarService's room methods, and each room's
    /// way into /Szotarak/KezeloszobaProp (its Id posted there). Behind the "KezeloszobaPage" right,
    /// the right KezeloszobaProp checks too.
    /// </summary>
    public class KezeloszobaModel : PageModel
    {
        private readonly SzotarService sService;
        private readonly FESZService fe;

        public KezeloszobaModel(SzotarService sService, FESZService fe)
        {
            this.sService = sService;
            this.fe = fe;
        }

        public List<KezeloszobaRec> Szobak { get; set; }

        [BindProperty]
        public int Id_szoba { get; set; }

        [BindProperty]
        public string Megnev { get; set; }

        [BindProperty]
        public string Archiv { get; set; }

        public List<SelectListItem> Igen => new()
        {
            new() { Value = "N", Text = "Nem" },
            new() { Value = "I", Text = "Igen" }
        };

        public IActionResult OnGet()
        {
            if (!fe.As.GetJogok(new[] { "KezeloszobaPage" }, true))
                return RedirectToPage("/Index");

            Szobak = sService.GetKezeloszoba(false);
            return Page();
        }

        public IActionResult OnPostMentes()
        {
            if (!fe.As.GetJogok(new[] { "KezeloszobaPage" }, true))
                return RedirectToPage("/Index");

            sService.KezeloszobaInsertOrUpd(Id_szoba, Megnev, Archiv);
            Szobak = sService.GetKezeloszoba(false);
            return Page();
        }

        public IActionResult OnPostTorles(int id)
        {
            if (!fe.As.GetJogok(new[] { "KezeloszobaPage" }, true))
                return RedirectToPage("/Index");

            sService.KezeloszobaTorles(id, (decimal)HttpContext.Session.GetInt32("idkezelo").Value);
            Szobak = sService.GetKezeloszoba(false);
            return Page();
        }
    }
}
