using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;

namespace Elojegyzes.Web.Controllers;

/// <summary>
/// The short-lived key with which a page's script encrypts the ids it posts (CryptoJS AES, as
/// AesCryptoJsCompat reads them); AdminService.GetKey / GetValue take it from the cache by the
/// session, and it is used once. The same as KezeloKarb's OnPostIdKey, for every page.
/// </summary>
[Authorize]
public class IdKeyController(IMemoryCache memoryCache) : Controller
{
    [HttpPost("/IdKey")]
    [ValidateAntiForgeryToken]
    public JsonResult Post()
    {
        string cacheKey = AesCryptoJsCompat.CacheKeyFor(HttpContext.Session.Id);
        memoryCache.Remove(cacheKey);
        string key = Guid.NewGuid().ToString("N");
        memoryCache.Set(cacheKey, key, TimeSpan.FromSeconds(10));
        return Json(new { value = key });
    }
}
