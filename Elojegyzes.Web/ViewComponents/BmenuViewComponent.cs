/*
 * Builds an inner menu for the current unit. The unit id is read from session, UserService.GetMenu
 * returns the items for that unit and the requested type, and the list, type and unit id are
 * rendered with the default view.
 */
using Microsoft.AspNetCore.Mvc;
using System.ComponentModel.DataAnnotations;
using Elojegyzes.Bll;
using Elojegyzes.Data;
using static Elojegyzes.Models.Model;
using static Elojegyzes.Models.UserModel;
using System.Threading.Tasks;



namespace Elojegyzes.Web.ViewComponents

{
    public class BmenuViewComponent : ViewComponent
    {
        private readonly SzotarService sService;
        private readonly UserService u;
        public BmenuViewComponent(SzotarService sService, UserService u)
        {
            this.sService = sService;
            this.u = u;
        }

        public async Task<IViewComponentResult> InvokeAsync(string tipus)
        {
            // GetInt32 returns null when the session has no "egyseg" key, and .Value then throws
            // InvalidOperationException. A unit id must therefore be stored in session before this
            // component is invoked.
            int id_egyseg = HttpContext.Session.GetInt32("egyseg").Value;
            var g = u.GetMenu(id_egyseg, tipus);

            var b = new Bmenu { BelsoMenu = g , Tipus = tipus, Egyseg = id_egyseg };



            return View(b);
        }


        public class Bmenu
        {
            [BindProperty]
            public List<MenuRec> BelsoMenu { get; set; }
            [BindProperty]
            public string Tipus { get; set; }
            [BindProperty]
            public int Egyseg { get; set; }
        }
    }
}
