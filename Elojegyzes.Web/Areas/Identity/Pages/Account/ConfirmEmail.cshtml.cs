/*
 * Confirms a user's email address from the link's query values. Missing values redirect to the
 * index page and an unknown user id gives 404. Otherwise the Base64Url-encoded token is decoded
 * and checked by UserManager, and the outcome is left in StatusMessage for the rendered page.
 */
using System.Text;
using Elojegyzes.Data.Entities;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.UI.Services;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.WebUtilities;

namespace Elojegyzes.Web.Areas.Identity.Pages.Account
{
    public class ConfirmEmailModel : PageModel
    {
        private readonly UserManager<Felhasznalo> _userManager;

        public ConfirmEmailModel(UserManager<Felhasznalo> userManager)
        {
            _userManager = userManager;
        }

        [TempData]
        public string StatusMessage { get; set; }

        public async Task<IActionResult> OnGetAsync(string userId, string code)
        {
            if (userId == null || code == null)
            {
                return RedirectToPage("/Index");
            }

            Felhasznalo user = await _userManager.FindByIdAsync(userId);
            if (user == null)
            {
                return NotFound($"Unable to load user with ID '{userId}'.");
            }

            // The token arrives as Base64Url-encoded UTF-8, so the link must have been built with
            // the same encoding; malformed input throws here.
            code = Encoding.UTF8.GetString(WebEncoders.Base64UrlDecode(code));

            IdentityResult result = await _userManager.ConfirmEmailAsync(user, code);
            StatusMessage = result.Succeeded ? "Thank you for confirming your email." : "Error confirming your email.";

            return Page();
        }
    }
}
