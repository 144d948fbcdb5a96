/*
 * Renders the component's default view with a Uzenet model that wraps the integer id given when
 * the component is invoked.
 */
using Microsoft.AspNetCore.Mvc;

namespace Elojegyzes.Web.ViewComponents
{
    public class AllSpinnerViewComponent : ViewComponent
    {



        public async Task<IViewComponentResult> InvokeAsync(int id)
        {
            var model = new Uzenet()
            {
                Id = id
            };
            return View(model);
        }

        public class Uzenet
        {
            [BindProperty]
            public int Id { get; set; }
        }
    }
}
