/*
 * Wraps the worker record from the caller into a BetegJellemzo model and renders it with a fixed
 * Razor view. Nothing is fetched here, so the model's lists are null when the view receives them.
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
    public class BetegJellemzoViewComponent : ViewComponent
    {
        private readonly FESZService fe;

        public BetegJellemzoViewComponent(FESZService fe)
        {
            this.fe = fe;
        }

        public async Task<IViewComponentResult> InvokeAsync(FeszMunkavallaloRec dolgozo)
        {
            // Only Dolgozo is set. Jelcsop, Jellemzo, BetegJell and BetegJellOne stay null, and
            // the three int id fields stay 0.
            var b = new BetegJellemzo { Dolgozo = dolgozo };

            return View("/Pages/Components/BetegJellemzo.cshtml",b);
        }

        /// <summary>
        /// View model for the BetegJellemzo view. Besides the lists, it carries single-value id and
        /// name fields.
        /// </summary>
        public class BetegJellemzo
        {
            [BindProperty]
            public List<JelcsopRec> Jelcsop { get; set; }
            [BindProperty]
            public List<JellemzoRec> Jellemzo { get; set; }
            [BindProperty]
            public List<BetegjellRec> BetegJell { get; set; }
			[BindProperty]
			public BetegjellRec BetegJellOne { get; set; }
			[BindProperty]
			public FeszMunkavallaloRec Dolgozo { get; set; }

            public int Id_jelcsop { get; set; }
            public string Jelcsopnev { get; set; }
            public int Id_jellemzo { get; set; }
            public string Jellemzonev { get; set; }
            public int Id_betegjellemzo { get; set; }


        }


    }
}
