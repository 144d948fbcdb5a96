/*
 * Signs users into the web app with a cookie session and reads the signed-in user back. LoginAsync
 * looks up an active WEBKEZELO row by username, rejects expired passwords, compares the password
 * and, on success, issues a cookie whose claims carry the row's fields. LoginWithOtpAsync and
 * CreateSessionAsync issue similar cookies for a user the caller has already fetched. The
 * NameIdentifier claim stores ID_WEBKEZELO, which GetCurrentUserAsync and GetCurrentPatientIdAsync
 * parse back to query the database, so every sign-in path must set it. The methods that sign in or
 * out need a live HttpContext from the accessor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;

namespace Elojegyzes.Bll
{
    public class LoginService(EloDbContext context, IHttpContextAccessor httpContextAccessor)
    {
        private readonly EloDbContext _context = context;
        private readonly IHttpContextAccessor _httpContextAccessor = httpContextAccessor;

        /// <summary>
        /// Returns a success flag and a message for the user. An unknown user and a wrong password
        /// get the same message. With rememberMe the cookie is persistent for 30 days; otherwise it
        /// is a session cookie that expires in 8 hours.
        /// </summary>
        public async Task<(bool Success, string Message)> LoginAsync(string username, string password, bool rememberMe = false)
        {
            // Rows with ARCHIV "I" are skipped. If several active rows share the username, the
            // first one the database returns is used.
            var user = await _context.WEBKEZELO
                .FirstOrDefaultAsync(x => x.FELHASZNALO == username && x.ARCHIV != "I");

            if (user == null)
            {
                return (false, "Invalid username or password.");
            }

            // Expiry is tested before the password, so an expired account gets this message even
            // when the password is wrong. The comparison uses local time.
            if (user.JELSZO_LEJARAT.HasValue && user.JELSZO_LEJARAT < DateTime.Now)
            {
                return (false, "Password has expired. Please contact administrator.");
            }

            string passwordHash = ComputeSha256Hash(password);

            if (user.JELSZO == passwordHash || user.JELSZO == password) // Checking for both direct and hashed
            {
                // Null string fields become empty claims, since a Claim cannot take a null value.
                var claims = new List<Claim>
                {
                    new Claim(ClaimTypes.NameIdentifier, user.ID_WEBKEZELO.ToString()),
                    new Claim(ClaimTypes.Name, user.FELHASZNALO ?? string.Empty),
                    new Claim(ClaimTypes.Email, user.EMAIL ?? string.Empty),
                    new Claim("FullName", user.NEV ?? string.Empty),
                    new Claim("PecsetSzam", user.PECSETSZAM ?? string.Empty),
                    new Claim("UserType", user.USERTYPE ?? string.Empty),
                    new Claim("Praxis", user.PRAXIS ?? string.Empty),
                    new Claim("FI_HAZIORV", user.FI_HAZIORV?.ToString() ?? string.Empty),
                    new Claim("FI_KEZELO", user.FI_KEZELO?.ToString() ?? string.Empty)
                };

                var identity = new ClaimsIdentity(claims, "Cookies");
                var principal = new ClaimsPrincipal(identity);

                var authProperties = new AuthenticationProperties
                {
                    IsPersistent = rememberMe,
                    ExpiresUtc = rememberMe ? DateTimeOffset.UtcNow.AddDays(30) : DateTimeOffset.UtcNow.AddHours(8),
                    AllowRefresh = true,
                    IssuedUtc = DateTimeOffset.UtcNow
                };

                // The null-forgiving operator assumes a request is in progress, and "Cookies" must
                // name a registered authentication scheme.
                await _httpContextAccessor.HttpContext!.SignInAsync("Cookies", principal, authProperties);

                return (true, "Login successful.");
            }

            return (false, "Invalid username or password.");
        }

        /// <summary>
        /// Builds the same kind of cookie as LoginAsync but without the FI_HAZIORV and FI_KEZELO
        /// claims. The cookie is always persistent, with an 8-hour expiry.
        /// </summary>
        private async Task<(bool Success, string Message)> CreateSessionAsync(WEBKEZELO user)
        {
            var claims = new List<Claim>
            {
                new Claim(ClaimTypes.NameIdentifier, user.ID_WEBKEZELO.ToString()),
                new Claim(ClaimTypes.Name, user.FELHASZNALO ?? string.Empty),
                new Claim(ClaimTypes.Email, user.EMAIL ?? string.Empty),
                new Claim("FullName", user.NEV ?? string.Empty),
                new Claim("PecsetSzam", user.PECSETSZAM ?? string.Empty),
                new Claim("UserType", user.USERTYPE ?? string.Empty),
                new Claim("Praxis", user.PRAXIS ?? string.Empty)
            };

            var identity = new ClaimsIdentity(claims, "Cookies");
            var principal = new ClaimsPrincipal(identity);

            var authProperties = new AuthenticationProperties
            {
                IsPersistent = true,
                ExpiresUtc = DateTimeOffset.UtcNow.AddHours(8),
                AllowRefresh = true
            };

            await _httpContextAccessor.HttpContext!.SignInAsync("Cookies", principal, authProperties);

            return (true, "Login successful.");
        }

        /// <summary>
        /// No password or code is checked here, so the caller must pass a user it has already
        /// verified. The cookie lasts 20 minutes and lacks the PecsetSzam, UserType and Praxis
        /// claims, so code that reads those claims finds none for this session.
        /// </summary>
        public async Task<(bool Success, string Message)> LoginWithOtpAsync(string email, WEBKEZELO user)
        {
            if (user == null || user.ARCHIV == "I")
            {
                return (false, "Invalid user or account is archived.");
            }

            var claims = new List<Claim>
            {
                new Claim(ClaimTypes.NameIdentifier, user.ID_WEBKEZELO.ToString()),
                new Claim(ClaimTypes.Name, user.FELHASZNALO ?? string.Empty),
                new Claim(ClaimTypes.Email, user.EMAIL ?? string.Empty),
                new Claim("FullName", user.NEV ?? string.Empty),
                new Claim("FI_KEZELO", user.FI_KEZELO?.ToString() ?? string.Empty)
            };

            var identity = new ClaimsIdentity(claims, "Cookies");
            var principal = new ClaimsPrincipal(identity);

            var authProperties = new AuthenticationProperties
            {
                IsPersistent = true,
                ExpiresUtc = DateTimeOffset.UtcNow.AddMinutes(20),
                AllowRefresh = true,
                IssuedUtc = DateTimeOffset.UtcNow
            };

            await _httpContextAccessor.HttpContext!.SignInAsync("Cookies", principal, authProperties);

            return (true, "Login successful.");
        }
        /// <summary>
        /// Reads the ID_WEBKEZELO stored in the NameIdentifier claim and looks up the linked
        /// FI_BETEG. A missing, empty or non-numeric claim yields null. If the user has several
        /// links, the query has no ordering, so which one is returned is not fixed.
        /// </summary>
        public async Task<decimal?> GetCurrentPatientIdAsync()
        {
            var username = _httpContextAccessor.HttpContext?.User?.FindFirst(ClaimTypes.NameIdentifier)?.Value;
            if (string.IsNullOrEmpty(username) || !decimal.TryParse(username, out var id)) return null;

            return await _context.WEBKEZELO_BETEG
                .Where(x => x.FI_WEBKEZELO == id)
                .Select(x => x.FI_BETEG)
                .FirstOrDefaultAsync();
        }

        public async Task LogoutAsync()
        {
            await _httpContextAccessor.HttpContext!.SignOutAsync("Cookies");
        }

        /// <summary>
        /// Reloads the row by ID without the ARCHIV filter, so a user archived after sign-in is
        /// still returned while the cookie lasts.
        /// </summary>
        public async Task<WEBKEZELO?> GetCurrentUserAsync()
        {
            var username = _httpContextAccessor.HttpContext?.User?.FindFirst(ClaimTypes.NameIdentifier)?.Value;
            if (string.IsNullOrEmpty(username) || !decimal.TryParse(username, out var id)) return null;

            return await _context.WEBKEZELO.FirstOrDefaultAsync(x => x.ID_WEBKEZELO == id);
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of the input and renders the 32-byte digest as 64 lowercase hex
        /// characters, the form LoginAsync compares with JELSZO.
        /// </summary>
        internal static string ComputeSha256Hash(string rawData)
        {
            using SHA256 sha256Hash = SHA256.Create();
            // ComputeHash - retruns byte array
            byte[] bytes = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(rawData));

            // Convert byte array to a string
            var builder = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                // "x2" pads each byte to two digits, so 10 becomes "0a" and the string length
                // stays fixed.
                builder.Append(bytes[i].ToString("x2"));
            }
            return builder.ToString();
        }
    }
}
