using Elojegyzes.Bll;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using System.Diagnostics.Metrics;

namespace Elojegyzes.Web.Pages.Admin
{
    /// <summary>
    /// Practitioner search page. Only users holding the "orvoskeresoPage" permission can open it.
    /// </summary>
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

            // The search range starts and ends at the current time, so the first search covers a
            // single moment until the user changes either date.
            Kezd = DateTime.Now;
            Vege = DateTime.Now;
            KezeloValaszt = uService.KezeloValaszto();
            return Page();
        }
}
}
