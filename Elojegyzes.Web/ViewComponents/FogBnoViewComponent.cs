/*
 * Renders the tooth BNO view for one record: InvokeAsync copies the two ids it is given into a
 * Fogbno model, fills the model's list from ElojegyzesService, and hands the model to the
 * component's default view.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Elojegyzes.Bll;
using static Elojegyzes.Models.Model;

namespace Elojegyzes.Web.ViewComponents
{
    public class FogBnoViewComponent : ViewComponent
    {
        private readonly UserService uService;
        private readonly ElojegyzesService eService;

        public FogBnoViewComponent(UserService uService, ElojegyzesService eService)
        {
            this.uService = uService;
            this.eService = eService;
        }
        public class Fogbno
        {
            [BindProperty]
            public int Id { get; set; }
            [BindProperty]
            public int Id_BeavFog { get; set; }
            /// <summary>
            /// fogBNO holds whatever getFogBno returns; the list is not filtered by Id or
            /// Id_BeavFog here.
            /// </summary>
            [BindProperty]
            public List<FogBNORec> fogBNO { get; set; }

            [BindProperty]
            public bool Alap { get; set; }

            [BindProperty]
            public int IdBNO { get; set; }

            [BindProperty]
            public Models.Model.FogTemp fogTemp { get; set; }


        }
        /// <summary>
        /// The full tooth BNO list is loaded on every invocation. Alap, IdBNO and fogTemp stay at
        /// their defaults.
        /// </summary>
        public async Task<IViewComponentResult> InvokeAsync(int id, int idbeavfog)
        {
            var model = new Fogbno
            {
                Id = id,
                Id_BeavFog = idbeavfog,
                fogBNO = eService.getFogBno()
            };
            // With no view name given, the view is found under the FogBno component folder by the
            // usual ASP.NET Core convention.
            return View(model);
        }
    }
}
