/*
 * Serves the start page. On GET, an SSO code from the query string is stored in the session and
 * TempData, and the request is sent on to the Identity login page. Without a code, the handler
 * seeds a set of session keys with defaults and loads the menu for the session's egyseg value when
 * one is present. Defaults are only written to keys that are still empty, so values set by earlier
 * requests survive. The plain POST turns an NtLogin header into that same code and loops back to
 * GET. The remaining POST handlers forward bound values to fe.As and answer with JSON.
 */
using Elojegyzes.Bll;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.UI.Services;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using QRCoder;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using static QRCoder.PayloadGenerator;

namespace Elojegyzes.Web.Pages
{
    public class IndexModel : PageModel
    {
        private readonly ILogger<IndexModel> _logger;
        private readonly UserService userService;
        private readonly IUserEmailStore<Felhasznalo> _emailStore;
        private readonly IEmailSender _emailSender;
        private readonly AdminService As;
        private readonly SessionServices ss;
        private readonly ReceptService rs;
        private readonly FESZService fe;
        private readonly SignInManager<Felhasznalo> signInManager;
        public IHttpContextAccessor Accessor { get; }

        #region BindPropertyk


        /// <summary>
        /// Only used on the first visit to seed the session "lang" key, which then wins over this
        /// value.
        /// </summary>
        [BindProperty]
        public string Lang { get; set; }

        [BindProperty]
        public string MenuHtml { get; set; }

        [BindProperty]
        public List<MenuRec> Menus { get; set; }

        /// <summary>
        /// Carries the id that OnPostEESZTClose converts to decimal.
        /// </summary>
        [BindProperty]
        public IdClass idClass { get; set; }


        [BindProperty]
        public string IpAddress { get; set; }

        /// <summary>
        /// Filled from the SSO code on GET or from the NtLogin header on POST, then kept in the
        /// session key "uuid".
        /// </summary>
        [BindProperty]
        public string UUID { get; set; }


        /// <summary>
        /// Set to "kezelo" only when the query has h=k; otherwise it stays empty.
        /// </summary>
        [BindProperty]
        public string Egyeb { get; set; } = "";


        [BindProperty]
        public GetStringRec Szoveg { get; set; }

        /// <summary>
        /// Ertek1 is passed as the decimal argument and Ertek2–Ertek4 as the leading arguments of
        /// LogTableInsert.
        /// </summary>
        [BindProperty]
        public GetNSSSRec GetNSSS { get; set; }

        [BindProperty]
        public int EESZT { get; set; }

        #endregion

        public IndexModel(
            ILogger<IndexModel> logger,
            UserService UserService,
            IEmailSender emailSender,
            AdminService As,
            SessionServices ss,
            ReceptService rs,
            IHttpContextAccessor _accessor,
            FESZService fe,
            SignInManager<Felhasznalo> signInManager)
        {
            _logger = logger;
            userService = UserService;
            _emailSender = emailSender;
            this.As = As;
            this.ss = ss;
            this.rs = rs;
            this.Accessor = _accessor;
            this.fe = fe;
            this.signInManager = signInManager;
        }

        /// <summary>
        /// When code is non-empty the method returns early with a redirect, so none of the session
        /// defaults below are written on that request.
        /// </summary>
        public async Task<IActionResult> OnGetAsync(string param, string h, string code, string state = "", int eeszt = 0)
        {
            this.EESZT = eeszt;

            #region SSO lekérés

            // SSO code kezelés
            if (this.UUID == null && code != null)
            {
                // A code from the query becomes the UUID when nothing else has set it.
                this.UUID = code;
            }

            if (this.UUID == null)
            {
                UUID = "";
            }
            else
            {
                // The first UUID stored in a session is kept, so later codes do not overwrite
                // session "uuid".
                if (String.IsNullOrEmpty(HttpContext.Session.GetString("uuid")))
                {
                    HttpContext.Session.SetString("uuid", UUID);
                }
            }
            #endregion

            #region SSO sessiondatas lekérése

            if (!string.IsNullOrEmpty(code))
            {                
                // TempData carries code and state across the redirect for the login page to pick
                // up.
                TempData["sso_code"] = code;
                TempData["sso_state"] = state;
                // The ReturnUrl value is passed through unchanged to the Identity login page.
                return RedirectToPage("/Account/Login", new { area = "Identity", ReturnUrl = "SsoValvivia" });
            }
            #endregion

            #region Session adatok alapállapotba állítása

            if (String.IsNullOrEmpty(HttpContext.Session.GetString("langage_code")))
            {
                // Session.Set stores raw bytes, so ss.Lang() must return a byte array; GetString
                // above reads it back as UTF-8 text.
                HttpContext.Session.Set("langage_code", ss.Lang());
            }


            if (String.IsNullOrEmpty(HttpContext.Session.GetString("lang")))
            {
                // Defaults to "HU" when no language was posted, for example on a first GET.
                HttpContext.Session.SetString("lang", Lang == null ? "HU" : Lang);
            }

            // Reloads Lang from the session so the page always shows the session's language, not
            // the bound value.
            Lang = HttpContext.Session.GetString("lang");

            if (String.IsNullOrEmpty(HttpContext.Session.GetString("nyelv_valtas")))
            {
                HttpContext.Session.SetString("nyelv_valtas", "I");
            }

            if (String.IsNullOrEmpty(HttpContext.Session.GetString("nyelv")))
            {
                // Uses the "lang" key written just above, so this must run after it.
                HttpContext.Session.Set("nyelv", ss.Nyelvek(HttpContext, HttpContext.Session.GetString("lang")));
            }


            if (String.IsNullOrEmpty(HttpContext.Session.GetString("altmessage")))
            {
                HttpContext.Session.SetString("altmessage", "");
            }

            if (String.IsNullOrEmpty(HttpContext.Session.GetString("SpeechDataOK")))
            {
                HttpContext.Session.SetString("SpeechDataOK", "");
            }

            if (String.IsNullOrEmpty(HttpContext.Session.GetString("paramkod")))
            {
                // Only the first param seen in a session is remembered; later values are ignored
                // while the key is non-empty.
                HttpContext.Session.SetString("paramkod", param == null ? "" : param);
            }
            #endregion

            ViewData["IPAddress"] = Accessor.HttpContext.Connection.RemoteIpAddress?.ToString();

            // Fills the remaining session keys that are still empty, including "egyseg".
            GetSession();

            // Written on every GET, unlike the defaults, so it is always "1" after this page
            // loads.
            HttpContext.Session.SetString("language_megjelenites", "1");
            
            // GetSession stores "" for egyseg, so this branch only runs after another part of the
            // program has stored a real value.
            if(!String.IsNullOrEmpty(HttpContext.Session.GetString("egyseg")))
            {
                int egyseg = (int)HttpContext.Session.GetInt32("egyseg")!;
                Menus = userService.GetMenu(egyseg, "fesz");
            }

            if (!String.IsNullOrEmpty(HttpContext.Session.GetString("uuid")))
            {
                UUID = HttpContext.Session.GetString("uuid");
            }

            if (h != null && h == "k")
            {
                Egyeb = "kezelo";
            }

            return Page();
        }

        public async Task<IActionResult> OnPostAsync()
        {
            // A missing header gives empty StringValues, whose conversion to string yields null,
            // which is then replaced by "".
            UUID = (string)HttpContext.Request.Headers["NtLogin"]; ;
            if (UUID == null)
            {
                UUID = "";
            }
            else
            {
                if (String.IsNullOrEmpty(HttpContext.Session.GetString("uuid")))
                {
                    HttpContext.Session.SetString("uuid", UUID);
                }
            }
            // The GET handler receives the header value as code; a non-empty value takes the SSO
            // redirect, while an empty one skips it.
            return RedirectToPage("/Index", new { code = UUID });
        }

        /// <summary>
        /// Each key is written only when empty, so calling this repeatedly never overwrites
        /// existing session state.
        /// </summary>
        public void GetSession()
        {


            if (String.IsNullOrEmpty(HttpContext.Session.GetString("egyseg")))
            {
                HttpContext.Session.SetString("egyseg", "");
            }

            if (String.IsNullOrEmpty(HttpContext.Session.GetString("altmessage")))
            {
                HttpContext.Session.SetString("altmessage", "");
            }

            if (String.IsNullOrEmpty(HttpContext.Session.GetString("popmessage")))
            {
                HttpContext.Session.SetString("popmessage", "");
            }

            if (String.IsNullOrEmpty(HttpContext.Session.GetString("title")))
            {
                HttpContext.Session.SetString("title", "");
            }

            if (String.IsNullOrEmpty(HttpContext.Session.GetString("lang")))
            {
                HttpContext.Session.SetString("lang", "HU");
            }

            if (String.IsNullOrEmpty(HttpContext.Session.GetString("language_megjelenites")))
            {
                HttpContext.Session.SetString("language_megjelenites", "1");
            }

            if (String.IsNullOrEmpty(HttpContext.Session.GetString("username")))
            {
                // "*" is the placeholder user name until a real one is stored.
                HttpContext.Session.SetString("username", "*");
            }

            if (String.IsNullOrEmpty(HttpContext.Session.GetString("nyelv_valtas")))
            {
                HttpContext.Session.SetString("nyelv_valtas", "");
            }

            if (String.IsNullOrEmpty(HttpContext.Session.GetString("Tarolo")))
            {
                HttpContext.Session.SetString("Tarolo", "");
            }

            if (String.IsNullOrEmpty(HttpContext.Session.GetString("UtsoUtvonal")))
            {
                HttpContext.Session.SetString("UtsoUtvonal", "");
            }
            if (String.IsNullOrEmpty(HttpContext.Session.GetString("Notification")))
            {
                HttpContext.Session.SetString("Notification", "");
            }

        }


        /// <summary>
        /// Starts an external sign-in through the named authentication scheme, which defaults to
        /// "oidc".
        /// </summary>
        public IActionResult OnPostExternalLogin(string provider = "oidc")
        {
            // Visszatérés az Index oldalra
            string callbackUrl = Url.Page("/Index");

            // After the provider round-trip the user is returned to this page.
            var props = new AuthenticationProperties { RedirectUri = callbackUrl };
            return Challenge(props, provider);
        }

        public JsonResult OnPostLogTable()
        {
            // Returns an empty JSON object; the caller only learns that the request completed.
            fe.As.LogTableInsert(GetNSSS.Ertek2,GetNSSS.Ertek3, GetNSSS.Ertek4, (decimal)GetNSSS.Ertek1);
            return new JsonResult(new { }); ;
        }

        public JsonResult OnPostComment()
        {
            Comm comm = new Comm();
            // Wraps the text returned by fe.As.N in a Comm object for the JSON response.
            comm.Szoveg = fe.As.N(Szoveg.Ertek);
            return new JsonResult(comm);
        }

        public JsonResult OnPostEESZTClose()
        {
            Comm comm = new Comm();
            // The string returned by EesztClose is sent back in the Szoveg field of Comm.
            comm.Szoveg = fe.As.EesztClose((decimal)idClass.Id);
            return new JsonResult(comm);
        }
    }
}
