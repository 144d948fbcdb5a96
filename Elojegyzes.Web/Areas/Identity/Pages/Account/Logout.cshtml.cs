using System.Security.Claims;
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;

namespace Elojegyzes.Web.Areas.Identity.Pages.Account
{
    /// <summary>
    /// Sign-out (the layout's link, the middleware's redirect on an invalid session): the session
    /// record (UserSession) is closed, USER_LOGOUT goes to SessionLog, the sign-in cookie, the
    /// session and its cookie are cleared, and the sign-in page follows.
    /// </summary>
    public class LogoutModel : PageModel
    {
        private readonly SignInManager<Felhasznalo> signInManager;
        private readonly SessionLoggingService sessionLogger;
        private readonly EloDbContext db;
        private readonly SessionOptions sessionOptions;

        public LogoutModel(SignInManager<Felhasznalo> signInManager, SessionLoggingService sessionLogger, EloDbContext db, IOptions<SessionOptions> sessionOptions)
        {
            this.sessionOptions = sessionOptions.Value;
            this.signInManager = signInManager;
            this.sessionLogger = sessionLogger;
            this.db = db;
        }

        public Task<IActionResult> OnGetAsync() => SignOutAsync();

        public Task<IActionResult> OnPostAsync() => SignOutAsync();

        private async Task<IActionResult> SignOutAsync()
        {
            string userId = User.FindFirst(ClaimTypes.NameIdentifier)?.Value;
            string sessionId = User.FindFirst("SessionId")?.Value;
            if (userId != null)
            {
                List<UserSession> open = await db.UserSession
                    .Where(s => s.UserId == userId && s.IsActive && (s.SessionId == sessionId || s.SessionId == HttpContext.Session.Id))
                    .ToListAsync();
                open.ForEach(s => s.IsActive = false);
                await db.SaveChangesAsync();
                await sessionLogger.LogUserLogoutAsync();
            }
            await signInManager.SignOutAsync();
            HttpContext.Session.Clear();
            // The next sign-in gets a new session id: the closed UserSession row keeps the old one
            // (the session middleware clears cookies the same way on an invalid session).
            Response.Cookies.Delete(sessionOptions.Cookie.Name);
            return RedirectToPage("./Login");
        }
    }
}
