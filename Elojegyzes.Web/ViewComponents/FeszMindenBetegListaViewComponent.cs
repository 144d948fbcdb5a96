/*
 * Hands a caller-supplied list of BetegSearch_Lista rows to the component's default view inside a
 * SearchPanel model, without querying anything itself.
 */
using Microsoft.AspNetCore.Mvc;
using System.ComponentModel.DataAnnotations;
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Models;
using static Elojegyzes.Models.UserModel;
using System.Threading.Tasks;

namespace Elojegyzes.Web.ViewComponents

{
    public class FeszMindenBetegListaViewComponent : ViewComponent
    {
        private readonly SzotarService sService;

        public FeszMindenBetegListaViewComponent(SzotarService sService)
        {
            this.sService = sService;
        }

        public async Task<IViewComponentResult> InvokeAsync(List<Elojegyzes.Models.BetegSearch_Lista> betegsearchlista)
        {
            var b = new SearchPanel { BetegSearchLista = betegsearchlista };

            return View(b);
        }

        public class SearchPanel
        {
            /// <summary>
            /// This SearchPanel is a separate type from the nested class of the same name in
            /// FeszKartonozoViewComponent. Views must name the right outer class.
            /// </summary>
            [BindProperty]
            public List<Elojegyzes.Models.BetegSearch_Lista> BetegSearchLista { get; set; }
        }
    }
}
