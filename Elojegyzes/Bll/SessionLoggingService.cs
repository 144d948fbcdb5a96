using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes.Bll
{
    /// <summary>
    /// Comprehensive session logging service for debugging session termination issues
    /// </summary>
    public class SessionLoggingService
    {
        private readonly EloDbContext _db;
        private readonly IHttpContextAccessor _httpContextAccessor;

        public SessionLoggingService(EloDbContext db, IHttpContextAccessor httpContextAccessor)
        {
            _db = db;
            _httpContextAccessor = httpContextAccessor;
        }

        /// <summary>
        /// Logs a session-related event with full context
        /// </summary>
        public async Task LogSessionEventAsync(string eventType, string? details = null, string? sessionId = null)
        {
            try
            {
                var context = _httpContextAccessor.HttpContext;
                // Without a current request nothing is recorded. Work phases are only logged when
                // called inside an HTTP request.
                if (context == null) return;

                var userId = context.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier)?.Value;
                var userName = context.User.Identity?.Name;
                var claimSessionId = context.User.FindFirst("SessionId")?.Value;

                // Prioritás: paraméterként kapott > HttpContext.Session.Id
                // Ez biztosítja, hogy a valós session ID-t naplózzuk, ne a cookie-ban levőt
                var actualSessionId = sessionId ?? context.Session.Id;

                // Reading context.Session.Id above throws when session middleware is not
                // registered. The outer catch then drops the whole event.
                var log = new SessionLog
                {
                    UserId = userId,
                    UserName = userName,
                    SessionId = actualSessionId, // csak a bejövő paraméter vagy valós ASP.NET session ID
                    EventType = eventType,
                    EventTime = DateTime.Now,
                    IpAddress = GetClientIpAddress(context),
                    UserAgent = context.Request.Headers["User-Agent"].ToString(),
                    RequestPath = context.Request.Path,
                    Details = details,
                    ClaimSessionId = claimSessionId,
                    ServerName = Environment.MachineName
                };

                // Try to get custom session info if sessions are enabled
                try
                {
                    await context.Session.LoadAsync();
                    // IsActive reflects whether the session store loaded for this request.
                    log.IsActive = context.Session.IsAvailable;

                    // Get custom session data from UserSession table
                    if (userId != null)
                    {
                        // The lookup uses the claim's session ID, not actualSessionId, so it finds
                        // the row the login claim points to.
                        var customSession = await _db.UserSession
                            .FirstOrDefaultAsync(s => s.UserId == userId && s.SessionId == claimSessionId);

                        if (customSession != null)
                        {
                            log.LastActivity = customSession.LastActivity;
                            log.ExpiresAt = customSession.ExpiresAt;

                            // Calculate idle time
                            if (customSession.LastActivity.HasValue)
                            {
                                var idleTime = DateTime.Now - customSession.LastActivity.Value;
                                // Stores elapsed idle minutes, truncated toward zero: 7 min 59 s
                                // gives 7. Both sides use DateTime.Now, so LastActivity must be
                                // stored in local server time.
                                log.IdleTimeoutMinutes = (int)idleTime.TotalMinutes;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A session or lookup failure does not stop logging. The message is appended
                    // to Details and the row is still saved. With null details the result starts
                    // with " | Session Error:".
                    log.Details = (log.Details ?? "") + $" | Session Error: {ex.Message}";
                }

                _db.SessionLogs.Add(log);
                // This commits every pending change on the shared context, not only this log row.
                // If it fails, the log row is detached and the outer catch swallows the error.
                try
                {
                    await _db.SaveChangesAsync();
                }
                catch
                {
                    _db.Entry(log).State = EntityState.Detached;
                    throw;
                }
            }
            catch (Exception)
            {
                // Don't let logging failures break the application
            }
        }

        /// <summary>
        /// Logs when a new session is created
        /// </summary>
        public async Task LogSessionCreatedAsync(string sessionId, int? timeoutMinutes = null)
        {
            // A null timeout is reported as 20 minutes.
            await LogSessionEventAsync("SESSION_CREATED",
                $"Timeout: {timeoutMinutes ?? 20} minutes", sessionId);
        }

        /// <summary>
        /// Logs when a session is accessed/renewed (called from filter)
        /// </summary>
        public async Task LogSessionAccessedAsync(bool isAjax = false)
        {
            var details = isAjax ? "AJAX Request" : "Page Request";
            // sessionId paraméter nem kell itt, mert a LogSessionEventAsync automatikusan HttpContext-ből veszi
            await LogSessionEventAsync("SESSION_ACCESSED", details, null);
        }

        /// <summary>
        /// Logs KeepAlive ping events
        /// </summary>
        public async Task LogKeepAliveAsync(int remainingSeconds)
        {
            // Integer division truncates, so 119 seconds is written as "119s (1min)".
            await LogSessionEventAsync("KEEPALIVE",
                $"Remaining: {remainingSeconds}s ({remainingSeconds / 60}min)");
        }

        /// <summary>
        /// Logs JavaScript client-side events
        /// </summary>
        public async Task LogJavaScriptActivityAsync(string activityType, string? details = null)
        {
            // A null details value leaves the text as "activityType: ".
            await LogSessionEventAsync("JS_ACTIVITY", $"{activityType}: {details}");
        }

        /// <summary>
        /// Logs AJAX requests
        /// </summary>
        public async Task LogAjaxRequestAsync(string endpoint, string method)
        {
            await LogSessionEventAsync("AJAX_REQUEST", $"{method} {endpoint}");
        }

        /// <summary>
        /// Logs session expiry events
        /// </summary>
        public async Task LogSessionExpiredAsync(string reason)
        {
            await LogSessionEventAsync("SESSION_EXPIRED", reason);
        }

        /// <summary>
        /// Logs session validation failures
        /// </summary>
        public async Task LogSessionValidationFailedAsync(string reason)
        {
            await LogSessionEventAsync("SESSION_VALIDATION_FAILED", reason);
        }

        /// <summary>
        /// Logs session renewal events
        /// </summary>
        public async Task LogSessionRenewedAsync(int newExpiryMinutes = 20)
        {
            await LogSessionEventAsync("SESSION_RENEWED", $"Extended by {newExpiryMinutes} minutes");
        }

        /// <summary>
        /// Logs user login events
        /// </summary>
        public async Task LogUserLoginAsync()
        {
            await LogSessionEventAsync("USER_LOGIN", "User successfully logged in");
        }

        /// <summary>
        /// Logs user logout events
        /// </summary>
        public async Task LogUserLogoutAsync()
        {
            await LogSessionEventAsync("USER_LOGOUT", "User logged out");
        }

        /// <summary>
        /// Logs session mismatch events
        /// </summary>
        public async Task LogSessionMismatchAsync(string? claimSessionId, string? actualSessionId)
        {
            await LogSessionEventAsync("SESSION_MISMATCH",
                $"Claim SessionId: {claimSessionId}, Actual SessionId: {actualSessionId}");
        }

        /// <summary>
        /// Logs session invalidation events
        /// </summary>
        public async Task LogSessionInvalidatedAsync(string reason)
        {
            await LogSessionEventAsync("SESSION_INVALIDATED", reason);
        }

        /// <summary>
        /// Logs important system work phases
        /// </summary>
        /// <param name="phaseName">Name of the work phase (e.g., "DATABASE_CLEANUP", "USER_ROLE_RECALCULATION")</param>
        /// <param name="context">Additional context</param>
        public async Task LogWorkPhaseAsync(string phaseName, string? context = null)
        {
            await LogSessionEventAsync("WORK_PHASE", $"{phaseName}: {context}");
        }

        private string? GetClientIpAddress(HttpContext context)
        {
            var forwarded = context.Request.Headers["X-Forwarded-For"].FirstOrDefault();
            if (!string.IsNullOrEmpty(forwarded))
            {
                return forwarded.Split(',')[0].Trim();
            }

            var realIp = context.Request.Headers["X-Real-IP"].FirstOrDefault();
            if (!string.IsNullOrEmpty(realIp))
            {
                return realIp;
            }

            return context.Connection.RemoteIpAddress?.ToString();
        }

        /// <summary>
        /// Gets recent session logs for a specific user
        /// </summary>
        public async Task<List<SessionLog>> GetUserSessionLogsAsync(string userId, DateTime? from = null, DateTime? to = null)
        {
            var query = _db.SessionLogs.Where(s => s.UserId == userId);

            if (from.HasValue)
                query = query.Where(s => s.EventTime >= from.Value);

            if (to.HasValue)
                query = query.Where(s => s.EventTime <= to.Value);

            // Returns at most the 1000 newest events; both date bounds are inclusive.
            return await query
                .OrderByDescending(s => s.EventTime)
                .Take(1000) // Limit to prevent huge queries
                .ToListAsync();
        }

        /// <summary>
        /// Gets session timeline for debugging
        /// </summary>
        public async Task<List<SessionLog>> GetSessionTimelineAsync(string sessionId)
        {
            // Matches either the logged session ID or the claim's, oldest first, with no row
            // limit.
            return await _db.SessionLogs
                .Where(s => s.SessionId == sessionId || s.ClaimSessionId == sessionId)
                .OrderBy(s => s.EventTime)
                .ToListAsync();
        }

        /// <summary>
        /// Gets session statistics
        /// </summary>
        public async Task<Dictionary<string, int>> GetSessionStatisticsAsync(DateTime from, DateTime to)
        {
            // Both ends of the range are inclusive, and grouping yields one count per distinct
            // EventType.
            var stats = await _db.SessionLogs
                .Where(s => s.EventTime >= from && s.EventTime <= to)
                .GroupBy(s => s.EventType)
                .Select(g => new { EventType = g.Key, Count = g.Count() })
                .ToListAsync();

            return stats.ToDictionary(x => x.EventType, x => x.Count);
        }

        /// <summary>
        /// Gets sessions that have been inactive for specified minutes
        /// </summary>
        public async Task<List<SessionLog>> GetInactiveSessionsAsync(int inactiveMinutes = 5)
        {
            // The cutoff uses local time to match EventTime. For example, with the default of 5 at
            // 10:00, rows before 09:55 qualify.
            var cutoffTime = DateTime.Now.AddMinutes(-inactiveMinutes);

            // Each result is a single access event, not a distinct session. A session accessed
            // again after the cutoff can still appear through its earlier rows.
            return await _db.SessionLogs
                .Where(s => s.EventType == "SESSION_ACCESSED" && s.EventTime < cutoffTime)
                .Where(s => s.IsActive == true) // Still marked as active
                .OrderBy(s => s.EventTime)
                .Take(100) // Reasonable limit
                .ToListAsync();
        }
    }
}
