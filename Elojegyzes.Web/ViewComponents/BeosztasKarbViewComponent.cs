/*
 * Wraps a FeszMunkavallaloRec and a FeszBeosztasRec from the caller into one BeosztasSzerk model
 * and renders it with a Razor view at a fixed path. No data is loaded here.
 */
using Microsoft.AspNetCore.Mvc;
using System.ComponentModel.DataAnnotations;
using Elojegyzes.Bll;
using Elojegyzes.Data;
using static Elojegyzes.Models.Model;
using static Elojegyzes.Models.UserModel;
using System.Threading.Tasks;
using Elojegyzes.Models.Fesz;

namespace Elojegyzes.Web.ViewComponents

{
    public class BeosztasKarbViewComponent : ViewComponent
    {
        private readonly FESZService fe;

        public BeosztasKarbViewComponent(FESZService fe)
        {
            this.fe = fe;
        }

        public async Task<IViewComponentResult> InvokeAsync(FeszMunkavallaloRec dolgozo, FeszBeosztasRec beoszt)
        {
            var b = new BeosztasSzerk { Dolgozo = dolgozo, Beosztas= beoszt };

            // An absolute view path skips the usual Components/{name}/Default.cshtml lookup. If
            // the .cshtml file moves, this string has to change with it.
            return View("/Pages/Components/BeosztasKarb.cshtml", b);
        }

        public class BeosztasSzerk
        {
            [BindProperty]
            public FeszBeosztasRec Beosztas { get; set; }
            [BindProperty]
            public FeszMunkavallaloRec Dolgozo { get; set; }
        }
    }
}
