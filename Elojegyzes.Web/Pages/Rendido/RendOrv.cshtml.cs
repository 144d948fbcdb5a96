/*
 * Edits the list of schedule rows for Id_kezelo: the rows come from ElojegyzesService, are changed
 * in the posted form and are written back through the same service. A plain GET only checks the
 * "RendOrvPage" right and loads nothing. The default POST can first run the activation, then
 * always reloads through Tolt. OnPostUjsor appends an unsaved row and redisplays the page.
 * OnPostMentes saves, optionally activates, then redirects. Each handler that redisplays the page
 * rebuilds the room dropdown and the active-time list itself.
 */
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.RazorPages;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes.Web.Pages.Rendido
{
    public class RendOrvModel : PageModel
    {
        private readonly ElojegyzesService eService;
        private readonly UserService uService;
        private readonly EloDbContext db;
        private readonly FESZService fe;

        public RendOrvModel(ElojegyzesService eService, UserService uService, EloDbContext Db, FESZService fe)
        {
            this.eService = eService;
            this.uService = uService;
            db = Db;
            this.fe = fe;
        }

        [BindProperty]
        public List<RendidoOrvosRecord> RendidoOrvos { get; set; }
        public List<RendidoOrvosRecord> RendidoOrvos_temp { get; set; }

        [BindProperty]
        public decimal Id_kezelo { get; set; }

        [BindProperty]
        public string Kezelonev { get; set; }

        /// <summary>
        /// Flag posted from the form: 1 asks for the activation step, and the handlers reset it to
        /// 0 after running it.
        /// </summary>
        [BindProperty]
        public int AktivSave { get; set; }

        [BindProperty]
        public DateTime Start { get; set; }

        [BindProperty]
        public List<AktivRendidoRec> AktivIdo { get; set; }

        [BindProperty]
        public List<SelectListItem> SzobaDD { get; set; }

        /// <summary>
        /// Set by Tolt to the number of loaded rows.
        /// </summary>
        [BindProperty]
        public int SorSzamHelp { get; set; }

        /// <summary>
        /// Day values run from 0 for Sunday to 6 for Saturday, the same numbering as
        /// System.DayOfWeek; a fresh list is built on every read.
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

        /// <summary>
        /// Week choice: 0 every week, 1 even weeks, 2 odd weeks.
        /// </summary>
        [BindProperty]
        public List<SelectListItem> ParosDD
        {
            get
            {
                return new List<SelectListItem>
                {
                    new SelectListItem { Value="0", Text="Minden hét"},
                    new SelectListItem { Value="1", Text="Páros hét"},
                    new SelectListItem { Value="2", Text="Páratlan hét"},
                };
            }
        }

        public IActionResult OnGet()
        {
            // Without the right the user goes to the start page; the rows are only loaded by a
            // POST.
            if (!fe.As.GetJogok(new[] { "RendOrvPage" }, true))
            {
                return RedirectToPage("/Index");
            }
            return Page();
        }

        public void OnPost(decimal id)
        {
            // Activation needs both the flag and the right, and the session must hold "idkezelo",
            // because .Value on an empty int? throws InvalidOperationException.
            if (AktivSave == 1 && fe.As.GetJogok(new[] { "RendOrvPage" }, true))
            {
                eService.RendidoOrvosAktivalas(RendidoOrvos, Id_kezelo, "K", HttpContext.Session.GetInt32("idkezelo").Value, "O");
                AktivSave = 0;
            }
            // Runs on every default post, so the form shows the rows as stored, not as posted.
            Tolt();
        }

        public IActionResult OnPostUjsor(List<RendidoOrvosRecord> rendidoorvos)
        {
            if (!fe.As.GetJogok(new[] { "RendOrvPage" }, true))
            {
                return RedirectToPage("/Index");
            }
            // Today's midnight, used as both the start and the end of the new row.
            DateTime start = DateTime.Parse(DateTime.Now.Date.ToString("yyyy.MM.dd") + " 00:00");
            // Finds the highest Nap among the posted rows and moves one day on, never past 6. For
            // days 1 and 3 the new row gets 4. A highest day of 6 gives 6 again, and an empty list
            // gives 1.
            int num = 0;
            for (int i = 0; i < rendidoorvos.Count; i++)
            {
                if (rendidoorvos[i].Nap > num)
                {
                    num = rendidoorvos[i].Nap;
                }
            }
            if (num < 6)
            {
                num++;
            }
            // Inserting at Count appends; the row exists only in the form until OnPostMentes saves
            // it.
            RendidoOrvos.Insert(RendidoOrvos.Count, new RendidoOrvosRecord(0, num, "Hétfő", start, start, Id_kezelo, "", "N", 0, DateTime.Now, DateTime.Now, "N", null, 0, 0, 0, ""));
            // The list holds at least the new row here, so index 0 exists.
            Start = RendidoOrvos[0].Kezd;
            // Both lists are reloaded because the redisplayed page needs them.
            AktivIdo = eService.GetAktivRendido(Id_kezelo);
            SzobaDD = KezSzobaDD();
            return Page();
        }

        public IActionResult OnPostMentes(List<RendidoOrvosRecord> pf)
        {
            if (!fe.As.GetJogok(new[] { "RendOrvPage" }, true))
            {
                return RedirectToPage("/Index");
            }
            // Saved first: saving after the activation wrote the rows back as not activated (Aktiv "N").
            eService.RendidoAddOrUpd(RendidoOrvos, Id_kezelo, "K", Start, "O");
            // Activation works on the same posted rows and uses the session value "idkezelo".
            if (AktivSave == 1)
            {
                eService.RendidoOrvosAktivalas(RendidoOrvos, Id_kezelo, "K", HttpContext.Session.GetInt32("idkezelo").Value, "O");
                AktivSave = 0;
            }
            // Redirects instead of redisplaying, passing Id_kezelo as the id_kezelo route value.
            return RedirectToPage("/Rendido/RendidoOrvos", new { id_kezelo = Id_kezelo });
        }

        public List<SelectListItem> KezSzobaDD()
        {
            // Only rows with ARCHIV "N" are read; ToList ends the database query, so mapping and
            // sorting by name run in memory.
            List<SelectListItem> list = (from t in db.KEZELOSZOBA.Where(ek => ek.ARCHIV == "N").Select(ek => new { Id = ek.ID_KEZELOSZOBA, KezeloNev = ek.MEGNEV }).ToList()
                                         select new SelectListItem
                                         {
                                             Value = t.Id.ToString(),
                                             Text = t.KezeloNev
                                         }).OrderBy(t => t.Text).ToList();
            // A blank first entry with an empty value lets a row have no room selected.
            list.Insert(0, new SelectListItem
            {
                Value = "",
                Text = ""
            });
            return list;
        }

        public void Tolt()
        {
            RendidoOrvos?.Clear();
            // The decimal Id_kezelo is cast to int, which truncates any fraction.
            RendidoOrvos = eService.GetRendidoOrvos((int)Id_kezelo);
            if (RendidoOrvos != null && RendidoOrvos.Count > 0)
            {
                // With no rows, Start keeps its posted value.
                Start = RendidoOrvos[0].Kezd;
            }
            SorSzamHelp = RendidoOrvos.Count;
            AktivIdo = eService.GetAktivRendido(Id_kezelo);
            SzobaDD = KezSzobaDD();
        }
    }
}
