/*
 * Wraps a worker record and that worker's EletmodRec list, both supplied by the caller, into an
 * Eletmod model and renders it with a fixed Razor view. Nothing is queried here.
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

namespace Elojegyzes.Web.ViewComponents

{
    public class EletmodViewComponent : ViewComponent
    {
        private readonly FESZService fe;

        public EletmodViewComponent(FESZService fe)
        {
            this.fe = fe;
        }

        public async Task<IViewComponentResult> InvokeAsync(FeszMunkavallaloRec dolgozo, List<EletmodRec> eletmodadatok)
        {
            // Only Dolgozo and EletmodAdatok are filled. The five int id fields and EletmodRecno
            // stay 0, so a form in the view starts with zero ids unless the view sets them itself.
            var b = new Eletmod { Dolgozo = dolgozo, EletmodAdatok = eletmodadatok };

            return View("/Pages/Components/Eletmod.cshtml", b);
        }

        public class Eletmod
        {
            [BindProperty]
            public FeszMunkavallaloRec Dolgozo { get; set; }
            [BindProperty]
            public List<EletmodRec> EletmodAdatok { get; set; }
            [BindProperty]
            public int Id_betegjellemzo { get; set; }
            [BindProperty]
            public int IF_BETEG { get; set; }
            [BindProperty]
            public int IF_JELLEMZO { get; set; }
            [BindProperty]
            public int ID_JELCSOP { get; set; }
            [BindProperty]
            public int ID_JELLEMZO { get; set; }
            [BindProperty]
            public int EletmodRecno { get; set; }
        }
    }
}
