/*
 * Two page models list DbLog and error log entries for a date range and show a single entry in
 * detail, each guarded by its own right (DbLogView, ErrorLogView). GET loads the last seven days
 * and renders the whole page. Lista reloads only the table partial for the posted dates, and
 * Reszlet loads one entry by id into a detail partial. Both classes have the same shape and differ
 * only in the right, the service calls and the partial names.
 */
using Elojegyzes.Bll;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace Elojegyzes.Web.Pages.Administrator;

[BindProperties]
public class DbLogViewModel : PageModel
{
    private readonly AdminService As;
    private readonly ErrorLoggerService errorLoggerService;
    public List<DbLogRec> DbLogList { get; set; } = new();
    public DbLogViewModel(AdminService As, ErrorLoggerService errorLoggerService)
    {
        this.As = As;
        this.errorLoggerService = errorLoggerService;
    }
    public DateTime DatumTol { get; set; }
    public DateTime DatumIg { get; set; }
    public async Task<IActionResult> OnGetAsync()
    {
        if (!As.GetJogok("DbLogView")) return RedirectToPage("/Index");
        // Both bounds are DateTime.Today values at midnight; for example, on day D the range is
        // D-7 00:00 to D 00:00.
        DatumIg = DateTime.Today;
        DatumTol = DateTime.Today.AddDays(-7);
        DbLogList = await errorLoggerService.GetDbLogListAsync(DatumTol, DatumIg);
        return Page();
    }
    public async Task<IActionResult> OnPostListaAsync(DateTime? datumtol, DateTime? datumig)
    {
        // A failed check answers the marker string as JSON instead of a redirect, because the
        // caller expects a fragment.
        if (!As.GetJogok("DbLogView")) return new JsonResult("a1s2d3");
        // Each missing bound falls back on its own, so posting only datumtol still ends the range
        // today.
        DatumTol = datumtol ?? DateTime.Today.AddDays(-7);
        DatumIg = datumig ?? DateTime.Today;
        DbLogList = await errorLoggerService.GetDbLogListAsync(DatumTol, DatumIg);
        return Partial("_DbLogTable", DbLogList);
    }
    public async Task<IActionResult> OnPostReszletAsync(Int32 id)
    {
        if (!As.GetJogok("DbLogView")) return new JsonResult("a1s2d3");
        // The id is passed straight to GetDbLogByIdAsync, and whatever it returns becomes the
        // detail model.
        DbLogRec model = await errorLoggerService.GetDbLogByIdAsync(id);
        return Partial("_DbLogDetail", model);
    }
}

[BindProperties]
public class ErrorLogViewModel : PageModel
{
    private readonly AdminService As;
    private readonly ErrorLoggerService errorLoggerService;
    public List<ErrorLogRec> ErrorLogList { get; set; } = new();
    public ErrorLogViewModel(AdminService As, ErrorLoggerService errorLoggerService)
    {
        this.As = As;
        this.errorLoggerService = errorLoggerService;
    }
    public DateTime DatumTol { get; set; }
    public DateTime DatumIg { get; set; }
    public async Task<IActionResult> OnGetAsync()
    {
        if (!As.GetJogok("ErrorLogView")) return RedirectToPage("/Index");
        // Same seven-day default as DbLogViewModel, ending at today's midnight.
        DatumIg = DateTime.Today;
        DatumTol = DateTime.Today.AddDays(-7);
        ErrorLogList = await errorLoggerService.GetErrorLogListAsync(DatumTol, DatumIg);
        return Page();
    }
    public async Task<IActionResult> OnPostListaAsync(DateTime? datumtol, DateTime? datumig)
    {
        if (!As.GetJogok("ErrorLogView")) return new JsonResult("a1s2d3");
        // Each missing bound again falls back separately to its seven-day default.
        DatumTol = datumtol ?? DateTime.Today.AddDays(-7);
        DatumIg = datumig ?? DateTime.Today;
        ErrorLogList = await errorLoggerService.GetErrorLogListAsync(DatumTol, DatumIg);
        return Partial("_ErrorLogTable", ErrorLogList);
    }
    public async Task<IActionResult> OnPostReszletAsync(Int32 id)
    {
        if (!As.GetJogok("ErrorLogView")) return new JsonResult("a1s2d3");
        ErrorLogRec model = await errorLoggerService.GetErrorLogByIdAsync(id);
        return Partial("_ErrorLogDetail", model);
    }
}
