/*
 * Admin page that encrypts or decrypts a text with Crypt and the key AdminService.Kulcs, behind
 * the "SecretEditor" right. The two bound fields act as a pair: each handler reads one and writes
 * its result into the other. The page is then rendered again showing both.
 */
using Elojegyzes.Bll;
using Elojegyzes.Data;
using static Elojegyzes.Models.Model;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using System.Security.Cryptography;

namespace Elojegyzes.Web.Pages.Admin
{
    [BindProperties]
    public class SecretEditModel : PageModel
    {
        #region privaváltozok
        private readonly EloDbContext db;
        private readonly AdminService As;

        #endregion
        #region ModelVáltozok
        public string Encrypt { get; set; }

        public string Decrypt { get; set; } 

        #endregion

        public SecretEditModel(EloDbContext db, AdminService As)
        {
            this.db = db;
            this.As = As;
        }

        #region Metódusok
        public IActionResult OnGet()
        {

            bool val = As.GetJogok("SecretEditor", true);
            if (!As.GetJogok("SecretEditor", true))
            {
                return RedirectToPage("/Index");
            }
            else
            {
                return Page();
            }
            
        }

        public void OnPostEncrypt()
        {
            if (!As.GetJogok("SecretEditor", true))
            {
                // Without the right, the handler returns and the page renders with the posted
                // values unchanged.
                return;
            }
            Crypt c = new Crypt();
            // The ModelState entry is removed so the Decrypt input shows the newly computed value.
            // Otherwise the tag helpers would prefer the posted one.
            ModelState.Remove("Decrypt");
            Decrypt =  c.Encrypt(Encrypt, AdminService.Kulcs); 

            
        }
        public void OnPostDecrypt()
        {
            if (!As.GetJogok("SecretEditor", true))
            {
                return;
            }
            Crypt c = new Crypt();
            
            // Same reason as in OnPostEncrypt: clearing the posted Encrypt lets the decrypted text
            // be displayed.
            ModelState.Remove("Encrypt");
            Encrypt = c.Decrypt(Decrypt, AdminService.Kulcs); 

        }

        #endregion

    }
}
