/*
 * Runs the account sign-in page: user name and password sign-in through ASP.NET Core Identity,
 * plus single sign-on handshakes whose mode comes from fe.As.F_setup values. On GET, the page
 * either stores a fresh GUID in OIDC_LOGIN and appends it to SSOM_url, or prepares PKCE values and
 * keeps the verifier in the session under a random state. Later handlers either look up the token
 * written against that GUID, or exchange an authorization code for an id_token whose sub claim
 * becomes UUID. After a successful password sign-in, the code fills the session, records a
 * UserSession row, signs in again with a SessionId claim through SessionStart, and redirects to a
 * unit selection page. OnGetSsoValviviaAsync calls GetSsoTokenAsync first and hands over to
 * OnPostSsoAsync only when UUID has been set.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Intrinsics.Arm;
using System.Runtime.Intrinsics.X86;
using System.Security.Claims;
using System.Text.Json;
using System.Text.Json.Nodes;
using Elojegyzes.Models;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Data.Entities.Login;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Configuration;
using LinqToDB.Async;
using System.Text;
using Microsoft.AspNetCore.RateLimiting;
using Elojegyzes.Bll;
using Microsoft.Extensions.Caching.Memory;

namespace Elojegyzes.Web.Areas.Identity.Pages.Account
{
    [EnableRateLimiting("login")]
    public partial class LoginModel : PageModel
    {
        private readonly SignInManager<Felhasznalo> _signInManager;
        private readonly ILogger<LoginModel> _logger;
        public UserService Us { get; }

        private readonly UserManager<Felhasznalo> userManager;
        private readonly EloDbContext ee;
        private readonly SessionServices ss;
        private readonly FESZService fe;
        private readonly IHttpClientFactory _httpClientFactory;
        public IConfiguration Conf { get; }

        /// <summary>
        /// Configuration is read for HasQRLogin and for the test and live SSO client secrets.
        /// </summary>
        private readonly IConfiguration Configuration;
        private readonly IMemoryCache memoryCache;

        private readonly SessionLoggingService _sessionLogger;

        /// <summary>
        /// Message shown by the page after a POST; OnPostAsync resets it on every call and fills it
        /// only when the user name is empty.
        /// </summary>
        [BindProperty] public string error { get; set; } = "";

        public LoginModel(SignInManager<Felhasznalo> signInManager,
            ILogger<LoginModel> logger,
            UserService Us,
            UserManager<Felhasznalo> userManager,
            EloDbContext ee,
            SessionServices ss, FESZService fe, IConfiguration conf, IHttpClientFactory httpClientFactory, SessionLoggingService sessionLogger, IConfiguration configuration,
            IMemoryCache memoryCache)
        {
            _httpClientFactory = httpClientFactory;
            _signInManager = signInManager;
            _logger = logger;
            this.Us = Us;
            this.userManager = userManager;
            this.ee = ee;
            this.ss = ss;
            this.fe = fe;
            this.Conf = conf;
            _sessionLogger = sessionLogger;
            Configuration = configuration;
            this.memoryCache = memoryCache;
            // bool.Parse throws on a missing or non-boolean HasQRLogin value, so the page cannot
            // be built without that setting.
            HasQRLogin = bool.Parse(Configuration["HasQRLogin"]);
        }

        /// <summary>
        /// This API supports the ASP.NET Core Identity default UI infrastructure and is not intended to be used
        /// directly from your code. This API may change or be removed in future releases.
        /// </summary>
        [BindProperty]
        public InputModel Input { get; set; }

        /// <summary>
        /// Single string input shared by the SSOLogin, SSOLoginCheck, GetSsoToken and Fsetup
        /// handlers: a UUID, an authorization code or a setting key, depending on the handler.
        /// </summary>
        [BindProperty]
        public GetStringRec Szoveg { get; set; }

        [BindProperty]
        public GetNumberRec DecErtek { get; set; }


        /// <summary>
        /// This API supports the ASP.NET Core Identity default UI infrastructure and is not intended to be used
        /// directly from your code. This API may change or be removed in future releases.
        /// </summary>
        public IList<AuthenticationScheme> ExternalLogins { get; set; }

        /// <summary>
        /// This API supports the ASP.NET Core Identity default UI infrastructure and is not intended to be used
        /// directly from your code. This API may change or be removed in future releases.
        /// </summary>
        public string ReturnUrl { get; set; }

        /// <summary>
        /// This API supports the ASP.NET Core Identity default UI infrastructure and is not intended to be used
        /// directly from your code. This API may change or be removed in future releases.
        /// </summary>
        [TempData]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Set only after PasswordSignInAsync succeeds, and then used for every later lookup and
        /// for the session entries.
        /// </summary>
        [BindProperty]
        public string UserName { get; set; }


        /// <summary>
        /// Its Count decides which unit selection page the sign-in redirects to.
        /// </summary>
        [BindProperty]
        public List<UserModel.EgysKezelRec> GetEgysKezel { get; set; }

        /// <summary>
        /// Sign-in mode. The GET handler tests it against "I" and "VALVIVIA" and may replace or
        /// clear it before rendering.
        /// </summary>
        [BindProperty]
        public string SSOM_login { get; set; }

        [BindProperty]
        public string SSOM_logout_url { get; set; }

        [BindProperty]
        public string SSOM_url { get; set; }

        [BindProperty]
        public decimal? SSOM_wait_sec { get; set; }

        /// <summary>
        /// Holds one of two values. On GET in mode "I" it is an upper-case GUID stored in
        /// OIDC_LOGIN. In the code exchange it is the sub claim read from the id_token.
        /// </summary>
        [BindProperty]
        public string UUID { get; set; }

        [BindProperty]
        public string SSO_ID { get; set; }

        /// <summary>
        /// PKCE pair: Code_Challenge is the SHA-256 base64url of Code_Verifier, and only the
        /// challenge and Code_State are meant to leave the server.
        /// </summary>
        [BindProperty]
        public string Code_Verifier { get; set; }

        [BindProperty]
        public string Code_Challenge { get; set; }

        [BindProperty]
        public string Code_State { get; set; }

        [BindProperty]
        public string SSO_client_id { get; set; }

        [BindProperty]
        public string SSO_redirect_uri { get; set; }

        [BindProperty]
        public bool HasQRLogin { get; set; }

        /// <summary>
        /// This API supports the ASP.NET Core Identity default UI infrastructure and is not intended to be used
        /// directly from your code. This API may change or be removed in future releases.
        /// </summary>
        public async Task OnGetAsync(string returnUrl = null)
        {
            // A null fejleszt value is treated as "I", so the GUID and PKCE branches below stay
            // reachable.
            var fejleszt = fe.As.Fejleszt(HttpContext);
            fejleszt = (fejleszt == null) ? "I" : fejleszt;
            SSOM_login = fe.As.F_setup("SSOM_login");
            SSOM_url = fe.As.F_setup("SSOM_url");
            SSOM_wait_sec = fe.As.F_setupN("SSOM_wait_sec");
            SSO_client_id = fe.As.F_setup("SSO client_id");
            SSO_redirect_uri = fe.As.F_setup("SSO redirect_uri");
            // Mode "I" defers to fejleszt. For example, SSOM_login "I" with fejleszt "N" becomes
            // "N" and falls to the else branch, while "I" with "I" takes the GUID branch.
            SSOM_login = (SSOM_login == "I") ? fejleszt : SSOM_login;
            if ((SSOM_login == "I") && (fejleszt == "I"))
            {
                // Only this branch reserves a row; when it runs, ExternalLogins and ReturnUrl are
                // left unset for the page.
                if (SSOM_url != "")
                {
                    UUID = Guid.NewGuid().ToString().ToUpper();
                    fe.As.ExecuteSql($"INSERT INTO OIDC_LOGIN (UUID) VALUES ('{UUID}')");
                    if (fe.As.AltMessage == "")
                    {
                        // The GUID is appended only when the insert left fe.As.AltMessage empty,
                        // so the URL never carries an id that has no OIDC_LOGIN row.
                        SSOM_url += UUID;
                        returnUrl ??= Url.Content("~/");
                    }
                }
            }
            else
            {
                if ((SSOM_login == "VALVIVIA") && (fejleszt == "I"))
                {
                    // 45 characters lies inside the 43 to 128 range that GenerateCodeVerifier
                    // enforces.
                    Code_Verifier = GenerateCodeVerifier(45);
                    Code_Challenge = GenerateCodeChallenge(Code_Verifier);
                    // A random state: the verifier stays in this browser's session under it.
                    Code_State = GenerateCodeVerifier(45);
                    // GetSsoTokenAsync reads this key back with the state returned alongside the
                    // code, so both steps must run in the same browser session.
                    HttpContext.Session.SetString("sso_verifier_" + Code_State, Code_Verifier);
                }
                // VALVIVIA is cleared when fejleszt is "N"; any other combination keeps the value
                // already computed.
                SSOM_login = (SSOM_login == "VALVIVIA") && (fejleszt == "N") ? "" : SSOM_login;
                if (!string.IsNullOrEmpty(ErrorMessage))
                {
                    ModelState.AddModelError(string.Empty, ErrorMessage);
                }

                returnUrl ??= Url.Content("~/");

                // Clear the existing external cookie to ensure a clean login process
                await HttpContext.SignOutAsync(IdentityConstants.ExternalScheme);

                // Loaded after the external cookie is cleared, so the list reflects the registered
                // schemes rather than a leftover external login.
                ExternalLogins = (await _signInManager.GetExternalAuthenticationSchemesAsync()).ToList();

                ReturnUrl = returnUrl;
            }
        }


        public async Task<IActionResult> OnPostAsync(string returnUrl = null)
        {
            error = "";
            returnUrl ??= Url.Content("~/");
            // An empty user name returns the page at once with the message from fe.As.Cc, before
            // any session or Identity call.
            if (string.IsNullOrEmpty(Input.UserName))
            {
                error = fe.As.Cc("Hiányosan írta be a belépési adatokat!");
                return Page();
            }
            // Sign-in goes ahead only when SanitizeText returns an empty string for both the user
            // name and the password. Otherwise control drops to the final return Page() with no
            // message.
            if (fe.SanitizeText(Input.UserName) == "" && fe.SanitizeText(Input.Password) == "")
            {
                HttpContext.Session.SetString("LogValue", Input.UserName);
                HttpContext.Session.SetString("jelzo", "Start belépés");
                ExternalLogins = (await _signInManager.GetExternalAuthenticationSchemesAsync()).ToList();
                if (ModelState.IsValid)
                {
                    // This doesn't count login failures towards account lockout
                    // To enable password failures to trigger account lockout, set lockoutOnFailure: true
                    var result = await _signInManager.PasswordSignInAsync(Input.UserName, Input.Password, false, lockoutOnFailure: false);
                    if (result.Succeeded)
                    {
                        // Loginoknál itt a kezelő keresése ID alapján
                        UserName = Input.UserName;

                        // A zero result means no kezelo id was found this way, so the fallback
                        // reads the FelhKezelo link for the Identity user id.
                        decimal ID_KEZELO = await Us.GetIdkezeloAsync(UserName);

                        if (ID_KEZELO == 0)
                        {
                            var felh = await userManager.FindByNameAsync(UserName);
                            ID_KEZELO = await ee.FelhKezelo.Where(x => x.FI_Felhasznalo == felh.Id).Select(x => x.FI_KEZELO).FirstOrDefaultAsync();
                        }
                        HttpContext.Session.SetString("LogValue", Input.UserName);
                        HttpContext.Session.SetString("jelzo", "Sikeres belépés");
                        // Megvan a kezelő adat
                        var getkezelo = await Us.GetKezeloAsync(ID_KEZELO);
                        if (getkezelo != null)
                        {
                            IList<Felhasznalo> users = await userManager.GetUsersInRoleAsync("ActiveUser");

                            var cu = users.Count;
                            HttpContext.Session.SetString("username", UserName);
                            // The whole kezelo record, its id, the user name and the Identity id
                            // are all kept in the session for later pages.
                            HttpContext.Session.Set("kezelofull", getkezelo);

                            _logger.LogInformation("User logged in.");
                            GetEgysKezel = await Us.GetEgysKezelAsync(getkezelo.ID_KEZELO);
                            HttpContext.Session.SetInt32("idkezelo", (int)getkezelo.ID_KEZELO);
                            var altmessage = HttpContext.Session.GetString("altmessage");
                            var User = await userManager.FindByNameAsync(UserName);

                            HttpContext.Session.SetString("UserId", User.Id.ToString());

                            var keztg = await Us.GetJogtetelFirstAsync((int)getkezelo.ID_KEZELO);
                            List<UserModel.GetJogtetelAct> kezjogfull = keztg;
                            HttpContext.Session.Set("kezelojogfull", kezjogfull);

                            // Felhasználói bejelentkezés logolása
                            await _sessionLogger.LogUserLoginAsync();
                            // Logged with the id of the current session, the same id that
                            // SessionStart then stores in UserSession and in the claim.
                            await _sessionLogger.LogSessionCreatedAsync(HttpContext.Session.Id, 20);


                            // Must follow PasswordSignInAsync. It signs the user in again with the
                            // SessionId claim, replacing the cookie issued by the password
                            // sign-in.
                            await SessionStart(_signInManager, User);

                            if (GetEgysKezel != null)
                            {
                                var key = Guid.NewGuid().ToString("N");           // server-generált kulcs
                                // The key is kept in the memory cache under a key derived from the
                                // session id for 5 seconds only. After that, the cached key can no
                                // longer be found and the cipher cannot be matched to it.
                                memoryCache.Set(AesCryptoJsCompat.CacheKeyFor(HttpContext.Session.Id), key, TimeSpan.FromSeconds(5));
                                string cipher = AesCryptoJsCompat.EncryptToCryptoJs(UserName, key);
                                // Ha több egysége van akkor új ablak select egység
                                if (GetEgysKezel.Count > 9)
                                {
                                    // More than nine units go to the list page. For example, 10
                                    // units lead here, while 9, or even 0, lead to
                                    // LoginKezeloEgysegBox.
                                    return RedirectToPage("/Login/LoginKezeloEgyseg", new { c = cipher });
                                }
                                else
                                {
                                    return RedirectToPage("/Login/LoginKezeloEgysegBox", new { c = cipher });
                                }

                            }
                            else
                            {
                                // A null unit list counts as a failed sign-in, even though
                                // PasswordSignInAsync has already succeeded and the session has
                                // been filled.
                                ModelState.AddModelError(string.Empty, "Invalid login attempt.");
                                return Page();
                            }
                        }
                        else
                        {
                            // Itt a Kezelőt nem találja, IS_DELETE csak 1 rekordunk van és azaz kezelő
                            if (UserName == "RootAdmin")
                            {

                                var User = await userManager.FindByNameAsync(UserName);

                                HttpContext.Session.SetString("UserId", User.Id.ToString());

                                await _sessionLogger.LogUserLoginAsync();
                                await _sessionLogger.LogSessionCreatedAsync(HttpContext.Session.Id, 20);

                                await SessionStart(_signInManager, User);
                                HttpContext.Session.SetString("firstlogin", "R");
                                return RedirectToPage("/Administrator/FelhasznaloToKezelo");
                             }
                            else
                            {
                                // The message is kept in the session rather than in ModelState,
                                // and the user stays signed in by Identity while the page is shown
                                // again.
                                HttpContext.Session.SetString("altmessage", "Nem tud belépni, mert nincs hozzákqapcsolva egység!");
                                // Azt jelenti, hogy van User, de a User nem csatlakozik kezelőhöz
                                return Page();
                            }
                        }
                    }
                    // Reached only when the password sign-in did not succeed, because every
                    // success path above returns.
                    if (result.RequiresTwoFactor)
                    {
                        return RedirectToPage("./LoginWith2fa", new { ReturnUrl = returnUrl, RememberMe = Input.RememberMe });
                    }
                    // With lockoutOnFailure false, this is true only for an account that is
                    // already locked. A wrong password alone never sets it.
                    if (result.IsLockedOut)
                    {
                        _logger.LogWarning("User account locked out.");
                        return RedirectToPage("./Lockout");
                    }
                    else
                    {
                        HttpContext.Session.SetString("LogValue", Input.UserName);
                        HttpContext.Session.SetString("jelzo", "Hibás belépés");
                        int ii = ee.Felhasznalo.Where(e => e.Id == -1).Select(e => e.Id).FirstOrDefault();
                        ModelState.AddModelError(string.Empty, "Hibás belépés.");
                        return Page();
                    }
                }
            }
            // Reached when the SanitizeText check fails or the model state is invalid.
            return Page();
        }

        public async Task<IActionResult> OnGetSsoValviviaAsync(string returnUrl = null)
        {

           // Both values come from TempData, and reading them marks them for removal, so a second
           // GET with the same request data finds no code.
           string? code = TempData["sso_code"] as string;
            string? state = TempData["sso_state"] as string;
            if (string.IsNullOrEmpty(code))
            {
                return RedirectToPage("./Login");
            }
            // Ha van code akkor keressük a tokent a serveren
             var jo = await GetSsoTokenAsync(code, state);
             // Ha eppen van valvivia token akkor véglegeüsíteni
             if (jo == null)
             {
                       fe.As.AltMessage = "Nem sikerült a token lekérése.";
                       return RedirectToPage("./Logout");
            }
            // A non-null result can still carry no UUID when the id_token has no sub claim, so the
            // two checks are separate.
            if (string.IsNullOrEmpty(UUID))
            {
                fe.As.AltMessage = "A kapott token érvénytelen.";
                return RedirectToPage("./Logout");
            }
            // UUID now holds the sub claim, and OnPostSsoAsync runs on the same instance with the
            // same returnUrl.
            var result = await OnPostSsoAsync(returnUrl);
            return result;
        }

        public JsonResult OnPostSSOLogin()
        {
            // Looks up the token stored against the UUID sent in Szoveg.Ertek. A missing row and
            // an empty token both reply with an empty string.
            string token = ee.OIDC_LOGIN.Where(o => o.UUID == Szoveg.Ertek).Select(o => o.TOKEN).FirstOrDefault();
            // Thread.Sleep holds the request thread for one second after the lookup, so every
            // reply, found or not, is delayed by that long.
            System.Threading.Thread.Sleep(1000);

            if (token != null && token.Length > 0)
            {
                GetStringRec ng = new GetStringRec(token);
                return new JsonResult(ng);
            }
            else
            {
                GetStringRec ng = new GetStringRec("");
                return new JsonResult(ng);
            }
        }

        public JsonResult OnPostSSOLoginCheck(string uuid)
        {
            // Same lookup and reply as OnPostSSOLogin but without the delay; the key is read from
            // Szoveg.Ertek.
            string token = ee.OIDC_LOGIN.Where(o => o.UUID == Szoveg.Ertek).Select(o => o.TOKEN).FirstOrDefault();
            if (token != null && token.Length > 0)
            {
                GetStringRec ng = new GetStringRec(token);
                return new JsonResult(ng);
            }
            else
            {
                GetStringRec ng = new GetStringRec("");
                return new JsonResult(ng);
            }
        }


        /// <summary>
        /// Binds the current ASP.NET session to the sign-in. It saves an active UserSession row
        /// with a UTC timestamp, then signs in again with a SessionId claim holding the same id.
        /// SaveChanges runs first, so if it throws, no claim is issued.
        /// </summary>
        public async Task SessionStart(SignInManager<Felhasznalo> signInManager, Felhasznalo user)
        {
            // 1️⃣ Session ID: the id of this session, which the session middleware compares with the claim
            var sessionId = HttpContext.Session.Id;

            // 2️⃣ Mentés az adatbázisba
            var newSession = new UserSession
            {
                UserId = user.Id.ToString(),
                SessionId = sessionId,
                CreatedAt = DateTime.UtcNow,
                IsActive = true
            };


            ee.UserSession.Add(newSession);
            ee.SaveChanges();

            // 3️⃣ Claim létrehozása és hozzáadása az aktuális principalhoz
            var claims = new List<Claim>
                    {
                new Claim("SessionId", sessionId)
                    };

            var claimsIdentity = new ClaimsIdentity(claims, IdentityConstants.ApplicationScheme);

            // 4️⃣ Claim frissítése a sessionbe
            await signInManager.SignInWithClaimsAsync(user, isPersistent: false, claims);
        }

        /// <summary>
        /// Exchanges the code in Szoveg.Ertek for tokens by posting JSON to the configured token
        /// URL. The upstream reply is returned as it came: the JSON body on success, or the
        /// upstream status code and body text on failure.
        /// </summary>
        public async Task<IActionResult> OnPostGetSsoTokenAsync()
        {
            var code_ = Szoveg.Ertek;
            var vonal = Request.Cookies["vonal"];
            var tokenUrl = fe.As.F_setup("SSO token url");
            string client_id = "";
            string client_secret = "";
            string redirect_uri = "";
            SSO_client_id = fe.As.F_setup("SSO client_id");
            // Client credentials are chosen by comparing the SSO client_id setting with the test
            // id; any other value, including an empty one, selects the live credentials.
            if (SSO_client_id == "TEST_CLIENT_ID")
            {
                client_id = "TEST_CLIENT_ID";
                client_secret = Configuration["Sso:TestClientSecret"];
                redirect_uri = "https://login-test.example/Index";
                fe.As.LogTableInsert("OnPostGetSsoTokenAsync", "20", SSO_client_id);
            }
            else
            {
                client_id = "LIVE_CLIENT_ID";
                client_secret = Configuration["Sso:LiveClientSecret"];
                redirect_uri = "https://login.example/Index";
                fe.As.LogTableInsert("OnPostGetSsoTokenAsync", "30", SSO_client_id);
            }

            var payload = new
            {
                grant_type = "authorization_code",
                client_id = client_id,
                client_secret = client_secret,
                redirect_uri = redirect_uri,
                code = code_
            };

            var client = _httpClientFactory.CreateClient();

            try
            {
                var response = await client.PostAsJsonAsync(tokenUrl, payload);

                if (response.IsSuccessStatusCode)
                {
                    var tokenResponse = await response.Content.ReadFromJsonAsync<JsonElement>();
                    return new OkObjectResult(tokenResponse);
                }
                else
                {
                    var errorContent = await response.Content.ReadAsStringAsync();
                    return StatusCode((int)response.StatusCode, new { error = "", details = errorContent });
                }
            }
            catch (Exception ex)
            {
                // A network or parse exception becomes a 500 reply whose details carry the
                // exception message.
                return StatusCode(500, new { error = "Belső szerverhiba történt.", details = ex.Message });
            }
        }


        /// <summary>
        /// Exchanges an authorization code for tokens as form data with the PKCE verifier, and sets
        /// UUID to the sub claim of the returned id_token. Returns null when the token URL is
        /// missing, the state is unknown, the reply is not a success, or anything throws.
        /// </summary>
        private async Task<JsonResult>? GetSsoTokenAsync(string code_, string state_)
        {
            string state = "";
            var tokenUrl = fe.As.F_setup("SSO token url");
            if (string.IsNullOrEmpty(tokenUrl))
            {
                return null;
            }
            // state: the verifier that the sign-in page kept in this session under state_ (mode I sends neither)
            state = string.IsNullOrEmpty(state_) ? "" : HttpContext.Session.GetString("sso_verifier_" + state_);
            if (state == null)
            {
                fe.As.LogTableInsert("GetSsoTokenAsync", "Unknown state", state_);
                return null;
            }

            // POST payload
            SSO_client_id = fe.As.F_setup("SSO client_id");
            var formData = new Dictionary<string, string>();
            if (SSO_client_id == "TEST_CLIENT_ID")
            {
                formData = new Dictionary<string, string>
                    {
                        { "client_id", "TEST_CLIENT_ID" },
                        { "client_secret", Configuration["Sso:TestClientSecret"] },
                        { "grant_type", "authorization_code" },
                        { "code", code_ },
                        { "redirect_uri", "https://login-test.example/Index" },
                        { "code_verifier", state }
                    };
                fe.As.LogTableInsert("OnPostGetSsoTokenAsync", "40", SSO_client_id);
            }
            else
            {
                formData = new Dictionary<string, string>
                    {
                        { "client_id", "LIVE_CLIENT_ID" },
                        { "client_secret", Configuration["Sso:LiveClientSecret"] },
                        { "grant_type", "authorization_code" },
                        { "code", code_ },
                        { "redirect_uri", "https://login.example/Index" },
                        { "code_verifier", state }
                    };
                fe.As.LogTableInsert("OnPostGetSsoTokenAsync", "50", SSO_client_id);
            }
            // The logged command masks client_secret, and the code never runs the command; it only
            // records it.
            var curlCommand = GenerateCurlCommand(tokenUrl, formData);
            fe.As.LogTableInsert("GetSsoTokenAsync", "CURL Request", curlCommand);
            var client = _httpClientFactory.CreateClient();
            // Accept is cleared before application/json is added, so the token request asks only
            // for JSON.
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(
                new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

            using var content = new FormUrlEncodedContent(formData);
            try
            {
                var response = await client.PostAsync(tokenUrl, content);
                if (response.IsSuccessStatusCode)
                {
                    var resultJson = await response.Content.ReadAsStringAsync();
                    // A reply without id_token makes GetProperty throw, which the catch turns into
                    // null. A token without sub leaves UUID null while this method still returns a
                    // result.
                    UUID = ExtractSubFromIdToken(JsonDocument.Parse(resultJson).RootElement.GetProperty("id_token").GetString());
                    fe.As.LogTableInsert("GetSsoTokenAsync", "Success", "token response received");
                    fe.As.LogTableInsert("GetSsoTokenAsync", "Success feldolgozva", UUID);
                    return new JsonResult(new GetStringRec(UUID));
                }
                else
                {
                    var errorResponse = await response.Content.ReadAsStringAsync();
                    fe.As.LogTableInsert("GetSsoTokenAsync", "Error", $"Token request failed with status {(int)response.StatusCode}: {errorResponse}");
                    return null;
                }
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("GetSsoTokenAsync", "Exception", ex.Message + "----" + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Builds a readable curl line for the log. Each key and value is percent-escaped and the
        /// pairs are joined with "&amp;". For example, code "a b" becomes code=a%20b, and the
        /// client_secret value always shows as ***.
        /// </summary>
        private string GenerateCurlCommand(string url, Dictionary<string, string> formData)
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("curl -v -k -i ");  // Bővítjük a képet 
            sb.Append("-H \"Content-Type: application/x-www-form-urlencoded\" ");
            sb.Append("-H \"Accept: application/json\" ");

            // Form adatok egyetlen -d paraméterben
            var formDataString = string.Join("&",
                formData.Select(kvp => $"{Uri.EscapeDataString(kvp.Key)}={(kvp.Key == "client_secret" ? "***" : Uri.EscapeDataString(kvp.Value))}"));
            
            sb.Append($"-d \"{formDataString}\" ");
            sb.Append(url);

            return sb.ToString();
        }

        /// <summary>
        /// Reads the sub claim from the middle segment of a three-part JWT by base64url-decoding it
        /// and parsing the JSON; the signature segment is not read. Returns null for an empty
        /// token, a wrong segment count, bad base64 or JSON, or a missing sub.
        /// </summary>
        private string ExtractSubFromIdToken(string idToken)
        {
            if (string.IsNullOrEmpty(idToken))
            {
                return null;
            }

            try
            {
                // Split the JWT token to get the payload part
                var tokenParts = idToken.Split('.');
                if (tokenParts.Length != 3)
                {
                    return null;
                }

                // Get the payload part (second part)
                var payload = tokenParts[1];

                // Add padding if needed for base64 decoding
                string paddedPayload = payload.Replace('-', '+').Replace('_', '/');
                // Base64url drops padding. A length of 10 (remainder 2) gets "==", a remainder of
                // 3 gets "=", and a remainder of 1 is not valid base64, so FromBase64String throws
                // into the catch.
                switch (payload.Length % 4)
                {
                    case 2: paddedPayload += "=="; break;
                    case 3: paddedPayload += "="; break;
                }

                byte[] bytes = Convert.FromBase64String(paddedPayload);
                string json = Encoding.UTF8.GetString(bytes);

                using var document = JsonDocument.Parse(json, default);
                if (document.RootElement.TryGetProperty("sub", out var subElement))
                {
                    var sub = subElement.GetString();
                    fe.As.LogTableInsert("ExtractSubFromIdToken", "SUB", sub);
                    return sub;
                }
                else
                {
                    fe.As.LogTableInsert("ExtractSubFromIdToken", "Error", "sub claim not found in token");
                    return null;
                }
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("ExtractSubFromIdToken", "Exception", ex.Message + " ---- " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Builds a random string of letters and digits from a cryptographic random source. Lengths
        /// outside 43 to 128 throw before any bytes are drawn.
        /// </summary>
        public static string GenerateCodeVerifier(int length = 64)
        {
            if (length < 43 || length > 128)
                throw new ArgumentOutOfRangeException(nameof(length),
                    "A code_verifier hossza 43 és 128 karakter között kell legyen.");

            const string allowedChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

            using var rng = System.Security.Cryptography.RandomNumberGenerator.Create();
            var bytes = new byte[length];
            rng.GetBytes(bytes);

            var sb = new char[length];
            for (int i = 0; i < length; i++)
            {
                // Each random byte is mapped onto the 62 allowed characters by remainder. For
                // example, byte 200 gives 200 % 62 = 14, which is 'O'.
                sb[i] = allowedChars[bytes[i] % allowedChars.Length];
            }

            return new string(sb);
        }

        /// <summary>
        /// Hashes the ASCII bytes of the verifier with SHA-256 and returns the result in base64url
        /// form. The 32-byte hash gives 44 base64 characters ending in one "=", so the returned
        /// challenge is always 43 characters long.
        /// </summary>
        public static string GenerateCodeChallenge(string codeVerifier)
        {
            using var sha256 = System.Security.Cryptography.SHA256.Create();
            var hash = sha256.ComputeHash(System.Text.Encoding.ASCII.GetBytes(codeVerifier));

            // Base64url encoding, ahogy a PKCE specifikáció leírja
            return Convert.ToBase64String(hash)
                .Replace("+", "-")
                .Replace("/", "_")
                .Replace("=", "");
        }

        /// <summary>
        /// Paraméter érték lekérdezése: only the settings this page itself shows before sign-in (SSO)
        /// </summary>
        /// <returns></returns>
        public JsonResult OnPostFsetup()
        {
            var ar = Szoveg.Ertek;
            // Only the four listed setting keys are returned; any other key in Szoveg.Ertek gets
            // an empty string in p_jelszo.
            var jelszo = new[] { "SSOM_login", "SSOM_url", "SSO client_id", "SSO redirect_uri" }.Contains(ar) ? fe.As.F_setup(ar) : "";
            return new JsonResult(new { p_jelszo = jelszo });
        }

        /// <summary>
        /// This API supports the ASP.NET Core Identity default UI infrastructure and is not intended to be used
        /// directly from your code. This API may change or be removed in future releases.
        /// </summary>
        public class InputModel
        {
            /// <summary>
            /// This API supports the ASP.NET Core Identity default UI infrastructure and is not intended to be used
            /// directly from your code. This API may change or be removed in future releases.
            /// </summary>
            [Required]
            public string UserName { get; set; }

            /// <summary>
            /// This API supports the ASP.NET Core Identity default UI infrastructure and is not intended to be used
            /// directly from your code. This API may change or be removed in future releases.
            /// </summary>
            [Required]
            [DataType(DataType.Password)]
            public string Password { get; set; }

            /// <summary>
            /// This API supports the ASP.NET Core Identity default UI infrastructure and is not intended to be used
            /// directly from your code. This API may change or be removed in future releases.
            /// </summary>
            [Display(Name = "Remember me?")]
            public bool RememberMe { get; set; }
        }


        /// <summary>
        /// Carries an optional authorization code as a nullable string.
        /// </summary>
        public class SsoCodeRequest
        {
            public string? Code { get; set; }
        }
    }
}
