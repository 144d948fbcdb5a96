/*
 * Admin page that drives the loading of Pupha data through AdminServiceAsync, with every handler
 * behind the "Pupha betoltes" right. Opening the page awaits PuhpaDownloadAsync before rendering.
 * The Refresh handler returns a status partial from PuphaRefreshAsync, and the Ready handler runs
 * ExecutePuphaBetoltAsync and answers in JSON.
 */
using Elojegyzes.AsyncServices;
using Elojegyzes.Bll;
using Elojegyzes.Data;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace Elojegyzes.Web.Pages.Admin
{
    /// <summary>
    /// BindProperties binds every public settable property, here PuphaRefreshs. The private service
    /// fields are not bound.
    /// </summary>
    [BindProperties]
    public class PuphaDownloadModel : PageModel
    {
        #region ModelVáltozók
        public List<PuphaRefresh> PuphaRefreshs { get; set; }

        private readonly AdminServiceAsync adasync;
        private readonly AdminService As;
        #endregion

        public PuphaDownloadModel(AdminServiceAsync Adasync, AdminService As)
        {
            adasync = Adasync;
            this.As = As;
        }

        #region
        public async Task<IActionResult> OnGetAsync()
        {
            if (!As.GetJogok("Pupha betoltes", true))
            {
                return RedirectToPage("/Index");
            }
            await adasync.PuhpaDownloadAsync();

            return Page();
        }
        #endregion
        public async Task<IActionResult> OnPostRefreshAsync()
        {
            if (!As.GetJogok("Pupha betoltes", true))
            {
                return RedirectToPage("/Index");
            }

            var PupaRef = await adasync.PuphaRefreshAsync();

            return Partial("/Pages/Administrator/_PuphaRefresh.cshtml", PupaRef);
        }

        public async Task<IActionResult> OnPostReadyAsync()
        {


            if (!As.GetJogok("Pupha betoltes", true))
            {
                // Without the right, the caller gets the string "a1s2d3" instead of "1" or "0".
                return new JsonResult("a1s2d3"); ;
            }

            bool Ready = await adasync.ExecutePuphaBetoltAsync();

            // The JSON reply is "1" when the load reports success and "0" otherwise.
            if (Ready)
            {
                return new JsonResult("1"); ;
            }
            else
                return new JsonResult("0"); ;


        }
    }
}
