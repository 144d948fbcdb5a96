/*
 * Renders the search panel's default view with the caller's search properties and a string read
 * from the admin service.
 */
using Elojegyzes.Bll;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Mvc;

namespace Elojegyzes.Web.ViewComponents
{
    public class SearchPanelViewComponent : ViewComponent
    {
        private readonly SzotarService sService;
        private readonly AdminService As;
        public SearchPanelViewComponent(SzotarService sService, AdminService As)
        {
            this.sService = sService;
            this.As = As;
        }
        /// <summary>
        /// searchPropFesz refers to the caller's own object, not a copy, so changes made through
        /// the model reach the caller's instance.
        /// </summary>
        public class SearchPanel
        {
            [BindProperty]
            public SearchPropFesz searchPropFesz { get; set; }
            [BindProperty]
            public string Fesz_e { get; set; }
        }

        /// <summary>
        /// GetFesz runs on each invocation, and its string is passed to the view as Fesz_e.
        /// </summary>
        public async Task<IViewComponentResult> InvokeAsync(SearchPropFesz searchpropfesz)
        {
            string fesz_e = As.GetFesz();

            var model = new SearchPanel
            {
                Fesz_e = fesz_e,
                searchPropFesz = searchpropfesz
            };
            return View(model);
        }
    }
}
