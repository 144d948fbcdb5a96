/*
 * Hands ready-made menu HTML and the menu record list to the default view. The component builds
 * neither, so the caller supplies all of the content.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using static Elojegyzes.Models.UserModel;

namespace Elojegyzes.Web.ViewComponents
{
    public class MenuViewComponent : ViewComponent
    {
        public class MenuSzerk
        {
            [BindProperty]
            public string MenuHtml { get; set; }
            [BindProperty]
            public List<MenuRec> Menus { get; set; }
        }
        /// <summary>
        /// Both arguments are stored as given, including null.
        /// </summary>
        public async Task<IViewComponentResult> InvokeAsync(string menu, List<MenuRec> menus)
        {
            var model = new MenuSzerk
            {
                MenuHtml = menu,
                Menus= menus
            };
            return View(model);
        }
    }
}
