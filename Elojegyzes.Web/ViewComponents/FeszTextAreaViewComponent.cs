/*
 * Renders an empty SzovegBeir model with a fixed Razor view, giving the view a single text
 * property to bind to. It takes no arguments and loads nothing.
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
    [BindProperties]
    public class FeszTextAreaViewComponent : ViewComponent
    {

        private readonly FESZService fe;

        public FeszTextAreaViewComponent(FESZService fe)
        {
            this.fe = fe;
        }
        public async Task<IViewComponentResult> InvokeAsync()
        {
            // Szoveg starts as null, so the view begins with no text.
            var b = new SzovegBeir { };

            return View("/Pages/Components/FeszTextarea.cshtml", b);
        }
        public class SzovegBeir
        {
            public string Szoveg { get; set; }
        }

    }
}
