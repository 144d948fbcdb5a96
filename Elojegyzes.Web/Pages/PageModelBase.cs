using Microsoft.AspNetCore.Mvc.RazorPages;

namespace Elojegyzes.Web.Pages;

/// <summary>
/// The base of the admin tool pages (Admin/DbCpmpare/DbCompare); they use only what PageModel has.
/// </summary>
public abstract class PageModelBase : PageModel
{
}
