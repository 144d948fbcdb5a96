/*
 * Edits the text entries held for one language code. GET takes the language from the query or the
 * session and loads its entries. Save posts the edited entries back, and a plain post only
 * redirects, so each ends by reloading through GET with the chosen language. Every handler
 * requires the "LanguagePage" right.
 */
using Elojegyzes.Models;
using Elojegyzes.Services;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;

namespace Elojegyzes.Web.Pages.Szotarak
{
    /// <summary>
    /// Binds every public property from the posted form, so Nyelv and the Lang rows arrive filled
    /// on POST.
    /// </summary>
    [BindProperties]
    public class LanguageModel : PageModel
    {
        private readonly SessionServices sz;
        public string Nyelv { get; set; } = "HU";
        private readonly FESZService fe;
        public LanguageModel(SessionServices Sz, FESZService fe)
        {
            sz = Sz;
            this.fe = fe;
        }
        public List<LangRecord> Lang { get; set; }

        public List<SelectListItem> Language { get; set; }

        public IActionResult OnGet(string nyelv)
        {
            if (!fe.As.GetJogok(new[] { "LanguagePage" }, true))
                return RedirectToPage("/Index");

            Language = HttpContext.Session.Get<List<SelectListItem>>("langage_code");
            if (nyelv != null)
            {
                Nyelv = nyelv;
            }
            else
            {
                // Without a nyelv query value, the session "lang" entry replaces the "HU" default,
                // and it may be null if the session holds none.
                Nyelv = HttpContext.Session.GetString("lang");
            }
            Lang = sz.GetLang(HttpContext, Nyelv);
            return Page();
        }

        public IActionResult OnPostSave()
        {
            if (!fe.As.GetJogok(new[] { "LanguagePage" }, true))
                return RedirectToPage("/Index");

            Dictionary<string, string> l = new Dictionary<string, string>();
            for (int i = 0; i < Lang.Count; i++)
            {
                if (Lang[i].text != null && Lang[i].value != null)
                    l.Add(Lang[i].text, Lang[i].value);
            }
            sz.SaveLang(Nyelv, l);
            return RedirectToPage("/Szotarak/Language", new { nyelv = Nyelv });
        }

        public IActionResult OnPost()
        {
            if (!fe.As.GetJogok(new[] { "LanguagePage" }, true))
                return RedirectToPage("/Index");

            return RedirectToPage("/Szotarak/Language", new { nyelv = Nyelv });
        }

    }
}
