/*
 * Implements a QR sign-in handshake between two clients, using IMemoryCache as the shared state
 * keyed by a random GUID code. GenerateCode stores a pending entry for five minutes. QRLogin
 * checks a password posted with that code and marks the entry authenticated. CheckQRLogin lets the
 * other side poll for the result. CompleteQRLogin consumes the entry, fills the session, records a
 * UserSession row and signs the user in. The calls must come in that order within the cache
 * lifetime, because QRLogin and CompleteQRLogin both fail once the code has left the cache.
 */
using System.Security.Claims;
using System.Text.Json;
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.RateLimiting;
using Microsoft.Extensions.Caching.Memory;

namespace Elojegyzes.Web.Controllers;

/// <summary>
/// Routes resolve to api/Mobile.
/// </summary>
[ApiController]
[Route("api/[controller]")]
public class MobileController : Controller
{
    private readonly SignInManager<Felhasznalo> _signInManager;
    private readonly UserManager<Felhasznalo> _userManager;
    private readonly IMemoryCache _cache;
    private readonly EloDbContext _context;
    private readonly UserService _userService;
    private readonly SessionLoggingService _sessionLogger;
    private readonly ILogger<MobileController> _logger;
    
    public MobileController(SignInManager<Felhasznalo> signInManager,
        UserManager<Felhasznalo> userManager,
        IMemoryCache cache,
        EloDbContext context,
        UserService userService,
        SessionLoggingService sessionLogger,
        ILogger<MobileController> logger)
    {
        _signInManager = signInManager;
        _userManager = userManager;
        _cache = cache;
        _context = context;
        _userService = userService;
        _sessionLogger = sessionLogger;
        _logger = logger;
    }
    
    [HttpPost("generate-code")]
    public IActionResult GenerateCode()
    {
        var code = Guid.NewGuid().ToString();
        // The entry gets an absolute lifetime of five minutes from now. The code is the only thing
        // that links the later calls to it.
        _cache.Set(code, new MobileLoginData { IsAuthenticated = false }, TimeSpan.FromMinutes(5));
        return Ok(new { Code = code });
    }

    // Password tries count with the sign-in page's requests (rate policy login, per address).
    [HttpPost("qrlogin")]
    [EnableRateLimiting("login")]
    public async Task<IActionResult> QRLogin([FromBody] MobileLoginRequest request)
    {
        // The null-conditional checks also cover a null body. The short tipus values tell the
        // caller which check failed.
        if (string.IsNullOrEmpty(request?.Code) || string.IsNullOrEmpty(request?.Password))
        {
            return BadRequest(new { success = false, tipus = "datamissing" });
        }

        if (string.IsNullOrEmpty(request.UserName) && string.IsNullOrEmpty(request.UserId))
        {
            return BadRequest(new { success = false, tipus = "datamiss" });
        }

        // Timestamp is Unix milliseconds from the client, accepted within five minutes either side
        // of the server clock. A client clock six minutes off is rejected, and an omitted
        // Timestamp (0) is always rejected.
        var timestamp = DateTimeOffset.FromUnixTimeMilliseconds(request.Timestamp).UtcDateTime;
        if (Math.Abs((DateTime.UtcNow - timestamp).TotalMinutes) > 5)
        {
            return BadRequest(new { success = false, tipus = "exp" });
        }

        if (!_cache.TryGetValue<MobileLoginData>(request.Code, out var loginData))
        {
            return BadRequest(new { success = false, tipus = "keysearch" });
        }

        Felhasznalo? user = null;
        // UserName takes precedence, and UserId is used only when UserName is empty.
        if (!string.IsNullOrEmpty(request.UserName))
            user = await _userManager.FindByNameAsync(request.UserName);
        else if (!string.IsNullOrEmpty(request.UserId))
            user = await _userManager.FindByIdAsync(request.UserId);

        if (user != null)
        {
            // Checks the password without issuing a sign-in. With lockoutOnFailure false, a wrong
            // password does not add to the account's failed-access count.
            var result = await _signInManager.CheckPasswordSignInAsync(user, request.Password, lockoutOnFailure: false);
            if (result.Succeeded)
            {
                loginData.UserId = user.Id.ToString();
                loginData.Username = user.Nev;
                loginData.IsAuthenticated = true;
                // Setting the entry again replaces it, so the five-minute lifetime restarts from
                // the successful password check.
                _cache.Set(request.Code, loginData, TimeSpan.FromMinutes(5));
                return Ok(new { success = true, tipus = "" });
            }
        }

        // An unknown user and a wrong password get the same response.
        return BadRequest(new { success = false, tipus = "wp" });
    }

    [HttpGet("checkqrlogin/{code}")]
    public IActionResult CheckQRLogin(string code)
    {
        // Always answers 200 and never removes the entry. A pending code and an expired or unknown
        // code give the same false body.
        if (_cache.TryGetValue<MobileLoginData>(code, out var loginData))
        {
            if (loginData.IsAuthenticated)
            {
                return Ok(new { isSuccess = true, success = true, userId = loginData.UserId, username = loginData.Username });
            }
            else
            {
                return Ok(new { isSuccess = false, success = false });
            }
        }
        else
        {
            return Ok(new { isSuccess = false, success = false });
        }
    }

    [HttpPost("completeqrlogin")]
    public async Task<IActionResult> CompleteQRLogin([FromBody] CompleteLoginRequest request)
    {
        if (string.IsNullOrEmpty(request?.Code))
        {
            return BadRequest(new { success = false, tipus = "nocode" });
        }
  
        if (_cache.TryGetValue<MobileLoginData>(request.Code, out var loginData))
        {
            // The entry is removed before its state is checked, so a code completes at most once.
            // Calling this for a still-pending code also ends that handshake.
            _cache.Remove(request.Code);

            if (loginData.IsAuthenticated)
            {
                // UserId is set whenever IsAuthenticated was set true, which justifies the
                // null-forgiving operator.
                var user = await _userManager.FindByIdAsync(loginData.UserId!);
                if (user != null)
                {
                    var getidkezelo = await _userService.GetIdkezeloAsync(user.UserName);
                    // These two values are written before the GetKezelo check, so they stay in the
                    // session on every branch below, including the 400 one.
                    HttpContext.Session.SetString("LogValue", user.UserName);
                    HttpContext.Session.SetString("jelzo", "Sikeres belépés (QR)");

                    KezeloFullRec? getkezelo = _userService.GetKezelo(getidkezelo);

                    if (getkezelo != null)
                    {
                        HttpContext.Session.SetString("username", user.UserName);
                        string getkezelofull = JsonSerializer.Serialize(getkezelo);
                        HttpContext.Session.SetString("kezelofull", getkezelofull);
                        HttpContext.Session.SetInt32("idkezelo", (int)getkezelo.ID_KEZELO);
                        HttpContext.Session.SetString("UserId", user.Id.ToString());
                        // ISession.Set stores a byte array, so the permission data goes into the
                        // session as raw bytes.
                        HttpContext.Session.Set("kezelojogfull", await _userService.GetJogtetelFirstAsync((int)getkezelo.ID_KEZELO));
                        _logger.LogInformation("User logged in via QR.");
                        await _sessionLogger.LogUserLoginAsync();
                        await _sessionLogger.LogSessionCreatedAsync(HttpContext.Session.Id, 20);
                        await SessionStart(_signInManager, user);
                        
                        List<EgysKezelRec>? egysegek = await _userService.GetEgysKezelAsync(getkezelo.ID_KEZELO);
                        string redirectUrl;
                        // More than nine units leads to LoginKezeloEgyseg. Nine or fewer, or a
                        // null list, leads to LoginKezeloEgysegBox, so 10 goes to the first page
                        // and 9 to the second.
                        if (egysegek != null && egysegek.Count > 9)
                        {
                            redirectUrl = Url.Page("/Login/LoginKezeloEgyseg", new { userName = user.UserName })!;
                        }
                        else
                        {
                            redirectUrl = Url.Page("/Login/LoginKezeloEgysegBox", new { userName = user.UserName })!;
                        }
                        return Ok(new { success = true, tipus = "", redirectUrl });
                    }
                    else if (user.UserName == "RootAdmin")
                    {
                        HttpContext.Session.SetString("UserId", user.Id.ToString());
                        await _sessionLogger.LogUserLoginAsync();
                        await _sessionLogger.LogSessionCreatedAsync(HttpContext.Session.Id, 20);
                        await SessionStart(_signInManager, user);
                        HttpContext.Session.SetString("firstlogin", "R");
                        return Ok(new { success = true, redirectUrl = Url.Page("/Administrator/FelhasznaloToKezelo") });
                    }
                    else
                    {
                        return BadRequest(new { success = false, tipus = "wp" });
                    }
                }
            }
        }

        // Also reached when the code is missing or expired, when the entry was never
        // authenticated, or when the user no longer exists.
        return BadRequest(new { success = false, tipus = "wp" });
    }

    /// <summary>
    /// Both callers write session values first, so the session is established and its Id is the one
    /// later requests carry. The UserSession row is saved before sign-in, so it exists once the
    /// claim is issued.
    /// </summary>
    private async Task SessionStart(SignInManager<Felhasznalo> signInManager, Felhasznalo user)
    {
        // The id of this session, which the session middleware compares with the claim.
        string? sessionId = HttpContext.Session.Id;
        var session = new UserSession
        {
            UserId = user.Id.ToString(),
            SessionId = sessionId,
            CreatedAt = DateTime.UtcNow,
            IsActive = true
        };
        _context.UserSession.Add(session);
        await _context.SaveChangesAsync();

        var additionalClaims = new List<Claim>
        {
            new Claim("SessionId", sessionId)
        };

        // isPersistent false issues a non-persistent sign-in. The extra SessionId claim ties the
        // identity to the row saved above.
        await signInManager.SignInWithClaimsAsync(user, isPersistent: false, additionalClaims);
    }
}

public class MobileLoginRequest
{
    public string? Code { get; set; }
    public string? UserId { get; set; }
    public string? UserName { get; set; }
    public string? Password { get; set; }
    public long Timestamp { get; set; }
}

public class CompleteLoginRequest
{
    public string? Code { get; set; }
}

/// <summary>
/// The cached state for one code. UserId and Username are filled only after a successful password
/// check, and QRLogin updates the same object before re-setting it.
/// </summary>
public class MobileLoginData
{
    public string? UserId { get; set; }
    public string? Username { get; set; }
    public bool IsAuthenticated { get; set; }
}
