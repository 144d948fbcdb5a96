/*
 * Renders a caller-supplied list of FeszKartonozo_Q rows through a SearchPanel model, without any
 * lookup of its own.
 */
using Microsoft.AspNetCore.Mvc;
using System.ComponentModel.DataAnnotations;
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Models;
using static Elojegyzes.Models.UserModel;
using System.Threading.Tasks;
using static Elojegyzes.Models.Model;
using Elojegyzes.Models.Fesz;

namespace Elojegyzes.Web.ViewComponents

{
    public class FeszKartonozoViewComponent : ViewComponent
    {
        private readonly SzotarService sService;

        public FeszKartonozoViewComponent(SzotarService sService)
        {
            this.sService = sService;
        }

        public async Task<IViewComponentResult> InvokeAsync(List<FeszKartonozo_Q> feszkartonozo)
        {
            var b = new SearchPanel { FeszKartonozo = feszkartonozo };

            // Unlike the sibling components that use /Pages/Components, this view lives under
            // /ViewComponents/FESZ. The path has to follow the file if it moves.
            return View("/ViewComponents/FESZ/FeszKartonozo.cshtml", b);
        }

        public class SearchPanel
        {
            [BindProperty]
            public List<FeszKartonozo_Q> FeszKartonozo { get; set; }
        }
    }
}
