/*
 * Wraps a title and message and renders them with the shared Pages/Components/Uzenet view instead
 * of a per-component default view.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;

namespace Elojegyzes.Web.ViewComponents
{
    public class UzenetViewComponent : ViewComponent
    {
        public class Uzenet
        {
            public string Title { get; set; }
            public string Message { get; set; }
        }
        public async Task<IViewComponentResult> InvokeAsync(string title, string message)
        {
            var model = new Uzenet
            {
                Title = title,
                Message = message
            };
            // The path is app-root-relative, so the same view is found whichever page invokes the
            // component.
            return View("/Pages/Components/Uzenet.cshtml", model);
        }
    }
}
