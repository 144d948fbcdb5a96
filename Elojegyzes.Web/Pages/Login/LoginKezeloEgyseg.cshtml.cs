using Elojegyzes.Models;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace Elojegyzes.Web.Pages.Login
{
    /// <summary>
    /// Unit choice after sign-in (Login sends here a staff member with more than 9 units, the
    /// Box page below for fewer): the units are the EGYSKEZEL rows of the signed-in staff member
    /// (session idkezelo) to active EGYSEG rows; the choice sets session egyseg, egysegnev and the
    /// rights in that unit (kezelojogfull) and leads to /Index. The sign-in hands over the user
    /// name encrypted with its 5-second key (c), the QR sign-in in plain (userName): either must
    /// name the user signed in on this session.
    /// </summary>
    public class LoginKezeloEgysegModel : PageModel
    {
        private readonly UserService us;
        private readonly AdminService As;

        public LoginKezeloEgysegModel(UserService us, AdminService As)
        {
            this.us = us;
            this.As = As;
        }

        public List<EgysKezelRec> GetEgysKezel { get; set; } = new List<EgysKezelRec>();

        [BindProperty]
        public decimal? Egyseg { get; set; }

        public IActionResult OnGet(string c, string userName)
        {
            string user = HttpContext.Session.GetString("username");
            int? idkezelo = HttpContext.Session.GetInt32("idkezelo");
            if (idkezelo == null || string.IsNullOrEmpty(user))
            {
                return RedirectToPage("/Account/Login", new { area = "Identity" });
            }
            if (c != null)
            {
                userName = As.GetValueUrl(c, As.GetKey());
            }
            if (userName != null && userName != user)
            {
                return RedirectToPage("/Account/Login", new { area = "Identity" });
            }
            GetEgysKezel = us.GetEgysKezel(idkezelo.Value);
            if (GetEgysKezel.Count == 0)
            {
                HttpContext.Session.SetString("altmessage", "Nem tud belépni, mert nincs hozzákqapcsolva egység!");
            }
            return Page();
        }

        public async Task<IActionResult> OnPostAsync()
        {
            int? idkezelo = HttpContext.Session.GetInt32("idkezelo");
            if (idkezelo == null)
            {
                return RedirectToPage("/Account/Login", new { area = "Identity" });
            }
            EgysKezelRec egyseg = us.GetEgysKezel(idkezelo.Value).FirstOrDefault(e => e.IF_EGYSEG == Egyseg);
            if (egyseg == null)
            {
                HttpContext.Session.SetString("altmessage", As.N("Válasszon egységet!"));
                return RedirectToPage();
            }
            HttpContext.Session.SetInt32("egyseg", (int)egyseg.IF_EGYSEG);
            HttpContext.Session.SetString("egysegnev", egyseg.EGYSEGNEV ?? "");
            HttpContext.Session.Set("kezelojogfull", await us.GetKezeloActualJogokAsync((int)egyseg.IF_EGYSEG, idkezelo.Value));
            return RedirectToPage("/Index");
        }
    }
}
