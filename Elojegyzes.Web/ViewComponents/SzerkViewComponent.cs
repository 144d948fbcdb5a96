/*
 * Collects the parameters for an edit-or-view text view into a model for the default view. These
 * are the mode, a sequence number, the text, a title and two ids.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;

namespace Elojegyzes.Web.ViewComponents
{
    public class SzerkViewComponent : ViewComponent
    {
        public class Szerk
        {
            [BindProperty]
            public int EditOrView { get; set; }
            [BindProperty]
            public int Sorszam { get; set; }
            [BindProperty]
            public string Szoveg { get; set; }

            [BindProperty]
            public string Title { get; set; }

            [BindProperty]
            public int Id { get; set; }

            /// <summary>
            /// Filled from idbeavfog; unlike the other properties, it carries no BindProperty
            /// attribute.
            /// </summary>
            public int Id_beavfog { get; set; }
        }
        /// <summary>
        /// Each argument maps one-to-one onto a model property, and no value is validated.
        /// </summary>
        public async Task<IViewComponentResult> InvokeAsync(int editorview, int sorszam, string szoveg, string title, int id, int idbeavfog )
        {
            var model = new Szerk
            {
                EditOrView = editorview,
                Sorszam = sorszam,
                Szoveg = szoveg,
                Title = title,
                Id = id,
                Id_beavfog = idbeavfog
            };
            return View(model);
        }
    }
}
