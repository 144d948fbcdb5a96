/*
 * Editable grid of patient ID-card types. Every handler needs one of two rights,
 * "PaciensIgTipPage" or "PaciensIgTipSzotar", as passed together to GetJogok. IgazolvanyTipus is
 * bound, so the rows travel back and forth through the form between requests. OnGet loads them for
 * the session user. OnPostNew appends a blank row in memory only. OnPostDel and OnPostSave call
 * the service and then copy AdminService's messages into the session under "altmessage" and
 * "popmessage".
 */
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static Elojegyzes.Models.SzotarModel;

namespace Elojegyzes.Web.Pages.Szotarak
{
    public class PaciensIgazolvanyTipusRecModel : PageModel
    {
        private readonly FESZService fe;
        private readonly SzotarService sz;

        private readonly AdminService a;
        private readonly UserService userService;
        public PaciensIgazolvanyTipusRecModel(FESZService Fe, SzotarService Sz, AdminService a, UserService userService)
        {
            fe = Fe;
            sz = Sz;
            this.a = a;
            this.userService = userService;
        }

        [BindProperty]
        public List<PaciensIgazolvanyTipusRec> IgazolvanyTipus { get; set; }

        [BindProperty]
        public int Recno { get; set; }

        public List<SelectListItem> Igen
        {
            get
            {
                return a.Igen();
            }
        }
        public async Task<IActionResult> OnGet()
        {

            if (!fe.As.GetJogok(new[] { "PaciensIgTipPage", "PaciensIgTipSzotar" }, true))
            {
                return RedirectToPage("/Index");
            }
            // The explicit cast throws InvalidOperationException if "idkezelo" is absent from the
            // session.
            IgazolvanyTipus = sz.SetIgazolvanyTipus((decimal)HttpContext.Session.GetInt32("idkezelo"));
            return Page();

        }

        public IActionResult OnPostNew()
        {
            if (!fe.As.GetJogok(new[] { "PaciensIgTipPage", "PaciensIgTipSzotar" }, true))
            {
                return RedirectToPage("/Index");
            }
            // The new row has id 0, an empty name and "N". It reaches storage only when the whole
            // list is later sent to OnPostSave.
            IgazolvanyTipus.Add(new PaciensIgazolvanyTipusRec(0, "", "N"));
            return Page();
        }

        public IActionResult OnPostDel()
        {
            if (!fe.As.GetJogok(new[] { "PaciensIgTipPage", "PaciensIgTipSzotar" }, true))
            {
                return RedirectToPage("/Index");
            }

            // Recno is 1-based, so Recno 3 selects index 2. A row with id 0 exists only in the
            // form, so no service call is made for it.
            if (IgazolvanyTipus[Recno - 1].Id_igazolvany_tipus != 0)
            {
                sz.DelIgazolvanyTipus(IgazolvanyTipus[Recno - 1].Id_igazolvany_tipus);
                HttpContext.Session.SetString("altmessage", a.CheckString(a.AltMessage));
                HttpContext.Session.SetString("popmessage", a.CheckString(a.PopupMessage));
            }
            // The redirect leads to OnGet, which reloads from the service, so unsaved new rows and
            // edits are dropped.
            return RedirectToPage();
        }

        public IActionResult OnPostSave()
        {
            if (!fe.As.GetJogok(new[] { "PaciensIgTipPage", "PaciensIgTipSzotar" }, true))
            {
                return RedirectToPage("/Index");
            }
            sz.SaveIgazolvanyTipus(IgazolvanyTipus);
            HttpContext.Session.SetString("altmessage", a.CheckString(a.AltMessage));
            HttpContext.Session.SetString("popmessage", a.CheckString(a.PopupMessage));

            // Renders the posted list as it stands after the save call, without reloading it from
            // the service.
            return Page();
        }
    }
}
