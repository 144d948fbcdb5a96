/*
 * Shows the list returned by GetErrorList on a page, only to callers with the ErrorView right;
 * everyone else is sent to /Index.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace Elojegyzes.Web.Pages.Administrator;
public class ErrorViewModel : PageModel
{
    private readonly AdminService As;
    public ErrorViewModel(AdminService As)
    {
        this.As = As;
    }
    public List<ErrorRec> ErrorList { get; set; }
    public IActionResult OnGet() 
    {
        if (!As.GetJogok("ErrorView")) return RedirectToPage("/Index");
        ErrorList = As.GetErrorList();
        return Page();
    }
}
