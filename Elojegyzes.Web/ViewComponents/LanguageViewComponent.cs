/*
 * Passes a language id and a Kell value from the caller straight into the component's default
 * view; no lookup happens here.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;

namespace Elojegyzes.Web.ViewComponents
{
    public class LanguageViewComponent : ViewComponent
    {
        public class Uzenet
        {
            [BindProperty]
            public string Lang { get; set; }
            [BindProperty]
            public int Kell { get; set; }


        }
        /// <summary>
        /// The id argument is stored as Lang.
        /// </summary>
        public async Task<IViewComponentResult> InvokeAsync(string id, int kell)
        {
            var model = new Uzenet
            {
                Lang = id,
                Kell = kell
            };
            return View(model);
        }
    }
}
