/*
 * Shows a title and message in the component's default popup view, taking both strings unchanged
 * from the caller.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;

namespace Elojegyzes.Web.ViewComponents
{
    public class PopupViewComponent : ViewComponent
    {
        public class Uzenet
        {
            public string Title { get; set; }
            public string Message { get; set; }
        }
        /// <summary>
        /// There is no fallback text: null arguments reach the view as null.
        /// </summary>
        public async Task<IViewComponentResult> InvokeAsync(string title, string message)
        {
            var model = new Uzenet
            {
                Title = title,
                Message= message
            };
            return View(model);
        }
    }
}
