/*
 * Wraps a single integer id in a model for the component's default view.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;

namespace Elojegyzes.Web.ViewComponents
{
    public class SearchInputViewComponent : ViewComponent
    {
        public class Uzenet
        {
            [BindProperty]
            public int Id { get; set; }

        }
        /// <summary>
        /// The id is passed through without any range check.
        /// </summary>
        public async Task<IViewComponentResult> InvokeAsync(int id)
        {
            var model = new Uzenet
            {
                Id = id
            };
            return View(model);
        }
    }
}
