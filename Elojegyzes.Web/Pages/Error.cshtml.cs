/*
 * Backs the error page: on GET it picks an identifier for the failed request and reads the id of
 * the last logged error from session state, so the page can show both.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.Logging;
using System.Diagnostics;

namespace Elojegyzes.Web.Pages
{
    [ResponseCache(Duration = 0, Location = ResponseCacheLocation.None, NoStore = true)]
    [IgnoreAntiforgeryToken]
    public class ErrorModel : PageModel
    {
        private readonly ILogger<ErrorModel> _logger;

        public string? RequestId { get; set; }
        public int? ErrorLogId { get; set; }
        public bool ShowRequestId => !string.IsNullOrEmpty(RequestId);

        public ErrorModel(ILogger<ErrorModel> logger)
        {
            _logger = logger;
        }

        public void OnGet()
        {
            // Uses the current diagnostic activity's id when one is running, otherwise the
            // per-request trace identifier.
            RequestId = Activity.Current?.Id ?? HttpContext.TraceIdentifier;
            // Stays null when the session holds no value under this key.
            ErrorLogId = HttpContext.Session.GetInt32("LastErrorLogId");
        }
    }
}
