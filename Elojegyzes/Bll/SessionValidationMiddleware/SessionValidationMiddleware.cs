/*
 * Checks each request from a signed-in user against the stored UserSession rows. Invoke logs the
 * access and lets login and logout paths pass unchecked. It compares the SessionId claim with the
 * live session ID and reconciles a mismatch by rewriting the claim or re-keying the row. It then
 * enforces the row's active flag, absolute expiry and idle limit, and slides the expiry forward.
 * Each validation failure goes through HandleInvalidSession, which signs out, deletes cookies and
 * answers with a JSON 401 or a logout redirect. After the pipeline runs, a 403 becomes JSON or a
 * redirect, and exceptions become a 500 carrying a logged error number.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.SessionSetting;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Security.Claims;
using System.Text.Json;

namespace Elojegyzes.Bll.SessionValidationMiddleware
{
    public class SessionValidationMiddleware
    {
        private readonly RequestDelegate _next;
        private readonly ILogger<SessionValidationMiddleware> _logger;
        /// <summary>
        /// Scheme name used when re-issuing the sign-in ticket in UpdateSessionIdInClaimsAsync; it
        /// is the scheme name ASP.NET Core Identity uses for its application cookie.
        /// </summary>
        private const string AuthenticationScheme = "Identity.Application";
        /// <summary>
        /// Read once at construction; it serves both as the idle limit and as the length of every
        /// sliding expiry extension written to UserSession.
        /// </summary>
        private readonly int _sessionTimeoutMinutes;
        public SessionValidationMiddleware(
            RequestDelegate next,
            ILogger<SessionValidationMiddleware> logger,
            IOptions<SessionSettings> sessionSettings)
        {
            _next = next;
            _logger = logger;
            _sessionTimeoutMinutes = sessionSettings.Value.TimeoutMinutes;
        }

        /// <summary>
        /// The DbContext and SessionLoggingService are Invoke parameters because middleware is
        /// constructed once, while parameters of Invoke are resolved from each request's own scope.
        /// </summary>
        public async Task Invoke(HttpContext context, EloDbContext dbContext, SessionLoggingService sessionLogger)
        {
            try
            {
                // Both values are null for anonymous requests, and userId is null whenever the
                // principal has no NameIdentifier claim.
                var sessionId = context.User.FindFirst("SessionId")?.Value;
                var path = context.Request.Path;
                var userId = context.User.FindFirst(ClaimTypes.NameIdentifier)?.Value;

                // A missing header yields an empty value, so the comparison is false and the
                // request is treated as a normal page request.
                var isAjaxRequest = context.Request.Headers["X-Requested-With"] == "XMLHttpRequest";

                // Access is logged for any request carrying a user ID, including those on the
                // exempt paths below; keep-alive and session-ping calls are not logged.
                if (!string.IsNullOrEmpty(userId)
                    && !path.StartsWithSegments("/KeepAlive")
                    && !path.StartsWithSegments("/api/session-ping"))
                {
                    await sessionLogger.LogSessionAccessedAsync(isAjaxRequest);
                }


                // These paths skip validation entirely, so the logout URL that
                // HandleInvalidSession redirects to is itself reachable without being validated
                // and redirected again.
                if (path.StartsWithSegments("/Index") ||
                    path.StartsWithSegments("/Identity/Account/Login") ||
                    path.StartsWithSegments("/Login/LoginKezeloEgysegBox") ||
                    path.StartsWithSegments("/Identity/Account/Logout"))
                {
                    await _next(context);
                    return;
                }

                // Anonymous requests skip every session check and go straight to the rest of the
                // pipeline.
                if (context.User.Identity?.IsAuthenticated == true)
                {
                    // Without a SessionId claim the principal cannot be matched to any UserSession
                    // row, so it is rejected at once.
                    if (string.IsNullOrEmpty(sessionId))
                    {
                        await sessionLogger.LogSessionValidationFailedAsync("Missing SessionId in claims");
                        await HandleInvalidSession(context, sessionLogger, "No SessionId in claims");
                        return;
                    }

                    try
                    {
                        // Loading explicitly makes store errors surface here, where the catch
                        // below turns them into a sign-out instead of an outer 500.
                        await context.Session.LoadAsync();
                        var actualSessionId = context.Session.Id;

                        // On a mismatch, the code first looks for an active row already keyed by
                        // the live ID, then for one keyed by the claim's ID, and signs out only if
                        // neither exists.
                        if (sessionId != actualSessionId)
                        {
                            _logger.LogWarning("⚠️ Session mismatch észlelve | Claim: {ClaimSessionId}, Actual: {ActualSessionId}, User: {UserId}",
                                sessionId, actualSessionId, userId);

                            // Keresünk egy érvényes UserSession-t az AKTUÁLIS SessionId-val
                            var sessionWithActualId = await dbContext.UserSession
                                .FirstOrDefaultAsync(s => s.UserId == userId && s.SessionId == actualSessionId && s.IsActive);

                            // The row already carries the live ID, so only the claim has to
                            // change; if the ticket cannot be re-issued, the user is signed out.
                            if (sessionWithActualId != null)
                            {
                                // MINDIG a Claims frissítése mellett döntünk
                                _logger.LogInformation("✅ Érvényes UserSession található az aktuális SessionId-val, Claims frissítése...");

                                // LOG rögzítése
                                await sessionLogger.LogSessionMismatchAsync(sessionId, actualSessionId);

                                // Claims frissítése az aktuális SessionId-val
                                var updateSuccess = await UpdateSessionIdInClaimsAsync(context, actualSessionId);

                                if (updateSuccess)
                                {
                                    await sessionLogger.LogSessionRenewedAsync(20); // 20 perces meghosszabbítás

                                    _logger.LogInformation("✅ SessionId automatikusan frissítve Claims-ben: {OldId} -> {NewId}",
                                        sessionId, actualSessionId);

                                    // From here on sessionId holds the live ID, so the database
                                    // lookup below finds the same row.
                                    sessionId = actualSessionId; // Frissítjük a sessionId változót
                                }
                                else
                                {
                                    _logger.LogWarning("❌ Claims frissítése sikertelen, kijelentkeztetés...");
                                    await HandleInvalidSession(context, sessionLogger,
                                        "Failed to update SessionId in claims");
                                    return;
                                }
                            }
                            else
                            {
                                // Ha nincs UserSession az aktuális SessionId-val, akkor próbáljuk a régi ID-t frissíteni
                                var oldSessionSession = await dbContext.UserSession
                                    .FirstOrDefaultAsync(s => s.UserId == userId && s.SessionId == sessionId && s.IsActive);

                                // The row still carries the claim's old ID. It is re-keyed to the
                                // live ID, and its activity and expiry are reset, before the claim
                                // is rewritten, so that row and claim agree afterwards.
                                if (oldSessionSession != null)
                                {
                                    _logger.LogInformation("✅ Régi UserSession frissítése új SessionId-val");

                                    // UserSession frissítése az új SessionId-val
                                    oldSessionSession.SessionId = actualSessionId;
                                    oldSessionSession.LastActivity = DateTime.Now;
                                    // For example, with TimeoutMinutes of 20 and a request at
                                    // 10:00, ExpiresAt becomes 10:20.
                                    oldSessionSession.ExpiresAt = DateTime.Now.AddMinutes(_sessionTimeoutMinutes);
                                    await dbContext.SaveChangesAsync();

                                    // Claims frissítése
                                    await UpdateSessionIdInClaimsAsync(context, actualSessionId);

                                    // LOG rögzítése
                                    await sessionLogger.LogSessionRenewedAsync(20);

                                    sessionId = actualSessionId; // Frissítjük a változót
                                }
                                else
                                {
                                    _logger.LogError("❌ Egyik SessionId sem található az adatbázisban, kijelentkeztetés");
                                    // LOG rögzítése
                                    await sessionLogger.LogSessionMismatchAsync(sessionId, actualSessionId);
                                    await HandleInvalidSession(context, sessionLogger, $"Session mismatch: Claim={sessionId}, Actual={actualSessionId}");
                                    return;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception during loading or reconciliation, including a failed
                        // database save, signs the user out rather than reaching the outer
                        // handler's 500 response.
                        _logger.LogError(ex, "❌ Session load vagy mismatch kezelés hiba");
                        await sessionLogger.LogSessionValidationFailedAsync($"Session load error: {ex.Message}");
                        await HandleInvalidSession(context, sessionLogger, $"Session load exception: {ex.Message}");
                        return;
                    }

                    // SessionId alapján keresünk (mind Claims, mind Session megegyezik most)
                    var session = await dbContext.UserSession
                        .FirstOrDefaultAsync(s => s.UserId == userId && s.SessionId == sessionId);
                    // This lookup does not filter on IsActive, so a missing row and an inactive
                    // row are rejected here with the same outcome.
                    if (session == null || !session.IsActive)
                    {
                        await sessionLogger.LogSessionValidationFailedAsync("Session not found or inactive in database");
                        await HandleInvalidSession(context, sessionLogger, "Invalid session in database");
                        return;
                    }

                    // Server-side expiry check
                    if (session.ExpiresAt.HasValue)
                    {
                        // Timestamps are written and compared in local time via DateTime.Now; a
                        // row with no ExpiresAt skips this check.
                        if (session.ExpiresAt.Value < DateTime.Now)
                        {
                            await sessionLogger.LogSessionExpiredAsync($"Expired at: {session.ExpiresAt.Value}, Now: {DateTime.Now}");
                            await HandleInvalidSession(context, sessionLogger, "Session expired");
                            return;
                        }
                    }

                    // Idle timeout check
                    if (session.LastActivity.HasValue)
                    {
                        // Idle time is measured from the stored LastActivity, independently of
                        // ExpiresAt, so either limit alone can end the session.
                        var idleTime = DateTime.Now - session.LastActivity.Value;

                        // The idle limit is TimeoutMinutes. For example, with a limit of 20, last activity
                        // at 10:00 and a request at 10:21 gives 21.0 idle minutes, which signs the user out.
                        if (idleTime.TotalMinutes > _sessionTimeoutMinutes)
                        {
                            await sessionLogger.LogSessionExpiredAsync($"Idle timeout: {idleTime.TotalMinutes:F1} minutes (limit: {_sessionTimeoutMinutes})");
                            await HandleInvalidSession(context, sessionLogger, "Idle timeout exceeded");
                            return;
                        }

                        // KeepAlive kivétel
                        // 30 másodperces throttle ellen - csak ha a session > 30 sec régi
                        if (!path.StartsWithSegments("/KeepAlive") && idleTime.TotalSeconds > 30)
                        {
                            // Requests within 30 seconds of the last update leave the row
                            // untouched, and keep-alive requests are validated but never refresh
                            // it. For example, with a limit of 20 and activity at 10:05:00, a
                            // request at 10:05:10 writes nothing, while one at 10:06:00 sets
                            // LastActivity to 10:06:00 and ExpiresAt to 10:26:00.
                            session.LastActivity = DateTime.Now;
                            session.ExpiresAt = DateTime.Now.AddMinutes(_sessionTimeoutMinutes);
                            await dbContext.SaveChangesAsync();

                            await sessionLogger.LogSessionRenewedAsync(20);
                        }

                    }
                    else
                    {
                        // Ha nincs LastActivity, frissítjük most
                        session.LastActivity = DateTime.Now;
                        // A row with no LastActivity yet is stamped now, which starts both its
                        // idle clock and its expiry from this request.
                        session.ExpiresAt = DateTime.Now.AddMinutes(_sessionTimeoutMinutes);
                        await dbContext.SaveChangesAsync();

                        await sessionLogger.LogSessionRenewedAsync(20);
                    }
                }

                // Runs the rest of the pipeline; the 403 handling below inspects the response that
                // the rest of the pipeline produced.
                await _next(context);

                // 403 válasz kezelése (authorization hiba)
                if (context.Response.StatusCode == 403 && !context.Response.HasStarted)
                {
                    // AJAX kérés esetén JSON válasz
                    if (context.Request.Headers["X-Requested-With"] == "XMLHttpRequest")
                    {
                        // Reached only when a downstream component set 403 without starting the
                        // response, so the status can still be changed and a body written; AJAX
                        // callers get a JSON error body.
                        context.Response.StatusCode = 403;
                        context.Response.ContentType = "application/json";
                        await context.Response.WriteAsync(JsonSerializer.Serialize(new
                        {
                            error = "Access denied",
                            message = "Nincs jogosultsága ehhez a művelethez"
                        }));
                    }
                    else
                    {
                        // Non-AJAX callers are redirected, which replaces the 403 status with a
                        // redirect status.
                        context.Response.Redirect("/AccessDenied");
                    }
                }
            }
            catch (Exception ex)
            {
                // Globális hibakezelés middleware szinten
                using (var scope = context.RequestServices.CreateScope())
                {
                    // The error service is resolved from a new scope, separate from the request's
                    // scoped services; the returned number is shown to the user so the failure can
                    // be matched to its log entry.
                    var errorLoggerService = scope.ServiceProvider.GetRequiredService<ErrorLoggerService>();
                    var errNr = await errorLoggerService.LogExceptionReturnIdAsync(ex, context.Request.Path);

                    _logger.LogError(ex, "❌ SessionValidationMiddleware kivétel");

                    // If the response has already begun, nothing more is written, and only the
                    // logs record the failure.
                    if (!context.Response.HasStarted)
                    {
                        context.Response.StatusCode = 500;
                        context.Response.ContentType = "application/json";
                        await context.Response.WriteAsync($"Belső hiba történt - {errNr}");
                    }
                }
            }

        }

        /// <summary>
        /// Rewrites the SessionId claim on the current identity and re-issues the authentication
        /// cookie with it, returning false instead of throwing. The new ticket is persistent and
        /// expires 20 minutes from now, regardless of TimeoutMinutes.
        /// </summary>
        private async Task<bool> UpdateSessionIdInClaimsAsync(HttpContext context, string newSessionId)
        {
            try
            {
                var identity = context.User.Identity as ClaimsIdentity;
                // Without a ClaimsIdentity the claim cannot be edited, so the caller is told the
                // update failed.
                if (identity == null)
                {
                    _logger.LogError("❌ Identity nem ClaimsIdentity típusú");
                    return false;
                }

                // Régi SessionId claim eltávolítása
                var oldClaim = identity.FindFirst("SessionId");
                // Removing first keeps a single SessionId claim; because AddClaim appends,
                // FindFirst would otherwise keep returning the old value.
                if (oldClaim != null)
                {
                    identity.RemoveClaim(oldClaim);
                }

                // Új SessionId claim hozzáadása
                identity.AddClaim(new Claim("SessionId", newSessionId));

                // Authentication ticket újraírása
                await context.SignInAsync(AuthenticationScheme, new ClaimsPrincipal(identity), new AuthenticationProperties
                {
                    IsPersistent = true,
                    ExpiresUtc = DateTimeOffset.UtcNow.AddMinutes(20)
                });

                _logger.LogInformation("✅ Claims sikeresen frissítve új SessionId-val: {NewSessionId}", newSessionId);
                return true;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "❌ Claims frissítés hiba: {Message}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Ends the session: records the reason, signs out, deletes request cookies, and sends the
        /// user to the logout page. Sign-out errors are only logged, so that cookie deletion and
        /// the response still happen.
        /// </summary>
        private async Task HandleInvalidSession(HttpContext context, SessionLoggingService sessionLogger, string reason)
        {
            await sessionLogger.LogSessionInvalidatedAsync(reason);

            try
            {
                await context.SignOutAsync();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "⚠️ SignOut hiba: {Message}", ex.Message);
            }

            // Minden cookie törlése, kivéve az antiforgery cookie-kat
            foreach (var cookie in context.Request.Cookies.Keys)
            {
                // This is a case-sensitive substring match on the cookie name, so any cookie whose
                // name contains Antiforgery is kept.
                if (!cookie.Contains("Antiforgery"))
                {
                    context.Response.Cookies.Delete(cookie);
                }
            }

            // If the response has already started, no status, body or redirect is sent.
            if (!context.Response.HasStarted)
            {
                // AJAX kérés esetén JSON válasz küldése
                if (context.Request.Headers["X-Requested-With"] == "XMLHttpRequest")
                {
                    // AJAX callers get a 401 with the reason and the logout URL in the JSON body,
                    // instead of a redirect.
                    context.Response.StatusCode = 401;
                    context.Response.ContentType = "application/json";
                    await context.Response.WriteAsync(JsonSerializer.Serialize(new
                    {
                        error = "Session expired",
                        message = reason,
                        redirectUrl = "/Identity/Account/Logout?eeszt=0"
                    }));
                }
                else
                {
                    context.Response.Redirect("/Identity/Account/Logout?eeszt=0");
                }
            }
        }
    }
}
