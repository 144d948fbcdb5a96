/*
 * Loads, edits and saves the rows that e.RendidoUpd returns for Id_kezelo and for the session's
 * "idkezelo". Every handler first checks the "RendidoOrvosUpd" right and sends the user to the
 * start page without it. GET does only that check. OnPost loads the rows and the room list.
 * OnPostSave writes the posted rows with RendOrvEgyediSave and then reads them back, so the page
 * shows what the service holds after the save.
 */
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System.Data;

namespace Elojegyzes.Web.Pages.Rendido
{
    public class RendidoOrvosUpdModel : PageModel
    {
        private readonly ElojegyzesService e;
        /// <summary>
        /// Db feeds the room dropdown; fe supplies the rights check.
        /// </summary>
        public EloDbContext Db { get; }
        public FESZService fe { get; }

        public RendidoOrvosUpdModel(ElojegyzesService E, EloDbContext Db, FESZService fe)
        {
            this.e = E;
            this.Db = Db;
            this.fe = fe;
        }

        [BindProperty]
        public decimal Id_kezelo { get; set; }

        [BindProperty]
        public List<RendidoUpdRec> RendidoUpd { get; set; }

        [BindProperty]
        public string Kezelonev { get; set; }

        [BindProperty]
        public List<SelectListItem> SzobaDD { get; set; }

        [BindProperty]
        public int Sor { get; set; }

        /// <summary>
        /// Days numbered 0 for Sunday to 6 for Saturday, as on the RendOrv page; the list is
        /// rebuilt on every read.
        /// </summary>
        [BindProperty]
        public List<SelectListItem> NapokDD
        {
            get
            {
                return new List<SelectListItem>
                {
                    new SelectListItem { Value="0", Text="Vasárnap"},
                    new SelectListItem { Value="1", Text="Hetfő"},
                    new SelectListItem { Value="2", Text="Kedd"},
                    new SelectListItem { Value="3", Text="Szerda"},
                    new SelectListItem { Value="4", Text="Csütörtök"},
                    new SelectListItem { Value="5", Text="Péntek"},
                    new SelectListItem { Value="6", Text="Szombat"},
                };
            }
        }

        public IActionResult OnGet()
        {
            if (!fe.As.GetJogok(new[] { "RendidoOrvosUpd" }, true))
            {
                return RedirectToPage("/Index");
            }
            return Page();
        }

        public IActionResult OnPost()
        {
            if (!fe.As.GetJogok(new[] { "RendidoOrvosUpd" }, true))
            {
                return RedirectToPage("/Index");
            }
            // The session must hold "idkezelo"; .Value on a missing value throws
            // InvalidOperationException.
            RendidoUpd = e.RendidoUpd(Id_kezelo, HttpContext.Session.GetInt32("idkezelo").Value);
            // Rebuilt on each post so the redisplayed page has its room choices.
            SzobaDD = KezSzobaDD();
            return Page();
        }

        /// <summary>
        /// Non-archived rooms (ARCHIV "N"), sorted by name in memory after ToList, with a blank
        /// first entry meaning no room.
        /// </summary>
        public List<SelectListItem> KezSzobaDD()
        {
            List<SelectListItem> list = (from t in Db.KEZELOSZOBA.Where(ek => ek.ARCHIV == "N").Select(ek => new { Id = ek.ID_KEZELOSZOBA, KezeloNev = ek.MEGNEV }).ToList()
                                         select new SelectListItem
                                         {
                                             Value = t.Id.ToString(),
                                             Text = t.KezeloNev
                                         }).OrderBy(t => t.Text).ToList();
            list.Insert(0, new SelectListItem
            {
                Value = "",
                Text = ""
            });
            return list;
        }

        public IActionResult OnPostSave()
        {
            if (!fe.As.GetJogok(new[] { "RendidoOrvosUpd" }, true))
            {
                return RedirectToPage("/Index");
            }
            // Saves the posted rows under the current session's "idkezelo".
            e.RendOrvEgyediSave(RendidoUpd, Id_kezelo, HttpContext.Session.GetInt32("idkezelo").Value);
            // Reads the rows back so the form shows the stored state rather than the posted one.
            RendidoUpd = e.RendidoUpd(Id_kezelo, HttpContext.Session.GetInt32("idkezelo").Value);
            SzobaDD = KezSzobaDD();
            return Page();
        }
    }
}
