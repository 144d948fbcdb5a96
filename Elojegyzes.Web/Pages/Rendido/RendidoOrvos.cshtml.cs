/*
 * Razor Page for viewing, editing, saving and activating weekly rendido rows, either for one
 * kezelo ("O") or for one egyseg ("E"). Every handler first checks the "RendidoOrvosPage" right
 * through fe.As.GetJogok and redirects to /Index without it. The full-page GET and POST fill
 * AktivIdo through Tolt. The AJAX handlers get the rows as a comma-joined run of JSON objects,
 * wrap it in brackets to deserialize it, pass it to ElojegyzesService, and return the
 * _RendidoOrvos partial. Id_kezelo, Tipus, Start and AktivSave reach each post-back only through
 * form binding.
 */
using Elojegyzes.Bll;
using Elojegyzes.Data;
using static Elojegyzes.Models.Model;
using LinqToDB;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.RateLimiting;
using Microsoft.AspNetCore.Routing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Identity.Client;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.Security.Claims;
using static Newtonsoft.Json.JsonConvert;
using static System.Net.Mime.MediaTypeNames;
using static System.Runtime.InteropServices.JavaScript.JSType;


namespace Elojegyzes.Web.Pages.Rendido
{
    public class RendidoOrvosModel : PageModel
    {
        /// <summary>
        /// Every read and write of rendido data in this page goes through this service.
        /// </summary>
        ElojegyzesService eService;
        readonly Data.EloDbContext db;

        FESZService fe;



        public RendidoOrvosModel(ElojegyzesService eService, UserService uService, Data.EloDbContext Db,FESZService fe)
        {
            this.eService = eService;
            this.db=Db;
            this.fe = fe;

        }

        //MAIN LIST

        [BindProperty]
        public List<RendidoOrvosRecord>? RendidoOrvos { get; set; }

        /// <summary>
        /// Only OnPostRendidoMasol fills this list, and it is used as the source rows to copy.
        /// </summary>
        [BindProperty]
        public List<RendidoOrvosOldRecord>? rendidoOrvosOlds { get; set; }


        public List<RendidoOrvosRecord>? RendidoOrvos_temp { get; set; }

        //PARAMETEREK SZURESHEZ

        [BindProperty]
        public decimal Id_kezelo { get; set; }

        [BindProperty]
        public decimal Id_egyseg { get; set; }

        [BindProperty]
        public string? Kezelonev { get; set; }

        /// <summary>
        /// Tolt uses this to choose the active list: "O" loads it by Id_kezelo and "E" by
        /// Id_egyseg. Any other value leaves AktivIdo unset.
        /// </summary>
        [BindProperty]
        public string? Tipus { get; set; } //O = orvos , E = egyseg

        /// <summary>
        /// A value of 1 makes OnPost and OnPostMentes save and activate the bound rows before
        /// reloading. Those handlers then set it back to 0 so the re-rendered form does not repeat
        /// the activation.
        /// </summary>
        [BindProperty]
        public int AktivSave { get; set; }

        /// <summary>
        /// The load handlers set this from the first row's Kezd, and the full-page saves pass it to
        /// RendidoAddOrUpd.
        /// </summary>
        [BindProperty]
        public DateTime Start { get; set; }

        [BindProperty]
        public List<AktivRendidoRec>? AktivIdo { get; set; }

        [BindProperty]
        public List<SelectListItem>? SzobaDD { get; set; }

        [BindProperty]
        public int SorSzamHelp { get; set; }

        /// <summary>
        /// Supplies the Id for the load handlers. It is cast to decimal, so a missing idClass or Id
        /// throws.
        /// </summary>
        [BindProperty]
        public IdClass? idClass { get; set; }




        /// <summary>
        /// BindProperty does not bind on GET by default, so Tipus is still null here and takes the
        /// query value. A missing tipus falls back to "O".
        /// </summary>
        public IActionResult OnGet(decimal id_kezelo, decimal id, string tipus, string nev)
        {
            if (!fe.As.GetJogok(new[] { "RendidoOrvosPage" })) 
                return RedirectToPage("/Index");
            if (tipus==null) tipus = "O";
            if (Tipus == null) Tipus = tipus;
            Id_kezelo = id_kezelo;
            Id_egyseg = id;
            Kezelonev = nev;
            Tolt();
            return Page();
        }

        public IActionResult OnPost(decimal id)
        {
            if (!fe.As.GetJogok(new[] { "RendidoOrvosPage" })) return RedirectToPage("/Index");
            if (AktivSave == 1)
            {

                eService.RendidoAddOrUpd(RendidoOrvos, Id_kezelo, "K", Start, "O");
                // The rows are saved before activation. The activating user's id comes from the
                // session "idkezelo" value, and the cast throws if that value is missing.
                eService.RendidoOrvosAktivalas(RendidoOrvos, Id_kezelo, "K",(decimal)HttpContext.Session.GetInt32("idkezelo"), "O");
                AktivSave = 0;
            }
            Tolt();
            return Page();
        }

        public IActionResult OnPostMentes(List<RendidoOrvosRecord>? pf)
        {
            if (!fe.As.GetJogok(new[] { "RendidoOrvosPage" })) return RedirectToPage("/Index");
            if (AktivSave == 1)
            {

                eService.RendidoAddOrUpd(RendidoOrvos, Id_kezelo, "K", Start, "O");
                eService.RendidoOrvosAktivalas(RendidoOrvos, Id_kezelo, "K",(decimal)HttpContext.Session.GetInt32("idkezelo"), "O");
                AktivSave = 0;
            }
            // This save runs whatever AktivSave holds. With AktivSave 1, the bound rows pass
            // through RendidoAddOrUpd a second time after activation.
            eService.RendidoAddOrUpd(RendidoOrvos, Id_kezelo, "K", Start,"O");
            Tolt();
            return Page();
        }

        /// <summary>
        /// Reloads the active rows for the current Tipus. Every full-page handler calls it last so
        /// the page renders fresh data.
        /// </summary>
        public void Tolt()
        {
            if (Tipus == "O") AktivIdo = eService.GetAktivRendido(Id_kezelo);
            else if (Tipus == "E") AktivIdo = eService.GetAktivRendidoEgyseg(Id_egyseg);
        }

        public IActionResult OnPostRendidoOrvos()
        {
            if (!fe.As.GetJogok(new[] { "RendidoOrvosPage" })) return RedirectToPage("/Index");
            // Start takes the first row's Kezd only when rows come back. An empty result leaves
            // Start at its bound value.
            RendidoOrvos = eService.GetRendidoOrvos((decimal)idClass.Id);
            if (RendidoOrvos != null && RendidoOrvos.Count>0)
                Start = RendidoOrvos[0].Kezd;
            return Partial("~/Pages/Rendido/Naptar/_RendidoOrvos.cshtml", RendidoOrvos);
        }

        public IActionResult OnPostRendidoEgyseg()
        {
            if (!fe.As.GetJogok(new[] { "RendidoOrvosPage" })) return RedirectToPage("/Index");
            RendidoOrvos = eService.GetRendidoEgyseg((decimal)idClass.Id);
            if (RendidoOrvos != null && RendidoOrvos.Count > 0)
                Start = RendidoOrvos[0].Kezd;
            return Partial("~/Pages/Rendido/Naptar/_RendidoOrvos.cshtml", RendidoOrvos);
        }

        public IActionResult OnPostUjsor([FromBody] string orvosok)
        {
            if (!fe.As.GetJogok(new[] { "RendidoOrvosPage" })) return RedirectToPage("/Index");
            // The body is the objects without brackets, so "{...},{...}" becomes "[{...},{...}]".
            // An empty body yields an empty list, not null.
            RendidoOrvos = JsonConvert.DeserializeObject<List<RendidoOrvosRecord>>("[" + orvosok + "]");
            // Both times of the new row are midnight today. They are built by formatting the date
            // as "yyyy.MM.dd" and parsing it back, which relies on the server culture accepting
            // that form.
            DateTime now = DateTime.Parse(DateTime.Now.Date.ToString("yyyy.MM.dd") + " 00:00");
            int sorszam = 0;
            // The new row's Nap is the highest existing Nap plus one, capped at 6. For example,
            // Nap values 2 and 4 give 5. If a row already has 6, the new row also gets 6. The
            // label is always "Hétfő", whatever Nap is, and nothing is stored here.
            for (int i = 0; i < RendidoOrvos.Count; i++)
            {
                if (RendidoOrvos[i].Nap > sorszam)
                    sorszam = RendidoOrvos[i].Nap;
            }
            if (sorszam < 6)
                sorszam++;
            RendidoOrvos.Add(new RendidoOrvosRecord(0, sorszam, "Hétfő", now, now, Id_kezelo, "", "N", 0, DateTime.Now, DateTime.Now, "N",null,0,0,0,""));
            return Partial("~/Pages/Rendido/Naptar/_RendidoOrvos.cshtml", RendidoOrvos);
        }

        public IActionResult OnPostRendidoSave([FromBody] string orvosok)
        {
            if (!fe.As.GetJogok(new[] { "RendidoOrvosPage" })) return RedirectToPage("/Index");
            RendidoOrvos = JsonConvert.DeserializeObject<List<RendidoOrvosRecord>>("[" + orvosok + "]");
            if ( RendidoOrvos!=null && RendidoOrvos.Count>0)  
                eService.RendidoAddOrUpd(RendidoOrvos, RendidoOrvos[0].Fi_kezelo, "K", DateTime.Now, "O");
            return Partial("~/Pages/Rendido/Naptar/_RendidoOrvos.cshtml", RendidoOrvos);
        }
        public IActionResult OnPostRendidoSaveEgyseg([FromBody] string orvosok)
        {
            if (!fe.As.GetJogok(new[] { "RendidoOrvosPage" })) return RedirectToPage("/Index");
            RendidoOrvos = JsonConvert.DeserializeObject<List<RendidoOrvosRecord>>("[" + orvosok + "]");
            if (RendidoOrvos != null && RendidoOrvos.Count > 0)
                eService.RendidoAddOrUpd(RendidoOrvos, RendidoOrvos[0].Fi_kezelo, "K", DateTime.Now, "E");
            return Partial("~/Pages/Rendido/Naptar/_RendidoOrvos.cshtml", RendidoOrvos);
        }

        public IActionResult OnPostRendidoActiveStart([FromBody] string orvosok)
        {
            if (!fe.As.GetJogok(new[] { "RendidoOrvosPage" })) return RedirectToPage("/Index");
            RendidoOrvos = JsonConvert.DeserializeObject<List<RendidoOrvosRecord>>("[" + orvosok + "]");
            if (RendidoOrvos != null && RendidoOrvos.Count > 0)
            {
                eService.RendidoAddOrUpd(RendidoOrvos, RendidoOrvos[0].Fi_kezelo, "K", DateTime.Now, "O");
                eService.RendidoOrvosAktivalas(RendidoOrvos, RendidoOrvos[0].Fi_kezelo, "K",(decimal)HttpContext.Session.GetInt32("idkezelo"),"O");
            }
            return Partial("~/Pages/Rendido/Naptar/_RendidoOrvos.cshtml", RendidoOrvos);
        }

        public IActionResult OnPostRendidoActiveEgysegStart([FromBody] string orvosok)
        {
            if (!fe.As.GetJogok(new[] { "RendidoOrvosPage" })) return RedirectToPage("/Index");
            RendidoOrvos = JsonConvert.DeserializeObject<List<RendidoOrvosRecord>>("[" + orvosok + "]");
            if (RendidoOrvos != null && RendidoOrvos.Count > 0)
            {
                // The save passes "E" as the second text argument, but the activation passes "K".
                // Both pass "E" last.
                eService.RendidoAddOrUpd(RendidoOrvos, RendidoOrvos[0].Fi_kezelo, "E", DateTime.Now, "E");
                eService.RendidoOrvosAktivalas(RendidoOrvos, RendidoOrvos[0].Fi_kezelo, "K",(decimal)HttpContext.Session.GetInt32("idkezelo"), "E");
                // The first 10 characters of the first row's plusz must hold a date that
                // DateTime.Parse accepts. BetegElojegyzettekRendezesEgyseg then runs for that day
                // after activation.
                DateTime nap =DateTime.Parse(RendidoOrvos[0].plusz.Substring(0, 10)+ " 00:00");
                eService.BetegElojegyzettekRendezesEgyseg(RendidoOrvos[0].Fi_kezelo, nap);
            }
            return Partial("~/Pages/Rendido/Naptar/_RendidoOrvos.cshtml", RendidoOrvos);
        }



        /// <summary>
        /// This returns the _RendidoActive partial instead, and Start is left untouched.
        /// </summary>
        public IActionResult OnPostRendidoActive()
        {
            if (!fe.As.GetJogok(new[] { "RendidoOrvosPage" })) return RedirectToPage("/Index");
            RendidoOrvos = eService.GetRendidoOrvos((decimal)idClass.Id);
            return Partial("~/Pages/Rendido/Naptar/_RendidoActive.cshtml", RendidoOrvos);
        }

        public IActionResult OnPostRendidoMasol([FromBody] string orvosok)
        {

            if (!fe.As.GetJogok(new[] { "RendidoOrvosPage" })) return RedirectToPage("/Index");
            RendidoOrvos = new List<RendidoOrvosRecord>();
            rendidoOrvosOlds = JsonConvert.DeserializeObject<List<RendidoOrvosOldRecord>>("[" + orvosok + "]");
            if (rendidoOrvosOlds != null && rendidoOrvosOlds.Count > 0)
            {
                // plusz is read as "date|aktind|allind". For example, "D|2|5" passes D to
                // GetElsoNap, then parses aktind = 2 and allind = 5. A missing "|" makes Substring
                // throw.
                string pl = rendidoOrvosOlds[0].plusz;
                

                DateTime most=fe.As.GetElsoNap(DateTime.Parse(pl.Substring(0, pl.IndexOf("|"))));



                pl = pl.Substring(pl.IndexOf("|")+1);
                int aktind = int.Parse(pl.Substring(0, pl.IndexOf("|")));
                pl = pl.Substring(pl.IndexOf("|")+1);
                int allind = int.Parse(pl);
                int mHet = 0;

                for (int i=0;i< rendidoOrvosOlds.Count(); i++)
                {
                    // Nap uses .NET DayOfWeek numbering, Sunday 0 through Saturday 6. A null
                    // StartDateOld throws here.
                    mHet = (int)rendidoOrvosOlds[i].StartDateOld.Value.DayOfWeek;
                    
                        // Each old row becomes a new row with id 0, keeping its old start and end
                        // both as Kezd/Veg and in the later two date fields. Nothing is saved; the
                        // copy is only rendered.
                        RendidoOrvos.Add(new RendidoOrvosRecord(0,mHet,
    "Hétfő",
rendidoOrvosOlds[i].StartDateOld.Value, rendidoOrvosOlds[i].EndDateOld.Value, rendidoOrvosOlds[i].Fi_kezelo.Value, "", "N", 0, rendidoOrvosOlds[i].StartDateOld.Value, rendidoOrvosOlds[i].EndDateOld.Value, "N",null,0,0,0,""));
                    
                }

            }
            // When there is no input, this renders an empty list.
            return Partial("~/Pages/Rendido/Naptar/_RendidoOrvos.cshtml", RendidoOrvos);
        }
    }
}
