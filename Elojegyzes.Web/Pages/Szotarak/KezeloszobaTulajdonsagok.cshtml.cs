/*
 * Maintains the list of treatment-room properties: GET shows it, and the Torles and Mentes posts
 * delete an entry or save the posted fields. Every handler first checks the "KezszobaTulajdPage"
 * right and redirects to /Index without it. After a change, the handler reloads OrvTulajd from the
 * service so the returned page shows the current rows.
 */
using static Elojegyzes.Models.SzotarModel;
using Elojegyzes.Services;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;

namespace Elojegyzes.Web.Pages.Szotarak
{
    public class KezeloszobaTulajdonsagokModel : PageModel
    {
        private readonly SzotarService sService;
        private readonly FESZService fe;
        public KezeloszobaTulajdonsagokModel( SzotarService sService, FESZService fe)
        {
            this.sService = sService;
            this.fe = fe;
        }
        [BindProperty]
        public int Id { get; set; }

        [BindProperty]
        public List<KezeloszobaTulajdonsagokRec> OrvTulajd { get; set; }

        [BindProperty]
        public int Id_tulajd { get; set; }

        [BindProperty]
        public string Megnev { get; set; }

        [BindProperty]
        public string Archiv { get; set; }

        [BindProperty]
        public string Valtas { get; set; }
        /// <summary>
        /// Two fixed choices, rebuilt on each read: value "N" labelled Nem and value "I" labelled
        /// Igen.
        /// </summary>
        public List<SelectListItem> Igen
        {
            get
            {
                return new List<SelectListItem>
                {
                    new() { Value = "N", Text = "Nem"},
                    new() { Value = "I", Text = "Igen"}
                };
            }
        }
        public IActionResult OnGet()
        {
    
            if (!fe.As.GetJogok(new[] { "KezszobaTulajdPage" }, true))
                return RedirectToPage("/Index");

            OrvTulajd = sService.GetKezeloszobaTulajdonsagok(false);

            return Page();
        }
        public IActionResult OnPostTorles(int id)
        {
            if (!fe.As.GetJogok(new[] { "KezszobaTulajdPage" }, true))
                return RedirectToPage("/Index");

            // The session's "idkezelo" integer is passed as a decimal, and reading Value throws
            // InvalidOperationException when that entry is missing, so the session must already
            // hold it.
            sService.KezeloszobaTulajdonsagokTorles(id, (decimal)HttpContext.Session.GetInt32("idkezelo").Value);

            OrvTulajd = sService.GetKezeloszobaTulajdonsagok(false);

            return Page();
        }

        public IActionResult OnPostMentes()
        {
            if (!fe.As.GetJogok(new[] { "KezszobaTulajdPage" }, true))
                return RedirectToPage("/Index");

            // Saves from the bound Id_tulajd, Megnev and Archiv properties rather than from
            // handler parameters.
            sService.KezeloszobaTulajdonsagokInsertOrUpd(Id_tulajd, Megnev, Archiv);

            OrvTulajd = sService.GetKezeloszobaTulajdonsagok(false);

            return Page();
        }
    }
}
