using Microsoft.Extensions.Caching.Memory;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes.Web.Areas.Identity.Pages.Account
{
    public partial class LoginModel
    {
        /// <summary>
        /// End of the SSO sign-in (OnGetSsoValviviaAsync): UUID holds the subject of the provider's
        /// id token; the active staff record whose SSO_ID is that subject names the sign-in user
        /// (BELEPOKOD = user name). The session is then set up as after a password sign-in and the
        /// unit choice follows. Not a page handler: UUID must come from the provider's token, never
        /// from a posted form.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.RazorPages.NonHandler]
        public async Task<IActionResult> OnPostSsoAsync(string returnUrl = null)
        {
            KEZELO kezelo = await ee.KEZELO.FirstOrDefaultAsync(k => k.SSO_ID == UUID && k.AKTIVKEZELO == "I");
            Felhasznalo user = kezelo == null ? null : await userManager.FindByNameAsync(kezelo.BELEPOKOD);
            if (user == null)
            {
                HttpContext.Session.SetString("altmessage", "A kapott token érvénytelen.");
                return RedirectToPage("./Login");
            }
            await _signInManager.SignInAsync(user, isPersistent: false);
            UserName = user.UserName;
            HttpContext.Session.SetString("LogValue", UserName);
            HttpContext.Session.SetString("jelzo", "Sikeres belépés (SSO)");
            var getkezelo = await Us.GetKezeloAsync(kezelo.ID_KEZELO);
            HttpContext.Session.SetString("username", UserName);
            HttpContext.Session.Set("kezelofull", getkezelo);
            HttpContext.Session.SetInt32("idkezelo", (int)kezelo.ID_KEZELO);
            HttpContext.Session.SetString("UserId", user.Id.ToString());
            HttpContext.Session.Set("kezelojogfull", await Us.GetJogtetelFirstAsync((int)kezelo.ID_KEZELO));
            await _sessionLogger.LogUserLoginAsync();
            await _sessionLogger.LogSessionCreatedAsync(HttpContext.Session.Id, 20);
            await SessionStart(_signInManager, user);
            GetEgysKezel = await Us.GetEgysKezelAsync(kezelo.ID_KEZELO);
            var key = Guid.NewGuid().ToString("N");
            memoryCache.Set(AesCryptoJsCompat.CacheKeyFor(HttpContext.Session.Id), key, TimeSpan.FromSeconds(5));
            string cipher = AesCryptoJsCompat.EncryptToCryptoJs(UserName, key);
            return RedirectToPage(GetEgysKezel.Count > 9 ? "/Login/LoginKezeloEgyseg" : "/Login/LoginKezeloEgysegBox", new { c = cipher });
        }
    }
}
