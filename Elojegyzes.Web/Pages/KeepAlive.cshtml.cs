/*
 * Lets a signed-in client check or extend its session. Both handlers identify the caller by the
 * NameIdentifier claim and a custom "SessionId" claim, and look up the matching UserSession row.
 * GET reads ExpiresAt and reports the remaining seconds without changing anything. POST stamps the
 * ASP.NET Core session, moves LastActivity to now and ExpiresAt 20 minutes ahead, then writes
 * audit entries through SessionLoggingService. GET reports failures as 401 or 500, while POST
 * always answers 200 with success=false and an error text.
 */
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Elojegyzes.Web.Pages
{
    /// <summary>
    /// Session keep-alive endpoint
    /// POST /KeepAlive
    /// 
    /// Biztosítja hogy a session ne járjon le aktivitás közben
    /// - Frissíti ASP.NET Core session-t
    /// - Frissíti UserSession.LastActivity-t DB-ben
    /// - Frissíti UserSession.ExpiresAt-t
    /// - Naplóz SessionLog bejegyzést
    /// </summary>
    public class KeepAliveModel : PageModel
    {
        private readonly ILogger<KeepAliveModel> _logger;
        private readonly SessionLoggingService _sessionLogger;
        /// <summary>
        /// Database context holding the UserSession table that both handlers query.
        /// </summary>
        private readonly EloDbContext _db;

        public KeepAliveModel(
            ILogger<KeepAliveModel> logger,
            SessionLoggingService sessionLogger,
            EloDbContext db)
        {
            _logger = logger;
            _sessionLogger = sessionLogger;
            _db = db;
        }

        /// <summary>
        /// GET - Session állapot lekérése
        /// Csak ellenőrizzük a session-t anélkül hogy renew-olnánk
        /// </summary>
        public async Task<IActionResult> OnGetAsync([FromQuery] bool check = false)
        {
            // The user id comes from the authentication cookie's claims, not from the ASP.NET Core
            // session.
            var userId = HttpContext.User.FindFirst(ClaimTypes.NameIdentifier)?.Value;
            var sessionId = HttpContext.User.FindFirst("SessionId")?.Value;

            if (string.IsNullOrEmpty(userId))
            {
                _logger.LogWarning("❌ KeepAlive GET: UserId hiányzik!");
                return new UnauthorizedObjectResult(new { success = false, error = "Not authenticated" });
            }

            try
            {
                // Load session from ASP.NET Core
                await HttpContext.Session.LoadAsync();

                // Lekérde UserSession-t DB-ből
                var userSession = await _db.UserSession
                    .FirstOrDefaultAsync(s => 
                        s.UserId == userId && 
                        s.SessionId == sessionId &&
                        s.IsActive);

                // A missing, mismatched or inactive row is reported as 401 so the client can treat
                // the session as ended.
                if (userSession == null)
                {
                    _logger.LogWarning(
                        "⚠️ KeepAlive GET: UserSession nem található vagy inaktív! UserId: {UserId}",
                        userId);
                    return new UnauthorizedObjectResult(new { success = false, error = "Session not found or inactive" });
                }

                // Számítsuk a hátralévő időt
                var now = DateTime.Now;
                // A row without ExpiresAt is treated as expiring 20 minutes from now, the same
                // window that POST writes.
                var expiresAt = userSession.ExpiresAt ?? now.AddMinutes(20);
                // Clamped at zero for rows already past expiry: with expiry at 10:20:00 and now at
                // 10:25:00, the difference is −300 s, so 0 is returned; at 10:05:00 it is 900 s.
                var secondsRemaining = Math.Max(0, (int)(expiresAt - now).TotalSeconds);

                _logger.LogInformation(
                    "✅ KeepAlive GET: Session ellenőrzés | User: {UserId} | Hátralévő: {Remaining}s", 
                    userId, secondsRemaining);

                // lastActivity here is the current server time, not the stored LastActivity, and
                // sessionId is the ASP.NET Core session id rather than the claim.
                return new JsonResult(new
                {
                    success = true,
                    sessionExpiresIn = secondsRemaining,
                    expiresAt = expiresAt,
                    lastActivity = now,
                    sessionId = HttpContext.Session.Id
                });
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, 
                    "❌ KeepAlive GET hiba: {Message}", 
                    ex.Message);

                return StatusCode(500, new { success = false, error = ex.Message });
            }
        }

        /// <summary>
        /// POST - Session megújítása
        /// Frissíti:
        /// 1. ASP.NET Core Session (memória)
        /// 2. UserSession.LastActivity (DB)
        /// 3. UserSession.ExpiresAt (DB)
        /// 4. SessionLog bejegyzés (audit)
        /// </summary>
        public async Task<IActionResult> OnPostAsync([FromBody] KeepAliveRequest request)
        {
            var userId = HttpContext.User.FindFirst(ClaimTypes.NameIdentifier)?.Value;
            var sessionId = HttpContext.User.FindFirst("SessionId")?.Value;

            if (string.IsNullOrEmpty(userId))
            {
                _logger.LogWarning("❌ KeepAlive: UserId hiányzik!");
                await _sessionLogger.LogSessionValidationFailedAsync("KeepAlive without UserId");
                // Failure is returned with status 200 and success=false, unlike the GET handler's
                // 401.
                return new JsonResult(new { success = false, error = "Not authenticated" });
            }

            if (!HttpContext.Session.IsAvailable)
            {
                _logger.LogWarning("❌ KeepAlive: Session nem elérhető! UserId: {UserId}", userId);
                await _sessionLogger.LogSessionValidationFailedAsync("Session not available in KeepAlive");
                return new JsonResult(new { success = false, error = "Session not available" });
            }

            try
            {
                // ═══════════════════════════════════════════════════════════════
                // 1️⃣  Renew ASP.NET Core Session (memória)
                // ═══════════════════════════════════════════════════════════════
                HttpContext.Session.SetString("LastActivity", DateTime.UtcNow.ToString("O"));
                // Committing writes the session to its store now, which also restarts the
                // session's idle timeout.
                await HttpContext.Session.CommitAsync();

                // ═══════════════════════════════════════════════════════════════
                // 2️⃣  Update UserSession DB (last activity, expires at)
                // ═══════════════════════════════════════════════════════════════
                var userSession = await _db.UserSession
                    .FirstOrDefaultAsync(s => 
                        s.UserId == userId && 
                        s.SessionId == sessionId);

                if (userSession != null)
                {
                    var inactiveSeconds = 0.0;
                    // The gap is measured before LastActivity is overwritten; for example, a
                    // previous value of 10:00:00 and a request at 10:03:30 give 210 seconds.
                    if (userSession.LastActivity.HasValue)
                    {
                        inactiveSeconds = (DateTime.Now - userSession.LastActivity.Value).TotalSeconds;
                    }

                    userSession.LastActivity = DateTime.Now;
                    // The 20-minute window here matches the GET fallback, the value passed to
                    // LogSessionRenewedAsync and expiresIn in the response, so all four must
                    // change together.
                    userSession.ExpiresAt = DateTime.Now.AddMinutes(20);
                    
                    await _db.SaveChangesAsync();

                    // ═══════════════════════════════════════════════════════════════
                    // 3️⃣  Log to SessionLog (audit trail)
                    // ═══════════════════════════════════════════════════════════════
                    await _sessionLogger.LogKeepAliveAsync(request?.RemainingSeconds ?? 0);
                    await _sessionLogger.LogSessionRenewedAsync(20);

                    _logger.LogInformation(
                        "✅ KeepAlive OK | User: {UserId} | Inaktív volt: {Inactive}s | Context: {Context}", 
                        userId, 
                        Math.Round(inactiveSeconds, 0),
                        request?.Context ?? "unknown");

                    // lastActivity is reported in UTC, while the database columns are written with
                    // local time.
                    return new JsonResult(new
                    {
                        success = true,
                        lastActivity = DateTime.UtcNow,
                        sessionId = HttpContext.Session.Id,
                        userId = userId,
                        expiresIn = 20,
                        inactiveSeconds = Math.Round(inactiveSeconds, 0)
                    });
                }
                else
                {
                    _logger.LogWarning(
                        "⚠️ KeepAlive: UserSession nem található! UserId: {UserId}, SessionId: {SessionId}", 
                        userId, sessionId);
                    
                    await _sessionLogger.LogSessionValidationFailedAsync(
                        $"UserSession not found: {userId}/{sessionId}");

                    return new JsonResult(new
                    {
                        success = false,
                        error = "Session not found in database"
                    });
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, 
                    "❌ KeepAlive hiba: {Message}", 
                    ex.Message);

                // The failure is also sent to the session audit log; this call is not guarded, so
                // an exception raised here leaves the handler.
                await _sessionLogger.LogSessionValidationFailedAsync(
                    $"KeepAlive error: {ex.Message}");

                return new JsonResult(new
                {
                    success = false,
                    error = ex.Message
                });
            }
        }
    }

    /// <summary>
    /// Request model a klienstől jött adatokhoz
    /// </summary>
    public class KeepAliveRequest
    {
        /// <summary>
        /// Mennyi idő van hátra a session-ból (másodperc)
        /// </summary>
        public int RemainingSeconds { get; set; }
        
        /// <summary>
        /// Miért renewelodott?
        /// </summary>
        public string Context { get; set; }
    }
}
