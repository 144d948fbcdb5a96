/*
 * Wraps the FogOEPRec record supplied by the caller in a BekuldoList model under fogOEP_temp and
 * renders the component's default view with it. The record is passed through as given, with no
 * changes or checks.
 */
using static Elojegyzes.Models.Model;
using Elojegyzes.Web;
using Microsoft.AspNetCore.Mvc;

namespace Elojegyzes.Web.ViewComponents
{
    public class BekuldoViewComponent : ViewComponent
    {
        private readonly SzotarService sService;


        public BekuldoViewComponent(SzotarService sService)
        {
            this.sService = sService;
        }

        public async Task<IViewComponentResult> InvokeAsync(FogOEPRec fogoep)
        {
            var model = new BekuldoList()
            {
                fogOEP_temp = fogoep
            };
            return View(model);
        }

        public class BekuldoList
        {
            [BindProperty]
            public FogOEPRec fogOEP_temp { get; set; }
        }
    }
}
