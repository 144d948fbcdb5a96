/*
 * Passes a patient search context straight through to the component's default view. The caller
 * supplies the origin string, filter record, result list, own-patient list, a handler id and a
 * date range, and each is copied into one BetegKereses model. No service is injected and nothing
 * is loaded, so everything the view shows comes from the caller.
 */
using Microsoft.AspNetCore.Mvc;
using System.ComponentModel.DataAnnotations;
using Elojegyzes.Bll;
using Elojegyzes.Data;
using static Elojegyzes.Models.Model;
using static Elojegyzes.Models.UserModel;
using System.Threading.Tasks;
using Elojegyzes.Models.Fesz;
using Elojegyzes.Models.Beteg;
using System.Reflection.Metadata;
using static System.Collections.Specialized.BitVector32;

namespace Elojegyzes.Web.ViewComponents

{
    public class BetegMindenViewComponent : ViewComponent
    {


        public async Task<IViewComponentResult> InvokeAsync(string honnan, BetegSzuresRec betegSzures, List<BetegListaRec> betegListaRec, List<SajatPaciensRec> sajatPaciens, decimal id_kezelo, DateTime kezd, DateTime vege)
        {
            
            var b = new BetegKereses { Honnan = honnan, BetegSzures = betegSzures, BetegListaRec = betegListaRec, SajatPaciens = sajatPaciens, Id_Kezelo = id_kezelo, Kezd = kezd, Vege = vege };

            // View(b) with no view name resolves to the conventional
            // Components/BetegMinden/Default.cshtml locations.
            return View(b);
        }

        public class BetegKereses 
        { 

            [BindProperty]

			public string Honnan { get; set; }
			/// <summary>
			/// SupportsGet lets Id bind on GET requests as well, which plain [BindProperty] skips.
			/// InvokeAsync leaves Id at 0 and Valtas at null.
			/// </summary>
			[BindProperty(SupportsGet = true)]
			public int Id { get; set; }
            [BindProperty]
            public BetegSzuresRec BetegSzures { get; set; }
            [BindProperty]
            public List<BetegListaRec> BetegListaRec { get; set; }
            [BindProperty]
            public List<SajatPaciensRec> SajatPaciens { get; set; }
            [BindProperty]
            public string Valtas { get; set; }
            [BindProperty]
            public decimal Id_Kezelo { get; set; }
            [BindProperty]
            public DateTime Kezd { get; set; }
            [BindProperty]
            public DateTime Vege { get; set; }
		}

	}
}
