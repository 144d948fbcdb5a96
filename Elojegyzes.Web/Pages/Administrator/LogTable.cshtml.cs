/*
 * Lists LogTable rows for a date range behind the LogTableView right, with the same GET, Lista and
 * Reszlet flow as the log view pages but with synchronous calls to GetLogTableList and
 * GetLogTableById.
 */
using Elojegyzes.Bll;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace Elojegyzes.Web.Pages.Administrator;
[BindProperties]
public class LogTableViewModel : PageModel
{
    private readonly AdminService As;

    public List<LogTableRec> LogTableList { get; set; } = new();

    public LogTableViewModel(AdminService As)
    {
        this.As = As;
    }

    public DateTime DatumTol { get; set; }
    public DateTime DatumIg { get; set; }
    public IActionResult OnGet()
    {
        if (!As.GetJogok("LogTableView")) return RedirectToPage("/Index");
        DatumIg = DateTime.Today;
        // The default range runs from seven days ago to today, both at midnight.
        DatumTol = DateTime.Today.AddDays(-7);
        LogTableList = As.GetLogTableList(DatumTol, DatumIg);
        return Page();
    }
    public IActionResult OnPostLista(DateTime? datumtol, DateTime? datumig)
    {
        // A failed check returns the marker string as JSON for the AJAX caller.
        if (!As.GetJogok("LogTableView")) return new JsonResult("a1s2d3");
        // Each missing bound takes its own default, so a posted datumig alone still starts seven
        // days before today.
        DatumTol = datumtol ?? DateTime.Today.AddDays(-7);
        DatumIg = datumig ?? DateTime.Today;
        LogTableList = As.GetLogTableList(DatumTol, DatumIg);
        return Partial("_LogTableTable", LogTableList);
    }
    public IActionResult OnPostReszlet(Int32 id)
    {
        if (!As.GetJogok("LogTableView")) return new JsonResult("a1s2d3");
        LogTableRec model = As.GetLogTableById(id);
        return Partial("_LogTableDetail", model);
    }
}
