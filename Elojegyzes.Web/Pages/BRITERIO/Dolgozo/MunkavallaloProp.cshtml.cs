/*
 * Backs a Razor page with an empty page model, holding no handlers or state.
 */
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace Elojegyzes.Web.Pages.BRITERIO.Dolgozo
{
    public class MunkavallaloProp : PageModel
    {
    }
}
