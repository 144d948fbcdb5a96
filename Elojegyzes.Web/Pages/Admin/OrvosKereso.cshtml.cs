/*
 * Admin page that searches one kezelo's opening days over a date range. Both handlers require the
 * "orvoskeresoPage" right and otherwise redirect to /Index. OnGet sets both ends of the range to
 * the current moment and fills the kezelo selector. OnPostKeres refills the selector and loads
 * RendelesiNapok from the posted Id_Kezelo, Kezd and Vege.
 */
using Elojegyzes.Bll;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using System.Diagnostics.Metrics;

namespace Elojegyzes.Web.Pages.Admin
{
    public class OrvosKeresoModel : PageModel
    {
        #region Priválltozok
        private readonly ElojegyzesService eService;
        private readonly UserService uService;
        private readonly AdminService ss;
        #endregion

        #region ModelClass
        [BindProperty]
        public List<KezeloQueryRec> KezeloValaszt { get; set; }
        [BindProperty]
        public DateTime Kezd { get; set; }
        [BindProperty]
        public DateTime Vege { get; set; }

        [BindProperty]
        public decimal Id_Kezelo { get; set; }

        /// <summary>The chosen practitioner's opening days in the range (OnPostKeres).</summary>
        public List<Rendelesi_NapRec> RendelesiNapok { get; set; }

        #endregion
        public OrvosKeresoModel(ElojegyzesService eService, UserService uService , AdminService ss)
        {
            this.eService = eService;
            this.uService = uService;
            this.ss = ss;
        }

        public IActionResult OnGet()
        {
            if (!ss.GetJogok("orvoskeresoPage", true))
            {
                return RedirectToPage("/Index");
            }

            Kezd = DateTime.Now;
            Vege = DateTime.Now;
            KezeloValaszt = uService.KezeloValaszto();
            return Page();
        }

        /// <summary>
        /// The search: the chosen practitioner's opening days starting in [Kezd, Vege), with the
        /// booked and free places (ElojegyzesService.GetRendelesi_Nap).
        /// </summary>
        public IActionResult OnPostKeres()
        {
            if (!ss.GetJogok("orvoskeresoPage", true))
            {
                return RedirectToPage("/Index");
            }
            // Reloaded so the rendered page still has the selector after the post.
            KezeloValaszt = uService.KezeloValaszto();
            // The cast truncates the decimal Id_Kezelo toward zero, so 12.7 becomes 12. A value
            // outside the int range throws OverflowException.
            RendelesiNapok = eService.GetRendelesi_Nap((int)Id_Kezelo, Kezd, Vege);
            return Page();
        }
}
}
