/*
 * Wraps the FogOEPRec record supplied by the caller in a BekorvList model under fogOEP_doki and
 * renders the component's default view with it. The record is passed through without changes or
 * checks.
 */
using static Elojegyzes.Models.Model;
using Elojegyzes.Web;
using Microsoft.AspNetCore.Mvc;

namespace Elojegyzes.Web.ViewComponents
{
    public class BekorvViewComponent : ViewComponent
    {
        private readonly SzotarService sService;


        public BekorvViewComponent(SzotarService sService)
        {
            this.sService = sService;
        }

        public async Task<IViewComponentResult> InvokeAsync(FogOEPRec fogoep)
        {
            var model = new BekorvList()
            {
                fogOEP_doki = fogoep
            };
            return View(model);
        }

        public class BekorvList
        {
            [BindProperty]
            public FogOEPRec fogOEP_doki { get; set; }
        }
    }
}
