/*
 * Maintains a dictionary of properties through a list, a delete and an insert-or-update. Each
 * handler checks the "OrvosTulajdPage" right and sends the user to /Index when it is missing.
 * After any change, the handler reloads the list with GetOrvosTulajdonsagok(false) before
 * rendering. That way the table shows the stored state rather than what the form posted.
 */
using Elojegyzes.Data;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Session;
using System;
using System.Collections.Generic;
using static Elojegyzes.Models.SzotarModel;

namespace Elojegyzes.Web.Pages.Szotarak
{
    public class OrvosTulajdonsagokModel : PageModel
    {
        private readonly SzotarService sService;
        private readonly FESZService fe;

        public OrvosTulajdonsagokModel(SzotarService sService, FESZService fe)
        {
            this.sService = sService;
            this.fe = fe;

        }

        [BindProperty]
        public int Id { get; set; }

        [BindProperty]
        public List<OrvosTulajdonsagokRec> OrvTulajd { get; set; }

        [BindProperty]
        public int Id_tulajd { get; set; }

        [BindProperty]
        public string Megnev { get; set; }

        [BindProperty]
        public string Archiv { get; set; }

        [BindProperty]
        public string Valtas { get; set; }

        /// <summary>
        /// Builds a new two-item list on every read. The values are the single letters N and I,
        /// shown as Nem and Igen, and N comes first.
        /// </summary>
        public List<SelectListItem> Igen
        {
            get
            {
                return new List<SelectListItem>
            {
                new SelectListItem() { Value = "N", Text = "Nem" },
                new SelectListItem() { Value = "I", Text = "Igen" }
            };
            }
        }
        /// <summary>
        /// OrvTulajd is bound, but every handler overwrites it from the service, so posted row data
        /// is never used.
        /// </summary>
        public IActionResult OnGet()
        {
            if (!fe.As.GetJogok(new[] { "OrvosTulajdPage" }, true))
            {
                return RedirectToPage("/Index");
            }
            OrvTulajd = sService.GetOrvosTulajdonsagok(false);
            return Page();
        }

        public IActionResult OnPostTorles(int id)
        {
            if (!fe.As.GetJogok(new[] { "OrvosTulajdPage" }, true))
            {
                return RedirectToPage("/Index");
            }
            // Session.GetInt32 returns int?, and the explicit cast to decimal throws
            // InvalidOperationException when "idkezelo" is not in the session.
            sService.OrvosTulajdonsagokTorles(id, (decimal)HttpContext.Session.GetInt32("idkezelo"));
            OrvTulajd = sService.GetOrvosTulajdonsagok(false);
            return Page();
        }

        public IActionResult OnPostMentes()
        {
            if (!fe.As.GetJogok(new[] { "OrvosTulajdPage" }, true))
            {
                return RedirectToPage("/Index");
            }
            // All three values come from bound form fields, not handler parameters. The service
            // alone decides whether Id_tulajd leads to an insert or an update.
            sService.OrvosTulajdonsagokInsertOrUpd(Id_tulajd, Megnev, Archiv);
            OrvTulajd = sService.GetOrvosTulajdonsagok(false);
            return Page();
        }
    }
}
