/*
 * Opens a reservation form and renders its partial view. [BindProperties] makes every public
 * settable property bind on POST, so Reservation arrives from the form already filled for the
 * partial. GET fills the page from the query: id, nev as Betegnev, activity, and e as Egyseg. Both
 * handlers first check the "ReservationPage" right and redirect to the start page without it.
 */
using Elojegyzes.Data;
using Elojegyzes.Models.Reservation;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using System;
using System.Threading.Tasks;

namespace Elojegyzes.Web.Pages.Rendido
{
    [BindProperties]
    public class ReservationModel : PageModel
    {
        private readonly EloDbContext Db;
        private readonly FESZService fe;

        public ReservationModel(EloDbContext Db, FESZService fe)
        {
            this.Db = Db;
            this.fe = fe;
        }

        public int Id { get; set; }

        public string Betegnev { get; set; }

        public string Activity { get; set; }

        public int Egyseg { get; set; }

        public ReservationRec Reservation { get; set; }

        public IActionResult OnGet(int id, string nev, string activity, string e)
        {
            if (!fe.As.GetJogok("ReservationPage", true))
            {
                return RedirectToPage("/Index");
            }
            Id = id;
            Betegnev = nev;
            Activity = activity;
            // When e is missing, Egyseg stays 0; int.Parse throws FormatException on text that is
            // not a whole number.
            if (e != null)
            {
                Egyseg = int.Parse(e);
            }
            return Page();
        }

        public async Task<IActionResult> OnPostReservationPartial()
        {
            if (!fe.As.GetJogok("ReservationPage", true))
            {
                return RedirectToPage("/Index");
            }
            // Returns only the partial, rendered from the posted Reservation, not the full page.
            return Partial("~/Pages/Rendido/_Reservation.cshtml", Reservation);
        }
    }
}
