/*
 * Serves one Razor page where a user with the SzotarPage permission browses and edits many lookup
 * tables, one table at a time, by posting a table name to a handler. OnPostSzotar reads a whole
 * table from the database context and renders that table's partial view. OnPostSzotarNewRow
 * rebuilds the posted rows with a blank row on top and renders the same partial without touching
 * the database. OnPostSaveSzotar turns the posted rows into typed entities and hands them to the
 * dictionary service, and OnPostSzotarDel removes one row by key and renders the table again. Each
 * handler first asks the admin service for the permission and then picks the entity type with a
 * string switch on the table name, so adding a table means adding a case to each of the four
 * switches. The two row handlers share one body format, rows followed by the table name, while the
 * load and delete handlers read their input from form-bound properties.
 */
using Elojegyzes.Web;
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace Elojegyzes.Web.Pages.Szotarak
{
    /// <summary>
    /// Binds every public property on POST, so Szoveg and getISRec are filled from the form before
    /// the handlers run.
    /// </summary>
    [BindProperties]
    public class SzotarModel : PageModel
    {
        /// <summary>
        /// Dictionary service. In this class only OnPostSaveSzotar calls it, handing it a typed row
        /// list with the table name and returning whatever text it gives back.
        /// </summary>
        SzotarService s;
        /// <summary>
        /// Database context used directly by the read and delete handlers. OnPostSzotar loads whole
        /// tables from it, and OnPostSzotarDel finds, removes and saves rows through it. The save
        /// handler does not touch it and goes through s instead.
        /// </summary>
        EloDbContext db;
        /// <summary>
        /// Admin service behind the SzotarPage permission check at the start of every handler.
        /// OnPostSzotarNewRow also asks it, through GetIdOszto, for the key of a new FE_JOGSI_TIPUS
        /// row.
        /// </summary>
        AdminService As;
        /// <summary>
        /// The three services are injected per request and kept only for this page instance.
        /// </summary>
        public SzotarModel(SzotarService s, EloDbContext db, AdminService As)
        {
            // The three references are stored as given and no handler reassigns them, so every
            // handler in one page instance works with the same service and context objects.
            this.s = s; this.db = db;this.As = As;
        }

        /// <summary>
        /// Holds the table name for OnPostSzotar, taken from Szoveg.Ertek.
        /// </summary>
        public GetStringRec Szoveg { get; set; }
        public IdClass idClass { get; set; }
        /// <summary>
        /// Used by OnPostSzotarDel. Ertek2 holds the table name and Ertek1 holds the key of the row
        /// to delete.
        /// </summary>
        public Get2StringsRec getISRec { get; set; }

        /// <summary>
        /// Plain page load. A user without the permission is sent to /Index instead of seeing the
        /// page.
        /// </summary>
        public IActionResult OnGet()
        {
            
            // The same permission name and flag are used in every handler, so a change here must
            // be made in all of them.
            if (!As.GetJogok(new string[] { "SzotarPage" }, true))
            {
                // RedirectToPage answers with a redirect to /Index, so a user without the
                // permission never receives this page's markup.
                return RedirectToPage("/Index");
            }
            
            // Page() renders the page without reading any table. In this class rows are read only
            // by OnPostSzotar and OnPostSzotarDel, and both of them return a partial view rather
            // than the full page.
            return Page();
        }

        /// <summary>
        /// Saves every posted row of one table. The body is a single string: the rows as
        /// comma-joined JSON objects, then a comma, then the table name. For example,
        /// {"KOD":"A"},{"KOD":"B"},FIZMOD saves two FIZMOD rows.
        /// </summary>
        public JsonResult OnPostSaveSzotar([FromBody] string result)
        {
            // The caller expects JSON here, so a missing permission returns a fixed marker string
            // rather than a redirect.
            if (!As.GetJogok(new string[] { "SzotarPage" }, true))
            {
                // The marker is a bare JSON string, while a normal reply is a
                // HandlerResult<string> object, so the caller can tell a refused request from a
                // save result by the shape of the JSON as well as by its value. Nothing is parsed
                // or saved on this path.
                return new JsonResult("a1s2d3");
            }
            
            // Stays empty if the table name matches no case, so an unknown table returns an empty
            // text without saving anything.
            string txt = "";
            // The table name is whatever follows the last comma. Row JSON may contain commas, but
            // a table name must not.
            string tabla = result.Substring(result.LastIndexOf(',') + 1);
            // With no comma in the body, LastIndexOf gives -1 and Substring(0, -1) throws
            // ArgumentOutOfRangeException. Zero rows must therefore be sent as ",TABLENAME", which
            // leaves result empty and deserializes "[]" to an empty list.
            result = result.Substring(0, result.LastIndexOf(','));
            // Each case maps the table name to its entity type, because JsonConvert needs the
            // concrete type to build the list before the generic save.
            switch (tabla)
            {
                // Case labels are matched by exact, case-sensitive string comparison. A name such
                // as "fe_legzesfunkcio", or one with a trailing space or newline, matches no case,
                // and the handler replies with the empty text.
                case "FE_LEGZESFUNKCIO":
                    // Wrapping the comma-joined objects in brackets turns them into one JSON
                    // array. For example, {"KOD":"A"},{"KOD":"B"} becomes
                    // [{"KOD":"A"},{"KOD":"B"}].
                    var m1 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_LEGZESFUNKCIO>>("[" + result + "]");
                    // SaveSzotarak receives the typed list and the table name, and its returned
                    // text goes back to the client.
                    txt = s.SaveSzotarak(m1, tabla);
                    // Every save case ends in break, so at most one case runs and every path
                    // reaches the single return after the switch.
                    break;
                // Each case follows the same three steps: wrap the text in brackets, deserialize
                // it into a list of this table's entity type, and pass that list with the table
                // name to SaveSzotarak.
                case "FE_SZUROVIZSGALAT":
                    // Newtonsoft matches JSON property names to entity properties without regard
                    // to letter case. It skips JSON properties the entity lacks and leaves entity
                    // properties missing from the JSON at their default values. Malformed JSON
                    // throws a JsonReaderException, and this handler has no try/catch around it.
                    var m2 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_SZUROVIZSGALAT>>("[" + result + "]");
                    // Passing tabla rather than a new literal keeps the name the service receives
                    // identical to the case label that picked the entity type.
                    txt = s.SaveSzotarak(m2, tabla);
                    break;
                case "FE_JOGSI_TIPUS":
                    // The posted rows carry whatever ID_JTIPUS values the client sends. Unlike the
                    // new-row handler, this handler fetches no key for FE_JOGSI_TIPUS.
                    var m3 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_JOGSI_TIPUS>>("[" + result + "]");
                    txt = s.SaveSzotarak(m3, tabla);
                    break;
                case "FE_KORLATOZAS_TIPUS_KAT":
                    // For a body such as
                    // {"KAT":"A","NEV":"x"},{"KAT":"B","NEV":"y"},FE_KORLATOZAS_TIPUS_KAT, the
                    // split leaves the two objects in result, and this line builds a list of two
                    // entities from them.
                    var m4 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_KORLATOZAS_TIPUS_KAT>>("[" + result + "]");
                    txt = s.SaveSzotarak(m4, tabla);
                    break;
                case "FE_V_JELLEG_TIP":
                    // A numeric property such as NAP is filled from a JSON number. A row object
                    // that leaves NAP out gets the type's default of 0.
                    var m5 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_V_JELLEG_TIP>>("[" + result + "]");
                    txt = s.SaveSzotarak(m5, tabla);
                    break;
                case "FE_MUNKAKOR_VEGZES_MODJA":
                    var m6 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_MUNKAKOR_VEGZES_MODJA>>("[" + result + "]");
                    txt = s.SaveSzotarak(m6, tabla);
                    break;
                case "FE_EREDMENY_KOD":
                    var m7 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_EREDMENY_KOD>>("[" + result + "]");
                    txt = s.SaveSzotarak(m7, tabla);
                    break;
                case "OLTASOK_ELLEN":
                    var m8 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.OLTASOK_ELLEN>>("[" + result + "]");
                    txt = s.SaveSzotarak(m8, tabla);
                    break;
                case "FE_SZEM_KODTABLA_KOZEL":
                    var m9 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_SZEM_KODTABLA_KOZEL>>("[" + result + "]");
                    txt = s.SaveSzotarak(m9, tabla);
                    break;
                case "FE_SZEM_KODTABLA":
                    var m10 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_SZEM_KODTABLA>>("[" + result + "]");
                    txt = s.SaveSzotarak(m10, tabla);
                    break;
                case "FE_JOGSI_KATEGORIA":
                    var m11 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_JOGSI_KATEGORIA>>("[" + result + "]");
                    txt = s.SaveSzotarak(m11, tabla);
                    break;
                case "FE_MUNKAKOR_MUNKAIDO":
                    var m12 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_MUNKAKOR_MUNKAIDO>>("[" + result + "]");
                    txt = s.SaveSzotarak(m12, tabla);
                    break;
                case "FE_MUNKAKOR_MUSZAK":
                    var m13 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_MUNKAKOR_MUSZAK>>("[" + result + "]");
                    txt = s.SaveSzotarak(m13, tabla);
                    break;
                case "FE_MUNKAKOR_FIZIKAI":
                    var m14 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_MUNKAKOR_FIZIKAI>>("[" + result + "]");
                    txt = s.SaveSzotarak(m14, tabla);
                    break;
                case "FE_MUNKAKOR_TULORA":
                    var m15 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_MUNKAKOR_TULORA>>("[" + result + "]");
                    txt = s.SaveSzotarak(m15, tabla);
                    break;
                case "FE_MUNKAKOR_PSZICH":
                    var m16 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_MUNKAKOR_PSZICH>>("[" + result + "]");
                    txt = s.SaveSzotarak(m16, tabla);
                    break;
                case "FE_FELETTES_TITULUS":
                    var m17 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_FELETTES_TITULUS>>("[" + result + "]");
                    txt = s.SaveSzotarak(m17, tabla);
                    break;
                case "_FEOR":
                    var m18 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._FEOR>>("[" + result + "]");
                    txt = s.SaveSzotarak(m18, tabla);
                    break;
                case "_UTIKOLTSEG":
                    var m19 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._UTIKOLTSEG>>("[" + result + "]");
                    txt = s.SaveSzotarak(m19, tabla);
                    break;
                case "_BALESETJELZ":
                    var m20 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._BALESETJELZ>>("[" + result + "]");
                    txt = s.SaveSzotarak(m20, tabla);
                    break;
                case "_CTKERES":
                    var m21 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._CTKERES>>("[" + result + "]");
                    txt = s.SaveSzotarak(m21, tabla);
                    break;
                case "_ELLJELLEG":
                    // This list is named m56 although the neighbouring cases count on from m21. In
                    // C#, variables declared in switch sections share the scope of the whole
                    // switch block, so each name only has to be distinct, and the number carries
                    // no meaning.
                    var m56 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._ELLJELLEG>>("[" + result + "]");
                    txt = s.SaveSzotarak(m56, tabla);
                    break;
                case "_ELLATTIP":
                    var m22 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._ELLATTIP>>("[" + result + "]");
                    txt = s.SaveSzotarak(m22, tabla);
                    break; 
                case "_FIZIOKERES":
                    var m23 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._FIZIOKERES>>("[" + result + "]");
                    txt = s.SaveSzotarak(m23, tabla);
                    break;
                case "_GONDTIP":
                    var m24 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._GONDTIP>>("[" + result + "]");
                    txt = s.SaveSzotarak(m24, tabla);
                    break;
                case "GOND_KEZDOK":
                    var m25 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.GOND_KEZDOK>>("[" + result + "]");
                    txt = s.SaveSzotarak(m25, tabla);
                    break;
                case "GOND_VEGEOK":
                    var m26 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.GOND_VEGEOK>>("[" + result + "]");
                    txt = s.SaveSzotarak(m26, tabla);
                    break;
                case "_JARTOVSORS":
                    var m27 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._JARTOVSORS>>("[" + result + "]");
                    txt = s.SaveSzotarak(m27, tabla);
                    break;
                case "_JARTERKAT":
                    var m28 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._JARTERKAT>>("[" + result + "]");
                    txt = s.SaveSzotarak(m28, tabla);
                    break;
                case "_KERESOKEP":
                    var m29 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._KERESOKEP>>("[" + result + "]");
                    txt = s.SaveSzotarak(m29, tabla);
                    break;
                case "_LABKERES":
                    var m30 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._LABKERES>>("[" + result + "]");
                    txt = s.SaveSzotarak(m30, tabla);
                    break;
                case "_RONTGKERES":
                    var m31 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._RONTGKERES>>("[" + result + "]");
                    txt = s.SaveSzotarak(m31, tabla);
                    break;
                case "ALKOHOL":
                    // A table name must be spelled the same way in all four switches. "ALKOHOL"
                    // has to match here, in OnPostSzotarNewRow, in OnPostSzotar and in
                    // OnPostSzotarDel for the one table to load, gain rows, save and delete.
                    var m32 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.ALKOHOL>>("[" + result + "]");
                    txt = s.SaveSzotarak(m32, tabla);
                    break;
                case "ESEM_STATUS":
                    var m33 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.ESEM_STATUS>>("[" + result + "]");
                    txt = s.SaveSzotarak(m33, tabla);
                    break;
                case "VIZITDIJ_JOGCIM":
                    var m34 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.VIZITDIJ_JOGCIM>>("[" + result + "]");
                    txt = s.SaveSzotarak(m34, tabla);
                    break;
                case "VIZITDIJ_FIZMOD":
                    var m35 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.VIZITDIJ_FIZMOD>>("[" + result + "]");
                    txt = s.SaveSzotarak(m35, tabla);
                    break;
                case "ELLATAS_HELYE":
                    var m36 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.ELLATAS_HELYE>>("[" + result + "]");
                    txt = s.SaveSzotarak(m36, tabla);
                    break;
                case "BEAV_JELLEG":
                    var m37 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.BEAV_JELLEG>>("[" + result + "]");
                    txt = s.SaveSzotarak(m37, tabla);
                    break;
                case "ELLATAS_OKA":
                    var m38 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.ELLATAS_OKA>>("[" + result + "]");
                    txt = s.SaveSzotarak(m38, tabla);
                    break;
                case "ELLATAS_TIPUSA":
                    var m39 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.ELLATAS_TIPUSA>>("[" + result + "]");
                    txt = s.SaveSzotarak(m39, tabla);
                    break;
                case "_HISTMINTA":
                    var m40 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._HISTMINTA>>("[" + result + "]");
                    txt = s.SaveSzotarak(m40, tabla);
                    break;
                case "_JOGPAR":
                    // Both parts of the _JOGPAR key, ID_JOGPAR and IF_MODUL, come from the posted
                    // objects. The "id|modul" text that OnPostSzotarDel expects is not used in
                    // this handler.
                    var m41 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._JOGPAR>>("[" + result + "]");
                    txt = s.SaveSzotarak(m41, tabla);
                    break;
                case "_KEZELO_MUNKAKOR":
                    var m42 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._KEZELO_MUNKAKOR>>("[" + result + "]");
                    txt = s.SaveSzotarak(m42, tabla);
                    break;
                case "_LEIRAS":
                    var m43 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._LEIRAS>>("[" + result + "]");
                    txt = s.SaveSzotarak(m43, tabla);
                    break;
                case "_RENPAR":
                    var m44 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._RENPAR>>("[" + result + "]");
                    txt = s.SaveSzotarak(m44, tabla);
                    break;
                case "AFA":
                    var m45 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.AFA>>("[" + result + "]");
                    txt = s.SaveSzotarak(m45, tabla);
                    break;
                case "BAZIS":
                    var m46 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.BAZIS>>("[" + result + "]");
                    txt = s.SaveSzotarak(m46, tabla);
                    break;
                case "ELO_MOD_EGYEDI":
                    var m47 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.ELO_MOD_EGYEDI>>("[" + result + "]");
                    txt = s.SaveSzotarak(m47, tabla);
                    break;
                case "FIZMOD":
                    // Worked trace for the summary's example: in {"KOD":"A"},FIZMOD the last comma
                    // is at index 11. tabla becomes "FIZMOD", result becomes {"KOD":"A"}, and this
                    // line deserializes [{"KOD":"A"}] into one FIZMOD entity.
                    var m48 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FIZMOD>>("[" + result + "]");
                    txt = s.SaveSzotarak(m48, tabla);
                    break;
                case "INTEZMENY_ADATOK":
                    var m49 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.INTEZMENY_ADATOK>>("[" + result + "]");
                    txt = s.SaveSzotarak(m49, tabla);
                    break;
                case "INTEZMENY":
                    var m50 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.INTEZMENY>>("[" + result + "]");
                    txt = s.SaveSzotarak(m50, tabla);
                    break;
                case "JOGCSOPORT":
                    var m51 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.JOGCSOPORT>>("[" + result + "]");
                    txt = s.SaveSzotarak(m51, tabla);
                    break;
                case "MENUTIP":
                    var m52 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.MENUTIP>>("[" + result + "]");
                    txt = s.SaveSzotarak(m52, tabla);
                    break;
                case "SULYSZAM_FELOSZTASA":
                    var m53 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.SULYSZAM_FELOSZTASA>>("[" + result + "]");
                    txt = s.SaveSzotarak(m53, tabla);
                    break;
                case "SULYSZAM_FORINT":
                    // Newtonsoft's default date handling reads a DATUM value sent as ISO 8601 text
                    // into a DateTime. Text it cannot read as a date makes deserialization throw.
                    var m54 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.SULYSZAM_FORINT>>("[" + result + "]");
                    txt = s.SaveSzotarak(m54, tabla);
                    break;
                case "WEBKEZELO":
                    // A JSON null for JELSZO_LEJARAT stays null in the entity, the same value the
                    // new-row handler gives this field.
                    var m55 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.WEBKEZELO>>("[" + result + "]");
                    txt = s.SaveSzotarak(m55, tabla);
                    break;
            }
            // The text is wrapped in HandlerResult<string> so the client always gets the same JSON shape,
            // including when txt is empty.
            return new JsonResult(new HandlerResult<string>(txt));
        }
        /// <summary>
        /// Adds a blank row to the top of the table being edited and renders it again. The body has
        /// the same format as in OnPostSaveSzotar: the current rows, then a comma, then the table
        /// name. Nothing is written to the database here.
        /// </summary>
        public IActionResult OnPostSzotarNewRow([FromBody] string result)
        {
            // For the handlers that return partials, a refused request gets a redirect instead of
            // the JSON marker used by the save handler. A fetch or XHR caller follows that
            // redirect and receives the /Index page as its response body.
            if (!As.GetJogok(new string[] { "SzotarPage" }, true))
            {
                return RedirectToPage("/Index");
            }
            // Splits the body the same way as the save handler. A body without a comma throws in
            // the next line.
            string tabla = result.Substring(result.LastIndexOf(',') + 1);
            // Worked case: a body of ",FE_SZEM_KODTABLA" gives tabla "FE_SZEM_KODTABLA" and an
            // empty result. The list built below is then empty, and the reply holds only the new
            // blank row.
            result = result.Substring(0, result.LastIndexOf(','));

            // Each case returns from inside the switch, so no break is needed, and only an
            // unmatched name reaches the Partial(null) after it.
            switch (tabla)
            {
                // The new-row cases mirror the save cases one for one: deserialize the posted rows
                // into the table's entity list, put a blank entity at index 0, and render the
                // table's partial with the longer list.
                case "FE_LEGZESFUNKCIO":
                    // With three posted rows, m1 holds three entities here. After the Insert below
                    // it holds four, and the posted rows move to indexes 1 to 3 in their posted
                    // order.
                    var m1 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_LEGZESFUNKCIO>>("[" + result + "]");
                    // The blank row goes in at index 0 so it shows at the top. The rows already on
                    // screen, including unsaved edits, come back unchanged after it.
                    m1.Insert(0, new Elojegyzes.Data.Entities.FE_LEGZESFUNKCIO { ID_LEGZESFUNKCIO = 0, MEGNEV = "",KOD="",ARCHIV="N" });
                    // A view path that starts with "~/" and ends in .cshtml is used as written
                    // rather than searched for by name. Moving or renaming this file therefore
                    // affects this case and the matching cases in OnPostSzotar and
                    // OnPostSzotarDel.
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_LEGZESFUNKCIO.cshtml", m1);
                case "FE_SZUROVIZSGALAT":
                    var m2 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_SZUROVIZSGALAT>>("[" + result + "]");
                    // Key 0 or "" marks the new row as a placeholder. The real key is whatever the
                    // user enters or the save assigns.
                    m2.Insert(0, new Elojegyzes.Data.Entities.FE_SZUROVIZSGALAT { ID_SZURO_VIZSG = 0, MEGNEV = "" ,ARCHIV="N"});
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_SZUROVIZSGALAT.cshtml", m2);
                case "FE_JOGSI_TIPUS":
                    // The posted FE_JOGSI_TIPUS rows are deserialized with whatever ID_JTIPUS
                    // values the client already holds. Only the row added below gets a fresh key.
                    var m3 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_JOGSI_TIPUS>>("[" + result + "]");
                    // This is the only table whose new row gets its key up front, from GetIdOszto
                    // with the table and column name. The result is cast to decimal to match
                    // ID_JTIPUS.
                    m3.Insert(0, new Elojegyzes.Data.Entities.FE_JOGSI_TIPUS { ID_JTIPUS = (decimal)As.GetIdOszto("FE_JOGSI_TIPUS", "ID_JTIPUS"), NEV = "", ERVENYES = "I", KOD = "" });
                    // GetIdOszto runs on every new-row request for this table, whether or not the
                    // user later saves the row.
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_JOGSI_TIPUS.cshtml", m3);
                case "FE_KORLATOZAS_TIPUS_KAT":
                    var m4 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_KORLATOZAS_TIPUS_KAT>>("[" + result + "]");
                    // Tables with an ERVENYES column start new rows as "I", while tables with
                    // ARCHIV mostly start them as "N". Some tables below leave ARCHIV as "".
                    m4.Insert(0, new Elojegyzes.Data.Entities.FE_KORLATOZAS_TIPUS_KAT { KAT = "", NEV = "", ERVENYES = "I" });
                    // In the new row only KAT, NEV and ERVENYES are set. Any property of
                    // FE_KORLATOZAS_TIPUS_KAT not named in the initializer keeps its type's
                    // default, such as null for a string.
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_KORLATOZAS_TIPUS_KAT.cshtml", m4);
                case "FE_V_JELLEG_TIP":
                    var m5 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_V_JELLEG_TIP>>("[" + result + "]");
                    // Every text field is set to "" and every number to 0, so the partial gets no
                    // nulls for these fields.
                    m5.Insert(0, new Elojegyzes.Data.Entities.FE_V_JELLEG_TIP { KOD = "", NEV = "", ERVENYES = "I",tipus="",NAP=0,IDEGEN_KOD="",seged="" });
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_V_JELLEG_TIP.cshtml", m5);
                case "FE_MUNKAKOR_VEGZES_MODJA":
                    var m6 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_MUNKAKOR_VEGZES_MODJA>>("[" + result + "]");
                    // ID_VGZES_MODJA is a text key, so the new row starts with an empty key rather
                    // than 0, and OnPostSzotarDel passes this table's key to Find as raw text.
                    m6.Insert(0, new Elojegyzes.Data.Entities.FE_MUNKAKOR_VEGZES_MODJA { ID_VGZES_MODJA="",NEV="",ARCHIV="N"});
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_MUNKAKOR_VEGZES_MODJA.cshtml", m6);
                case "FE_EREDMENY_KOD":
                    var m7 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_EREDMENY_KOD>>("[" + result + "]");
                    // OSAP_KOD is set to "" along with the other text fields, so in this new row
                    // only properties left out of the initializer can be null.
                    m7.Insert(0, new Elojegyzes.Data.Entities.FE_EREDMENY_KOD { KOD="",MEGNEV="",ARCHIV="N",OSAP_KOD="" });
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_EREDMENY_KOD.cshtml", m7);
                case "OLTASOK_ELLEN":
                    var m8 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.OLTASOK_ELLEN>>("[" + result + "]");
                    // OLTASOK_ELLEN starts with a numeric key of 0 next to a lowercase kod field.
                    // OnPostSzotarDel parses this table's key with Decimal.Parse.
                    m8.Insert(0, new Elojegyzes.Data.Entities.OLTASOK_ELLEN { ID_ELLEN=0,kod="",MEGNEV="",ARCHIV="N"});
                    return Partial("~/Pages/Szotarak/Szotarak/_OLTASOK_ELLEN.cshtml", m8);
                case "FE_SZEM_KODTABLA_KOZEL":
                    var m9 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_SZEM_KODTABLA_KOZEL>>("[" + result + "]");
                    // The cases for FE_SZEM_KODTABLA_KOZEL and FE_SZEM_KODTABLA set only KOD and
                    // ARCHIV. Every other property of these entities keeps its default in the new
                    // row.
                    m9.Insert(0, new Elojegyzes.Data.Entities.FE_SZEM_KODTABLA_KOZEL { KOD="",ARCHIV="N"});
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_SZEM_KODTABLA_KOZEL.cshtml", m9);
                case "FE_SZEM_KODTABLA":
                    var m10 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_SZEM_KODTABLA>>("[" + result + "]");
                    m10.Insert(0, new Elojegyzes.Data.Entities.FE_SZEM_KODTABLA { KOD="",ARCHIV="N"});
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_SZEM_KODTABLA.cshtml", m10);
                case "FE_JOGSI_KATEGORIA":
                    var m11 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_JOGSI_KATEGORIA>>("[" + result + "]");
                    // FE_JOGSI_KATEGORIA adds a TIPUS text field to the blank row. Its key,
                    // ID_JOGSI_KATEGORIA, is text, so it starts as "" and is deleted by raw
                    // string.
                    m11.Insert(0, new Elojegyzes.Data.Entities.FE_JOGSI_KATEGORIA { ID_JOGSI_KATEGORIA="",MEGNEV="",ARCHIV="N",TIPUS="" });
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_JOGSI_KATEGORIA.cshtml", m11);
                case "FE_MUNKAKOR_MUNKAIDO":
                    var m12 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_MUNKAKOR_MUNKAIDO>>("[" + result + "]");
                    // This case and the next four FE_MUNKAKOR cases share one shape: a text key
                    // set to "", an empty NEV, and ARCHIV "N".
                    m12.Insert(0, new Elojegyzes.Data.Entities.FE_MUNKAKOR_MUNKAIDO { ID_MUNKAIDO="",NEV="",ARCHIV="N"});
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_MUNKAKOR_MUNKAIDO.cshtml", m12);
                case "FE_MUNKAKOR_MUSZAK":
                    var m13 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_MUNKAKOR_MUSZAK>>("[" + result + "]");
                    m13.Insert(0, new Elojegyzes.Data.Entities.FE_MUNKAKOR_MUSZAK { ID_MUSZAK="",NEV="",ARCHIV="N"});
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_MUNKAKOR_MUSZAK.cshtml", m13);
                case "FE_MUNKAKOR_FIZIKAI":
                    var m14 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_MUNKAKOR_FIZIKAI>>("[" + result + "]");
                    m14.Insert(0, new Elojegyzes.Data.Entities.FE_MUNKAKOR_FIZIKAI { ID_FIZIKAI="",NEV="",ARCHIV="N"});
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_MUNKAKOR_FIZIKAI.cshtml", m14);
                case "FE_MUNKAKOR_TULORA":
                    var m15 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_MUNKAKOR_TULORA>>("[" + result + "]");
                    m15.Insert(0, new Elojegyzes.Data.Entities.FE_MUNKAKOR_TULORA { ID_TULORA="",NEV="",ARCHIV="N"});
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_MUNKAKOR_TULORA.cshtml", m15);
                case "FE_MUNKAKOR_PSZICH":
                    var m16 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_MUNKAKOR_PSZICH>>("[" + result + "]");
                    m16.Insert(0, new Elojegyzes.Data.Entities.FE_MUNKAKOR_PSZICH { ID_PSZICH="",NEV="",ARCHIV="N"});
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_MUNKAKOR_PSZICH.cshtml", m16);
                case "FE_FELETTES_TITULUS":
                    var m17 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FE_FELETTES_TITULUS>>("[" + result + "]");
                    // ID_TITULUS starts at 0. FE_FELETTES_TITULUS is the table whose key
                    // OnPostSzotarDel parses with Int32.Parse instead of Decimal.Parse.
                    m17.Insert(0, new Elojegyzes.Data.Entities.FE_FELETTES_TITULUS { ID_TITULUS = 0 ,MEGNEV = "", ARCHIV = "N"});
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_FELETTES_TITULUS.cshtml", m17);
                case "_FEOR":
                    var m18 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._FEOR>>("[" + result + "]");
                    // Table names that start with an underscore map to partial files with a double
                    // underscore, because the files are named "_" plus the table name.
                    m18.Insert(0, new Elojegyzes.Data.Entities._FEOR { ID_FEOR = "",FOGLALKOZAS="",ARCHIV="N",OLD_ID="",OLD_NEV=""});
                    return Partial("~/Pages/Szotarak/Szotarak/__FEOR.cshtml", m18);
                case "_UTIKOLTSEG":
                    var m19 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._UTIKOLTSEG>>("[" + result + "]");
                    m19.Insert(0, new Elojegyzes.Data.Entities._UTIKOLTSEG { ID_UTIKOLSTEG = "",UTIKOLSTEGNEV="" });
                    return Partial("~/Pages/Szotarak/Szotarak/__UTIKOLTSEG.cshtml", m19);
                case "_BALESETJELZ":
                    var m20 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._BALESETJELZ>>("[" + result + "]");
                    m20.Insert(0, new Elojegyzes.Data.Entities._BALESETJELZ { ID_BALESETJELZ = "",BALESETNEV="",ARCHIV="N" });
                    return Partial("~/Pages/Szotarak/Szotarak/__BALESETJELZ.cshtml", m20);
                case "_CTKERES":
                    var m21 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._CTKERES>>("[" + result + "]");
                    // The initializer for _CTKERES names only the key and the name, so these two
                    // are the only properties the new row is sure to hold as empty text.
                    m21.Insert(0, new Elojegyzes.Data.Entities._CTKERES { ID_CTKERES = "",CTKERESNEV="" });
                    return Partial("~/Pages/Szotarak/Szotarak/__CTKERES.cshtml", m21);
                case "_ELLJELLEG":
                    var m22 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._ELLJELLEG>>("[" + result + "]");
                    m22.Insert(0, new Elojegyzes.Data.Entities._ELLJELLEG { ID_ELLJELLEG = "",ELLJELLEGNEV="" });
                    return Partial("~/Pages/Szotarak/Szotarak/__ELLJELLEG.cshtml", m22);
                case "_ELLATTIP":
                    var m23 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._ELLATTIP>>("[" + result + "]");
                    // _ELLATTIP and several cases after it also set MOD_SOR, TOLT_SOR and
                    // TOLT_SZOV to "", so these three text columns start empty rather than null in
                    // a new row.
                    m23.Insert(0, new Elojegyzes.Data.Entities._ELLATTIP { ID_ELATTIP = "",ELLATTIPNEV="",MOD_SOR="",TOLT_SOR="",TOLT_SZOV="" });
                    return Partial("~/Pages/Szotarak/Szotarak/__ELLATTIP.cshtml", m23);
                case "_FIZIOKERES":
                    var m24 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._FIZIOKERES>>("[" + result + "]");
                    m24.Insert(0, new Elojegyzes.Data.Entities._FIZIOKERES { ID_FIZIOKERES = "",FIZIOKERESNEV="",MOD_SOR="",TOLT_SOR="",TOLT_SZOV=""});
                    return Partial("~/Pages/Szotarak/Szotarak/__FIZIOKERES.cshtml", m24);
                case "_GONDTIP":
                    var m25 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._GONDTIP>>("[" + result + "]");
                    // Unlike its underscore neighbours, _GONDTIP starts its key at the number 0,
                    // and OnPostSzotarDel parses its key with Decimal.Parse.
                    m25.Insert(0, new Elojegyzes.Data.Entities._GONDTIP { ID_GONDTIP = 0, GONDTIPNEV="",MOD_SOR="",TOLT_SOR="",TOLT_SZOV="" });
                    return Partial("~/Pages/Szotarak/Szotarak/__GONDTIP.cshtml", m25);
                case "GOND_KEZDOK":
                    var m26 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.GOND_KEZDOK>>("[" + result + "]");
                    // GOND_KEZDOK and GOND_VEGEOK start ARCHIV as "" rather than "N". They have no
                    // leading underscore, so their partial file names carry only the single
                    // underscore prefix.
                    m26.Insert(0, new Elojegyzes.Data.Entities.GOND_KEZDOK { KOD="",MEGNEV="",ARCHIV="" ,MOD_SOR="",TOLT_SOR="",TOLT_SZOV="" });
                    return Partial("~/Pages/Szotarak/Szotarak/_GOND_KEZDOK.cshtml", m26);
                case "GOND_VEGEOK":
                    var m27 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.GOND_VEGEOK>>("[" + result + "]");
                    m27.Insert(0, new Elojegyzes.Data.Entities.GOND_VEGEOK { KOD="",MEGNEV="",ARCHIV="" ,MOD_SOR="",TOLT_SOR="",TOLT_SZOV=""});
                    return Partial("~/Pages/Szotarak/Szotarak/_GOND_VEGEOK.cshtml", m27);
                case "_JARTOVSORS":
                    var m28 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._JARTOVSORS>>("[" + result + "]");
                    m28.Insert(0, new Elojegyzes.Data.Entities._JARTOVSORS { ID_JARTOVSORS = "",JARTOVSORSNEV="",MOD_SOR="",TOLT_SOR="",TOLT_SZOV="" });
                    return Partial("~/Pages/Szotarak/Szotarak/__JARTOVSORS.cshtml", m28);
                case "_JARTERKAT":
                    var m29 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._JARTERKAT>>("[" + result + "]");
                    // _JARTERKAT also sets ARCHIV, to "" rather than the "N" used by tables such
                    // as _BALESETJELZ.
                    m29.Insert(0, new Elojegyzes.Data.Entities._JARTERKAT { ID_JARTERKAT = "",JARTERKATNEV="",MOD_SOR="",TOLT_SOR="",TOLT_SZOV="",ARCHIV="" });
                    return Partial("~/Pages/Szotarak/Szotarak/__JARTERKAT.cshtml", m29);
                case "_KERESOKEP":
                    var m30 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._KERESOKEP>>("[" + result + "]");
                    m30.Insert(0, new Elojegyzes.Data.Entities._KERESOKEP { ID_KERESOKEP = "",KERESOKEPNEV="",MOD_SOR="",TOLT_SOR="",TOLT_SZOV="" });
                    return Partial("~/Pages/Szotarak/Szotarak/__KERESOKEP.cshtml", m30);
                case "_LABKERES":
                    var m31 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._LABKERES>>("[" + result + "]");
                    m31.Insert(0, new Elojegyzes.Data.Entities._LABKERES { ID_LABKERES = "",LABKERESNEV="",MOD_SOR="",TOLT_SOR="",TOLT_SZOV=""});
                    return Partial("~/Pages/Szotarak/Szotarak/__LABKERES.cshtml", m31);
                case "_RONTGKERES":
                    var m32 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._RONTGKERES>>("[" + result + "]");
                    m32.Insert(0, new Elojegyzes.Data.Entities._RONTGKERES { ID_RONTGKERES = "",RONTGKERESNEV="",MOD_SOR="",TOLT_SOR="",TOLT_SZOV="" });
                    return Partial("~/Pages/Szotarak/Szotarak/__RONTGKERES.cshtml", m32);
                case "ALKOHOL":
                    var m33 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.ALKOHOL>>("[" + result + "]");
                    // ALKOHOL's key starts at 0. When a row is deleted, its key is parsed with
                    // Decimal.Parse.
                    m33.Insert(0, new Elojegyzes.Data.Entities.ALKOHOL { ID_ALKOHOL=0,MEGNEV="",MOD_SOR="",TOLT_SOR=""});
                    return Partial("~/Pages/Szotarak/Szotarak/_ALKOHOL.cshtml", m33);
                case "ESEM_STATUS":
                    var m34 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.ESEM_STATUS>>("[" + result + "]");
                    m34.Insert(0, new Elojegyzes.Data.Entities.ESEM_STATUS { KOD="",MEGNEV="",MOD_SOR="",TOLT_SOR="",TOLT_SZOV="" });
                    return Partial("~/Pages/Szotarak/Szotarak/_ESEM_STATUS.cshtml", m34);
                case "VIZITDIJ_JOGCIM":
                    var m35 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.VIZITDIJ_JOGCIM>>("[" + result + "]");
                    // VIZITDIJ_JOGCIM, VIZITDIJ_FIZMOD and the ELLATAS and BEAV_JELLEG cases below
                    // all start KOD and ARCHIV as "". When these tables are deleted from, the
                    // posted key text goes to Find unchanged.
                    m35.Insert(0, new Elojegyzes.Data.Entities.VIZITDIJ_JOGCIM { KOD="",MEGNEV="",ARCHIV="",MOD_SOR="",TOLT_SOR="",TOLT_SZOV="" });
                    return Partial("~/Pages/Szotarak/Szotarak/_VIZITDIJ_JOGCIM.cshtml", m35);
                case "VIZITDIJ_FIZMOD":
                    var m36 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.VIZITDIJ_FIZMOD>>("[" + result + "]");
                    m36.Insert(0, new Elojegyzes.Data.Entities.VIZITDIJ_FIZMOD { KOD="",MEGNEV="",ARCHIV="",MOD_SOR="",TOLT_SOR="",TOLT_SZOV="" });
                    return Partial("~/Pages/Szotarak/Szotarak/_VIZITDIJ_FIZMOD.cshtml", m36);
                case "ELLATAS_HELYE":
                    var m37 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.ELLATAS_HELYE>>("[" + result + "]");
                    m37.Insert(0, new Elojegyzes.Data.Entities.ELLATAS_HELYE { KOD="",MEGNEV="",ARCHIV="",MOD_SOR="",TOLT_SOR=""});
                    return Partial("~/Pages/Szotarak/Szotarak/_ELLATAS_HELYE.cshtml", m37);
                case "BEAV_JELLEG":
                    var m38 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.BEAV_JELLEG>>("[" + result + "]");
                    m38.Insert(0, new Elojegyzes.Data.Entities.BEAV_JELLEG { KOD="",MEGNEV="",ARCHIV="",MOD_SOR="",TOLT_SOR="",TOLT_SZOV=""});
                    return Partial("~/Pages/Szotarak/Szotarak/_BEAV_JELLEG.cshtml", m38);
                case "ELLATAS_OKA":
                    var m39 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.ELLATAS_OKA>>("[" + result + "]");
                    m39.Insert(0, new Elojegyzes.Data.Entities.ELLATAS_OKA { KOD="",MEGNEV="",ARCHIV="" ,MOD_SOR="",TOLT_SOR=""});
                    return Partial("~/Pages/Szotarak/Szotarak/_ELLATAS_OKA.cshtml", m39);
                case "ELLATAS_TIPUSA":
                    var m40 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.ELLATAS_TIPUSA>>("[" + result + "]");
                    m40.Insert(0, new Elojegyzes.Data.Entities.ELLATAS_TIPUSA { KOD="",MEGNEV="",ARCHIV="",MOD_SOR="",TOLT_SOR=""});
                    return Partial("~/Pages/Szotarak/Szotarak/_ELLATAS_TIPUSA.cshtml", m40);
                case "_HISTMINTA":
                    var m41 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._HISTMINTA>>("[" + result + "]");
                    // _HISTMINTA starts its key at 0. Both this table and _LEIRAS, whose
                    // FI_HISTMINTA also starts at 0, have keys that OnPostSzotarDel parses as
                    // decimal.
                    m41.Insert(0, new Elojegyzes.Data.Entities._HISTMINTA { ID_HISTMINTA=0,MINTATIPUS="",MINTANEV="",MOD_SOR="",TOLT_SOR=""});
                    return Partial("~/Pages/Szotarak/Szotarak/__HISTMINTA.cshtml", m41);
                case "_JOGPAR":
                    var m42 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._JOGPAR>>("[" + result + "]");
                    // Both parts of the two-part key start empty. A row saved that way would be
                    // deleted with the key text "|", which Split turns into two empty strings that
                    // match ID_JOGPAR "" and IF_MODUL "".
                    m42.Insert(0, new Elojegyzes.Data.Entities._JOGPAR { IF_MODUL="",ID_JOGPAR="",JOGPARNEV="",AKTIV="" });
                    return Partial("~/Pages/Szotarak/Szotarak/__JOGPAR.cshtml", m42);
                case "_KEZELO_MUNKAKOR":
                    var m43 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._KEZELO_MUNKAKOR>>("[" + result + "]");
                    m43.Insert(0, new Elojegyzes.Data.Entities._KEZELO_MUNKAKOR { ID_MUNKAKOR = "" ,MUNKAKOR="",ARCHIV=""});
                    return Partial("~/Pages/Szotarak/Szotarak/__KEZELO_MUNKAKOR.cshtml", m43);
                case "_LEIRAS":
                    var m44 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._LEIRAS>>("[" + result + "]");
                    // All eighteen properties named here are set, the three numbers to 0 and the
                    // text fields to "", so the partial receives no null in any of them.
                    m44.Insert(0, new Elojegyzes.Data.Entities._LEIRAS { ID_LEIRAS=0,FI_HISTMINTA=0,BELSOSRSZ=0,LEIRASNEV="",FORMATUM="",KOTELEZO="",KEPLET="",MODOSITHATO="",LELETVARO="",RVARO="",AP_NAPLO="",GY_VARO="",AMBLAP="",FI_KAT="",OBR="",OBX="",TORZS_ANAM="",NAPLOBA="" });
                    return Partial("~/Pages/Szotarak/Szotarak/__LEIRAS.cshtml", m44);
                case "_RENPAR":
                    var m45 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities._RENPAR>>("[" + result + "]");
                    // _RENPAR holds both a text value, RENPARERTEK, and a numeric one, RENNUMERIC,
                    // which start as "" and 0. Its key, ID_RENPAR, is text and is deleted by raw
                    // string.
                    m45.Insert(0, new Elojegyzes.Data.Entities._RENPAR { ID_RENPAR="",RENPARNEV="",RENPARERTEK="" ,RENNUMERIC=0});
                    return Partial("~/Pages/Szotarak/Szotarak/__RENPAR.cshtml", m45);
                case "AFA":
                    var m46 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.AFA>>("[" + result + "]");
                    // AFA starts SZAZALEK and AFAOSZLOP at 0 and its text fields at "". Its key,
                    // ID_AFA, is text, so deletion passes it to Find unparsed.
                    m46.Insert(0, new Elojegyzes.Data.Entities.AFA { ID_AFA="",FI_AFATIPUS="",SZAZALEK=0,SZLAMOZG="",FSZLA="",AFABEVALL="",AFAOSZLOP=0,MOD_SOR="",TOLT_SOR="",TOLT_SZOV=""});
                    return Partial("~/Pages/Szotarak/Szotarak/_AFA.cshtml", m46);
                case "BAZIS":
                    var m47 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.BAZIS>>("[" + result + "]");
                    // Every connection-related field starts empty. Nothing here is saved until the
                    // save handler runs.
                    m47.Insert(0, new Elojegyzes.Data.Entities.BAZIS { ID_BAZIS=0,ADATBAZIS="",DBMS_="",DATABASE_="",USERID_="",DBPASS_="",LOGID_="",LOGPASS_="",SERVERNAME_="",DBPARM_="" ,MOD_SOR="",TOLT_SOR="",TOLT_SZOV=""});
                    // ID_BAZIS starts at 0. OnPostSzotarDel parses this table's key with
                    // Decimal.Parse.
                    return Partial("~/Pages/Szotarak/Szotarak/_BAZIS.cshtml", m47);
                case "ELO_MOD_EGYEDI":
                    var m48 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.ELO_MOD_EGYEDI>>("[" + result + "]");
                    // The three colour parts RED, GREEN and BLUE start at 0 and STATUS at "". The
                    // key, ID_ELOMOD, is text and is deleted unparsed.
                    m48.Insert(0, new Elojegyzes.Data.Entities.ELO_MOD_EGYEDI { ID_ELOMOD="",MEGNEVEZES="",RED=0,GREEN=0,BLUE=0,STATUS="",MOD_SOR="",TOLT_SOR=""});
                    return Partial("~/Pages/Szotarak/Szotarak/_ELO_MOD_EGYEDI.cshtml", m48);
                case "FIZMOD":
                    var m49 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.FIZMOD>>("[" + result + "]");
                    // PARTNER_FUGGO is the one flag here given a value, "N". ARCHIV stays "", and
                    // the three numbers HATARIDO, KESLELTET and PNZKEDV start at 0.
                    m49.Insert(0, new Elojegyzes.Data.Entities.FIZMOD { ID_FIZMOD="",FIZMODNEV="",HATARIDO=0,KESLELTET=0,PNZKEDV=0,SZLASZOV="",PARTNER_FUGGO="N",MOD_SOR="",TOLT_SOR="",TOLT_SZOV="",ARCHIV=""});
                    return Partial("~/Pages/Szotarak/Szotarak/_FIZMOD.cshtml", m49);
                case "INTEZMENY_ADATOK":
                    var m50 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.INTEZMENY_ADATOK>>("[" + result + "]");
                    // INTEZMENY_ADATOK and INTEZMENY below both start their key at 0 with every
                    // address and contact field as "". Both keys are parsed with Decimal.Parse on
                    // delete.
                    m50.Insert(0, new Elojegyzes.Data.Entities.INTEZMENY_ADATOK { ID_INTEZMENY_ADATOK=0,NEV="",IRSZ="",VAROS="",CIM="",POSTACIM="",POSTAFIOK="",TEL="",FAX="",IKIR_REGIO="",IKIR_AZON="",LDAP_AZON="",MOD_SOR="",TOLT_SOR="",TOLT_SZOV=""});
                    return Partial("~/Pages/Szotarak/Szotarak/_INTEZMENY_ADATOK.cshtml", m50);
                case "INTEZMENY":
                    var m51 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.INTEZMENY>>("[" + result + "]");
                    m51.Insert(0, new Elojegyzes.Data.Entities.INTEZMENY { ID_INTEZMENY=0,IRSZ="",VAROS="",KOZTERULET_NEV="",KOZTERULET_JELLEGE="",HAZSZAM="",EPULET="",SZINT="",AJTO="",ARCHIV="",NEV="",OTH=""});
                    return Partial("~/Pages/Szotarak/Szotarak/_INTEZMENY.cshtml", m51);
                case "JOGCSOPORT":
                    var m52 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.JOGCSOPORT>>("[" + result + "]");
                    // JOGCSOPORT starts with key 0 and an empty MEGNEV, plus the three empty
                    // MOD_SOR, TOLT_SOR and TOLT_SZOV fields.
                    m52.Insert(0, new Elojegyzes.Data.Entities.JOGCSOPORT { ID_JOGCSOPORT=0,MEGNEV="",MOD_SOR="",TOLT_SOR="",TOLT_SZOV="" });
                    return Partial("~/Pages/Szotarak/Szotarak/_JOGCSOPORT.cshtml", m52);
                case "MENUTIP":
                    var m53 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.MENUTIP>>("[" + result + "]");
                    // MENUTIP sets no ARCHIV in its new row, and its rows are deleted by raw key
                    // text.
                    m53.Insert(0, new Elojegyzes.Data.Entities.MENUTIP { KOD="",MEGNEV="",MOD_SOR="",TOLT_SOR="",TOLT_SZOV=""});
                    return Partial("~/Pages/Szotarak/Szotarak/_MENUTIP.cshtml", m53);
                case "SULYSZAM_FELOSZTASA":
                    var m54 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.SULYSZAM_FELOSZTASA>>("[" + result + "]");
                    // SULYSZAM_FELOSZTASA starts SZAZ and SORSZ at 0 and KEPLET at "". Its key,
                    // ID_FELOSZT, starts at 0 and is parsed as decimal on delete.
                    m54.Insert(0, new Elojegyzes.Data.Entities.SULYSZAM_FELOSZTASA { ID_FELOSZT=0,TETEL="",SZAZ=0,SORSZ=0,KEPLET="",MOD_SOR="",TOLT_SOR="",TOLT_SZOV=""});
                    return Partial("~/Pages/Szotarak/Szotarak/_SULYSZAM_FELOSZTASA.cshtml", m54);
                case "SULYSZAM_FORINT":
                    var m55 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.SULYSZAM_FORINT>>("[" + result + "]");
                    // A new row's date starts as today, with no time part.
                    m55.Insert(0, new Elojegyzes.Data.Entities.SULYSZAM_FORINT { ID_SULY_FORINT=0,FORINT=0,DATUM=DateTime.Today,TIPUS="",MOD_SOR="",TOLT_SOR="",TOLT_SZOV=""});
                    return Partial("~/Pages/Szotarak/Szotarak/_SULYSZAM_FORINT.cshtml", m55);
                case "WEBKEZELO":
                    var m56 = JsonConvert.DeserializeObject<List<Elojegyzes.Data.Entities.WEBKEZELO>>("[" + result + "]");
                    // JELSZO_LEJARAT is the only field set to null, so a new row starts with no
                    // expiry date.
                    m56.Insert(0, new Elojegyzes.Data.Entities.WEBKEZELO { ID_WEBKEZELO=0,FELHASZNALO="",JELSZO="",PECSETSZAM="",NEV="",IRSZ="",VAROS="",CIM="",TEL="",FAX="",EMAIL="",ARCHIV="",JELSZO_LEJARAT=null,PRAXIS="",LASER="",FI_HAZIORV=0,USERTYPE="",FI_KEZELO=0});
                    // The partial receives the client's rows behind a row in which every text
                    // field is empty and the three numeric fields are 0.
                    return Partial("~/Pages/Szotarak/Szotarak/_WEBKEZELO.cshtml", m56);
            }
            // An unknown table name renders a partial with no view name and no model.
            return Partial(null);
        }
        /// <summary>
        /// Loads one whole table from the database and renders its partial. The table name comes
        /// from Szoveg.Ertek, which is bound from the form.
        /// </summary>
        public IActionResult OnPostSzotar()
        {
            // As in the other partial handlers, a refused request is redirected before Szoveg is
            // read.
            if (!As.GetJogok(new string[] { "SzotarPage" }, true))
            {
                return RedirectToPage("/Index");
            }
            // Each case reads the full table with ToList, with no filter or order, so the partial
            // shows the rows in the order the database returns them.
            switch (Szoveg.Ertek)
            {
                // The view path in each case must be the same one used for that table in
                // OnPostSzotarNewRow and OnPostSzotarDel, because all three render the same
                // partial with a list of the same entity type.
                case "FE_LEGZESFUNKCIO":
                    // ToList runs the query at once, so the partial iterates over rows already in
                    // memory, and the database is not read again while the view renders.
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_LEGZESFUNKCIO.cshtml", db.FE_LEGZESFUNKCIO.ToList());
                case "FE_SZUROVIZSGALAT":
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_SZUROVIZSGALAT.cshtml", db.FE_SZUROVIZSGALAT.ToList());
                case "FE_JOGSI_TIPUS":
                    // FE_JOGSI_TIPUS rows load with the keys stored in the database. A key from
                    // GetIdOszto appears only in rows built by OnPostSzotarNewRow.
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_JOGSI_TIPUS.cshtml", db.FE_JOGSI_TIPUS.ToList());
                case "FE_KORLATOZAS_TIPUS_KAT":
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_KORLATOZAS_TIPUS_KAT.cshtml", db.FE_KORLATOZAS_TIPUS_KAT.ToList());
                case "FE_V_JELLEG_TIP":
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_V_JELLEG_TIP.cshtml", db.FE_V_JELLEG_TIP.ToList());
                case "FE_MUNKAKOR_VEGZES_MODJA":
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_MUNKAKOR_VEGZES_MODJA.cshtml", db.FE_MUNKAKOR_VEGZES_MODJA.ToList());
                case "FE_EREDMENY_KOD":
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_EREDMENY_KOD.cshtml", db.FE_EREDMENY_KOD.ToList());
                case "OLTASOK_ELLEN":
                    return Partial("~/Pages/Szotarak/Szotarak/_OLTASOK_ELLEN.cshtml", db.OLTASOK_ELLEN.ToList());
                case "FE_SZEM_KODTABLA_KOZEL":
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_SZEM_KODTABLA_KOZEL.cshtml", db.FE_SZEM_KODTABLA_KOZEL.ToList());
                case "FE_SZEM_KODTABLA":
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_SZEM_KODTABLA.cshtml", db.FE_SZEM_KODTABLA.ToList());
                case "FE_JOGSI_KATEGORIA":
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_JOGSI_KATEGORIA.cshtml", db.FE_JOGSI_KATEGORIA.ToList());
                case "FE_MUNKAKOR_MUNKAIDO":
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_MUNKAKOR_MUNKAIDO.cshtml", db.FE_MUNKAKOR_MUNKAIDO.ToList());
                case "FE_MUNKAKOR_MUSZAK":
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_MUNKAKOR_MUSZAK.cshtml", db.FE_MUNKAKOR_MUSZAK.ToList());
                case "FE_MUNKAKOR_FIZIKAI":
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_MUNKAKOR_FIZIKAI.cshtml", db.FE_MUNKAKOR_FIZIKAI.ToList());
                case "FE_MUNKAKOR_TULORA":
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_MUNKAKOR_TULORA.cshtml", db.FE_MUNKAKOR_TULORA.ToList());
                case "FE_MUNKAKOR_PSZICH":
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_MUNKAKOR_PSZICH.cshtml", db.FE_MUNKAKOR_PSZICH.ToList());
                case "FE_FELETTES_TITULUS":
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_FELETTES_TITULUS.cshtml", db.FE_FELETTES_TITULUS.ToList());
                case "_FEOR":
                    return Partial("~/Pages/Szotarak/Szotarak/__FEOR.cshtml", db._FEOR.ToList());
                case "_UTIKOLTSEG":
                    return Partial("~/Pages/Szotarak/Szotarak/__UTIKOLTSEG.cshtml", db._UTIKOLTSEG.ToList());
                case "_BALESETJELZ":
                    return Partial("~/Pages/Szotarak/Szotarak/__BALESETJELZ.cshtml", db._BALESETJELZ.ToList());
                case "_CTKERES":
                    return Partial("~/Pages/Szotarak/Szotarak/__CTKERES.cshtml", db._CTKERES.ToList());
                case "_ELLJELLEG":
                    return Partial("~/Pages/Szotarak/Szotarak/__ELLJELLEG.cshtml", db._ELLJELLEG.ToList());
                case "_ELLATTIP":
                    return Partial("~/Pages/Szotarak/Szotarak/__ELLATTIP.cshtml", db._ELLATTIP.ToList());
                case "_FIZIOKERES":
                    return Partial("~/Pages/Szotarak/Szotarak/__FIZIOKERES.cshtml", db._FIZIOKERES.ToList());
                case "_GONDTIP":
                    return Partial("~/Pages/Szotarak/Szotarak/__GONDTIP.cshtml", db._GONDTIP.ToList());
                case "GOND_KEZDOK":
                    return Partial("~/Pages/Szotarak/Szotarak/_GOND_KEZDOK.cshtml", db.GOND_KEZDOK.ToList());
                case "GOND_VEGEOK":
                    return Partial("~/Pages/Szotarak/Szotarak/_GOND_VEGEOK.cshtml", db.GOND_VEGEOK.ToList());
                case "_JARTOVSORS":
                    return Partial("~/Pages/Szotarak/Szotarak/__JARTOVSORS.cshtml", db._JARTOVSORS.ToList());
                case "_JARTERKAT":
                    return Partial("~/Pages/Szotarak/Szotarak/__JARTERKAT.cshtml", db._JARTERKAT.ToList());
                case "_KERESOKEP":
                    return Partial("~/Pages/Szotarak/Szotarak/__KERESOKEP.cshtml", db._KERESOKEP.ToList());
                case "_LABKERES":
                    return Partial("~/Pages/Szotarak/Szotarak/__LABKERES.cshtml", db._LABKERES.ToList());
                case "_RONTGKERES":
                    return Partial("~/Pages/Szotarak/Szotarak/__RONTGKERES.cshtml", db._RONTGKERES.ToList());
                case "ALKOHOL":
                    return Partial("~/Pages/Szotarak/Szotarak/_ALKOHOL.cshtml", db.ALKOHOL.ToList());
                case "ESEM_STATUS":
                    return Partial("~/Pages/Szotarak/Szotarak/_ESEM_STATUS.cshtml", db.ESEM_STATUS.ToList());
                case "VIZITDIJ_JOGCIM":
                    return Partial("~/Pages/Szotarak/Szotarak/_VIZITDIJ_JOGCIM.cshtml", db.VIZITDIJ_JOGCIM.ToList());
                case "VIZITDIJ_FIZMOD":
                    return Partial("~/Pages/Szotarak/Szotarak/_VIZITDIJ_FIZMOD.cshtml", db.VIZITDIJ_FIZMOD.ToList());
                case "ELLATAS_HELYE":
                    return Partial("~/Pages/Szotarak/Szotarak/_ELLATAS_HELYE.cshtml", db.ELLATAS_HELYE.ToList());
                case "BEAV_JELLEG":
                    return Partial("~/Pages/Szotarak/Szotarak/_BEAV_JELLEG.cshtml", db.BEAV_JELLEG.ToList());
                case "ELLATAS_OKA":
                    return Partial("~/Pages/Szotarak/Szotarak/_ELLATAS_OKA.cshtml", db.ELLATAS_OKA.ToList());
                case "ELLATAS_TIPUSA":
                    return Partial("~/Pages/Szotarak/Szotarak/_ELLATAS_TIPUSA.cshtml", db.ELLATAS_TIPUSA.ToList());
                case "_HISTMINTA":
                    return Partial("~/Pages/Szotarak/Szotarak/__HISTMINTA.cshtml", db._HISTMINTA.ToList());
                case "_JOGPAR":
                    return Partial("~/Pages/Szotarak/Szotarak/__JOGPAR.cshtml", db._JOGPAR.ToList());
                case "_KEZELO_MUNKAKOR":
                    return Partial("~/Pages/Szotarak/Szotarak/__KEZELO_MUNKAKOR.cshtml", db._KEZELO_MUNKAKOR.ToList());
                case "_LEIRAS":
                    // _LEIRAS rows carry many columns, and all of them reach the partial, because
                    // ToList reads whole entities with no projection.
                    return Partial("~/Pages/Szotarak/Szotarak/__LEIRAS.cshtml", db._LEIRAS.ToList());
                case "_RENPAR":
                    return Partial("~/Pages/Szotarak/Szotarak/__RENPAR.cshtml", db._RENPAR.ToList());
                case "AFA":
                    return Partial("~/Pages/Szotarak/Szotarak/_AFA.cshtml", db.AFA.ToList());
                case "BAZIS":
                    return Partial("~/Pages/Szotarak/Szotarak/_BAZIS.cshtml", db.BAZIS.ToList());
                case "ELO_MOD_EGYEDI":
                    return Partial("~/Pages/Szotarak/Szotarak/_ELO_MOD_EGYEDI.cshtml", db.ELO_MOD_EGYEDI.ToList());
                case "FIZMOD":
                    return Partial("~/Pages/Szotarak/Szotarak/_FIZMOD.cshtml", db.FIZMOD.ToList());
                case "INTEZMENY_ADATOK":
                    return Partial("~/Pages/Szotarak/Szotarak/_INTEZMENY_ADATOK.cshtml", db.INTEZMENY_ADATOK.ToList());
                case "INTEZMENY":
                    return Partial("~/Pages/Szotarak/Szotarak/_INTEZMENY.cshtml", db.INTEZMENY.ToList());
                case "JOGCSOPORT":
                    return Partial("~/Pages/Szotarak/Szotarak/_JOGCSOPORT.cshtml", db.JOGCSOPORT.ToList());
                case "MENUTIP":
                    return Partial("~/Pages/Szotarak/Szotarak/_MENUTIP.cshtml", db.MENUTIP.ToList());
                case "SULYSZAM_FELOSZTASA":
                    return Partial("~/Pages/Szotarak/Szotarak/_SULYSZAM_FELOSZTASA.cshtml", db.SULYSZAM_FELOSZTASA.ToList());
                case "SULYSZAM_FORINT":
                    return Partial("~/Pages/Szotarak/Szotarak/_SULYSZAM_FORINT.cshtml", db.SULYSZAM_FORINT.ToList());
                case "WEBKEZELO":
                    // WEBKEZELO is the last named case. Any other value of Szoveg.Ertek, including
                    // null or an empty string, falls to the default below.
                    return Partial("~/Pages/Szotarak/Szotarak/_WEBKEZELO.cshtml", db.WEBKEZELO.ToList());
                default:
                    // An unknown name renders the FE_LEGZESFUNKCIO partial with the request text
                    // as its model, not with a list of rows.
                    return Partial("~/Pages/Szotarak/Szotarak/_FE_LEGZESFUNKCIO.cshtml", Szoveg);


            }
        }

        /// <summary>
        /// Deletes one row by key and renders the table again. Every failure is caught and returned
        /// as a message in the partial's model.
        /// </summary>
        public IActionResult OnPostSzotarDel()
        {
            // The permission check sits outside the try, so a refused delete answers with a
            // redirect rather than the JSON message used for failures.
            if (!As.GetJogok(new string[] { "SzotarPage" }, true))
            {
                return RedirectToPage("/Index");
            }
            // A bad key format, an unknown key, a broken '|' pair or a database error all end in
            // the catch below instead of a server error.
            try
            {
                // The key's type depends on the table. FE_FELETTES_TITULUS is parsed as Int32,
                // several tables as decimal, and the rest are looked up with the raw string.
                // Parsing uses the current culture.
                string tabla = getISRec.Ertek2;
                // getISRec.Ertek2 picks the table and getISRec.Ertek1 carries the key, both bound
                // from the posted form. A null or unknown Ertek2 matches no case and reaches
                // Partial(null) without deleting anything.
                switch (tabla)
                {
                    // Worked case: Ertek1 "7" parses to 7 and removes the row with key 7. "7.5" or
                    // "abc" throws FormatException and "2147483648" throws OverflowException, and
                    // the catch below returns either message.
                    case "FE_FELETTES_TITULUS":
                        // Find returns null for an unknown key, and Remove(null) throws. That
                        // exception is caught and its message returned.
                        db.FE_FELETTES_TITULUS.Remove(db.FE_FELETTES_TITULUS.Find(Int32.Parse(getISRec.Ertek1)));
                        // The removal reaches the database only here. The list after it is read
                        // again, so the partial no longer shows the deleted row.
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_FE_FELETTES_TITULUS.cshtml", db.FE_FELETTES_TITULUS.ToList());
                    case "FE_LEGZESFUNKCIO":
                        // Decimal.Parse accepts surrounding spaces and a sign, so " 15 " gives 15.
                        // An empty Ertek1 throws FormatException and a null one
                        // ArgumentNullException, and both are caught below.
                        db.FE_LEGZESFUNKCIO.Remove(db.FE_LEGZESFUNKCIO.Find(Decimal.Parse(getISRec.Ertek1)));
                        db.SaveChanges();
                        // Each successful case ends by rendering the same partial that
                        // OnPostSzotar uses for the table, so this reply has the same form as a
                        // fresh load.
                        return Partial("~/Pages/Szotarak/Szotarak/_FE_LEGZESFUNKCIO.cshtml", db.FE_LEGZESFUNKCIO.ToList());
                    case "FE_SZUROVIZSGALAT":
                        db.FE_SZUROVIZSGALAT.Remove(db.FE_SZUROVIZSGALAT.Find(Decimal.Parse(getISRec.Ertek1)));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_FE_SZUROVIZSGALAT.cshtml", db.FE_SZUROVIZSGALAT.ToList());
                    case "FE_JOGSI_TIPUS":
                        // The key is parsed as decimal here, matching the decimal cast given to
                        // ID_JTIPUS when a new row is built.
                        db.FE_JOGSI_TIPUS.Remove(db.FE_JOGSI_TIPUS.Find(Decimal.Parse(getISRec.Ertek1)));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_FE_JOGSI_TIPUS.cshtml", db.FE_JOGSI_TIPUS.ToList());
                    case "FE_KORLATOZAS_TIPUS_KAT":
                        // A string key is passed unchanged to Find, so it must match the stored
                        // key exactly.
                        db.FE_KORLATOZAS_TIPUS_KAT.Remove(db.FE_KORLATOZAS_TIPUS_KAT.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_FE_KORLATOZAS_TIPUS_KAT.cshtml", db.FE_KORLATOZAS_TIPUS_KAT.ToList());
                    case "FE_V_JELLEG_TIP":
                        db.FE_V_JELLEG_TIP.Remove(db.FE_V_JELLEG_TIP.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_FE_V_JELLEG_TIP.cshtml", db.FE_V_JELLEG_TIP.ToList());
                    case "FE_MUNKAKOR_VEGZES_MODJA":
                        db.FE_MUNKAKOR_VEGZES_MODJA.Remove(db.FE_MUNKAKOR_VEGZES_MODJA.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_FE_MUNKAKOR_VEGZES_MODJA.cshtml", db.FE_MUNKAKOR_VEGZES_MODJA.ToList());
                    case "FE_EREDMENY_KOD":
                        db.FE_EREDMENY_KOD.Remove(db.FE_EREDMENY_KOD.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_FE_EREDMENY_KOD.cshtml", db.FE_EREDMENY_KOD.ToList());
                    case "OLTASOK_ELLEN":
                        // OLTASOK_ELLEN sits among text-key tables but is parsed as decimal,
                        // matching the numeric ID_ELLEN of 0 that its new rows start with.
                        db.OLTASOK_ELLEN.Remove(db.OLTASOK_ELLEN.Find(Decimal.Parse(getISRec.Ertek1)));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_OLTASOK_ELLEN.cshtml", db.OLTASOK_ELLEN.ToList());
                    case "FE_SZEM_KODTABLA_KOZEL":
                        db.FE_SZEM_KODTABLA_KOZEL.Remove(db.FE_SZEM_KODTABLA_KOZEL.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_FE_SZEM_KODTABLA_KOZEL.cshtml", db.FE_SZEM_KODTABLA_KOZEL.ToList());
                    case "FE_SZEM_KODTABLA":
                        db.FE_SZEM_KODTABLA.Remove(db.FE_SZEM_KODTABLA.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_FE_SZEM_KODTABLA.cshtml", db.FE_SZEM_KODTABLA.ToList());
                    case "FE_JOGSI_KATEGORIA":
                        db.FE_JOGSI_KATEGORIA.Remove(db.FE_JOGSI_KATEGORIA.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_FE_JOGSI_KATEGORIA.cshtml", db.FE_JOGSI_KATEGORIA.ToList());
                    case "FE_MUNKAKOR_MUNKAIDO":
                        db.FE_MUNKAKOR_MUNKAIDO.Remove(db.FE_MUNKAKOR_MUNKAIDO.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_FE_MUNKAKOR_MUNKAIDO.cshtml", db.FE_MUNKAKOR_MUNKAIDO.ToList());
                    case "FE_MUNKAKOR_MUSZAK":
                        db.FE_MUNKAKOR_MUSZAK.Remove(db.FE_MUNKAKOR_MUSZAK.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_FE_MUNKAKOR_MUSZAK.cshtml", db.FE_MUNKAKOR_MUSZAK.ToList());
                    case "FE_MUNKAKOR_FIZIKAI":
                        db.FE_MUNKAKOR_FIZIKAI.Remove(db.FE_MUNKAKOR_FIZIKAI.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_FE_MUNKAKOR_FIZIKAI.cshtml", db.FE_MUNKAKOR_FIZIKAI.ToList());
                    case "FE_MUNKAKOR_TULORA":
                        db.FE_MUNKAKOR_TULORA.Remove(db.FE_MUNKAKOR_TULORA.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_FE_MUNKAKOR_TULORA.cshtml", db.FE_MUNKAKOR_TULORA.ToList());
                    case "FE_MUNKAKOR_PSZICH":
                        db.FE_MUNKAKOR_PSZICH.Remove(db.FE_MUNKAKOR_PSZICH.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_FE_MUNKAKOR_PSZICH.cshtml", db.FE_MUNKAKOR_PSZICH.ToList());
                    case "_FEOR":
                        // _FEOR and the underscore tables after it are deleted by raw key text,
                        // except _GONDTIP, _HISTMINTA and _LEIRAS, which are parsed as decimal,
                        // and _JOGPAR, which uses a two-part key.
                        db._FEOR.Remove(db._FEOR.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/__FEOR.cshtml", db._FEOR.ToList());
                    case "_UTIKOLTSEG":
                        db._UTIKOLTSEG.Remove(db._UTIKOLTSEG.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/__UTIKOLTSEG.cshtml", db._UTIKOLTSEG.ToList());
                    case "_BALESETJELZ":
                        db._BALESETJELZ.Remove(db._BALESETJELZ.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/__BALESETJELZ.cshtml", db._BALESETJELZ.ToList());
                    case "_CTKERES":
                        db._CTKERES.Remove(db._CTKERES.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/__CTKERES.cshtml", db._CTKERES.ToList());
                    case "_ELLJELLEG":
                        db._ELLJELLEG.Remove(db._ELLJELLEG.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/__ELLJELLEG.cshtml", db._ELLJELLEG.ToList());
                    case "_ELLATTIP":
                        db._ELLATTIP.Remove(db._ELLATTIP.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/__ELLATTIP.cshtml", db._ELLATTIP.ToList());
                    case "_FIZIOKERES":
                        db._FIZIOKERES.Remove(db._FIZIOKERES.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/__FIZIOKERES.cshtml", db._FIZIOKERES.ToList());
                    case "_GONDTIP":
                        // _GONDTIP is parsed as decimal, matching the numeric 0 that its new rows
                        // start with.
                        db._GONDTIP.Remove(db._GONDTIP.Find(Decimal.Parse(getISRec.Ertek1)));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/__GONDTIP.cshtml", db._GONDTIP.ToList());
                    case "GOND_KEZDOK":
                        db.GOND_KEZDOK.Remove(db.GOND_KEZDOK.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_GOND_KEZDOK.cshtml", db.GOND_KEZDOK.ToList());
                    case "GOND_VEGEOK":
                        db.GOND_VEGEOK.Remove(db.GOND_VEGEOK.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_GOND_VEGEOK.cshtml", db.GOND_VEGEOK.ToList());
                    case "_JARTOVSORS":
                        db._JARTOVSORS.Remove(db._JARTOVSORS.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/__JARTOVSORS.cshtml", db._JARTOVSORS.ToList());
                    case "_JARTERKAT":
                        db._JARTERKAT.Remove(db._JARTERKAT.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/__JARTERKAT.cshtml", db._JARTERKAT.ToList());
                    case "_KERESOKEP":
                        db._KERESOKEP.Remove(db._KERESOKEP.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/__KERESOKEP.cshtml", db._KERESOKEP.ToList());
                    case "_LABKERES":
                        db._LABKERES.Remove(db._LABKERES.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/__LABKERES.cshtml", db._LABKERES.ToList());
                    case "_RONTGKERES":
                        db._RONTGKERES.Remove(db._RONTGKERES.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/__RONTGKERES.cshtml", db._RONTGKERES.ToList());
                    case "ALKOHOL":
                        // ALKOHOL's key is numeric, so "3" deletes key 3, and "three" ends in the
                        // catch with a FormatException message.
                        db.ALKOHOL.Remove(db.ALKOHOL.Find(Decimal.Parse(getISRec.Ertek1)));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_ALKOHOL.cshtml", db.ALKOHOL.ToList());
                    case "ESEM_STATUS":
                        db.ESEM_STATUS.Remove(db.ESEM_STATUS.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_ESEM_STATUS.cshtml", db.ESEM_STATUS.ToList());
                    case "VIZITDIJ_JOGCIM":
                        db.VIZITDIJ_JOGCIM.Remove(db.VIZITDIJ_JOGCIM.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_VIZITDIJ_JOGCIM.cshtml", db.VIZITDIJ_JOGCIM.ToList());
                    case "VIZITDIJ_FIZMOD":
                        db.VIZITDIJ_FIZMOD.Remove(db.VIZITDIJ_FIZMOD.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_VIZITDIJ_FIZMOD.cshtml", db.VIZITDIJ_FIZMOD.ToList());
                    case "ELLATAS_HELYE":
                        db.ELLATAS_HELYE.Remove(db.ELLATAS_HELYE.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_ELLATAS_HELYE.cshtml", db.ELLATAS_HELYE.ToList());
                    case "BEAV_JELLEG":
                        db.BEAV_JELLEG.Remove(db.BEAV_JELLEG.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_BEAV_JELLEG.cshtml", db.BEAV_JELLEG.ToList());
                    case "ELLATAS_OKA":
                        db.ELLATAS_OKA.Remove(db.ELLATAS_OKA.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_ELLATAS_OKA.cshtml", db.ELLATAS_OKA.ToList());
                    case "ELLATAS_TIPUSA":
                        db.ELLATAS_TIPUSA.Remove(db.ELLATAS_TIPUSA.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_ELLATAS_TIPUSA.cshtml", db.ELLATAS_TIPUSA.ToList());
                    case "_HISTMINTA":
                        // The key is parsed as decimal. Text that is not a number throws
                        // FormatException, which is caught.
                        db._HISTMINTA.Remove(db._HISTMINTA.Find(Decimal.Parse(getISRec.Ertek1)));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/__HISTMINTA.cshtml", db._HISTMINTA.ToList());
                    case "_JOGPAR":
                        // _JOGPAR has a two-part key sent as "id|modul". For example, "12|ABC"
                        // matches ID_JOGPAR "12" and IF_MODUL "ABC". Without a '|', index [1]
                        // throws IndexOutOfRangeException, which is caught.
                        string idjogpar = getISRec.Ertek1.Split('|')[0];
                        // Split runs again on the same text to get the second part. For "12|ABC|X"
                        // the parts are "12", "ABC" and "X", and only the first two are used.
                        string modul = getISRec.Ertek1.Split('|')[1];

                        // A query is used instead of Find so both parts of the key can be matched.
                        // If no row matches, adat is null and Remove throws, which is caught.
                        _JOGPAR adat = db._JOGPAR.FirstOrDefault(x => x.ID_JOGPAR == idjogpar && x.IF_MODUL == modul);
                        // The row returned by FirstOrDefault is tracked by the context, so Remove
                        // marks that same instance for deletion before SaveChanges runs.
                        db._JOGPAR.Remove(adat);
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/__JOGPAR.cshtml", db._JOGPAR.ToList());
                    case "_KEZELO_MUNKAKOR":
                        db._KEZELO_MUNKAKOR.Remove(db._KEZELO_MUNKAKOR.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/__KEZELO_MUNKAKOR.cshtml", db._KEZELO_MUNKAKOR.ToList());
                    case "_LEIRAS":
                        // _LEIRAS keys are parsed as decimal, matching ID_LEIRAS starting at 0 in
                        // new rows.
                        db._LEIRAS.Remove(db._LEIRAS.Find(Decimal.Parse(getISRec.Ertek1)));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/__LEIRAS.cshtml", db._LEIRAS.ToList());
                    case "_RENPAR":
                        db._RENPAR.Remove(db._RENPAR.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/__RENPAR.cshtml", db._RENPAR.ToList());
                    case "AFA":
                        // AFA is deleted by raw text key even though several of its columns are
                        // numeric. Only the key's type decides whether Ertek1 is parsed.
                        db.AFA.Remove(db.AFA.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_AFA.cshtml", db.AFA.ToList());
                    case "BAZIS":
                        // BAZIS keys are numeric, so Ertek1 must be number text such as "2".
                        db.BAZIS.Remove(db.BAZIS.Find(Decimal.Parse(getISRec.Ertek1)));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_BAZIS.cshtml", db.BAZIS.ToList());
                    case "ELO_MOD_EGYEDI":
                        db.ELO_MOD_EGYEDI.Remove(db.ELO_MOD_EGYEDI.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_ELO_MOD_EGYEDI.cshtml", db.ELO_MOD_EGYEDI.ToList());
                    case "FIZMOD":
                        db.FIZMOD.Remove(db.FIZMOD.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_FIZMOD.cshtml", db.FIZMOD.ToList());
                    case "INTEZMENY_ADATOK":
                        // INTEZMENY_ADATOK and INTEZMENY below both parse the key as decimal,
                        // matching the 0 their new rows start with.
                        db.INTEZMENY_ADATOK.Remove(db.INTEZMENY_ADATOK.Find(Decimal.Parse(getISRec.Ertek1)));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_INTEZMENY_ADATOK.cshtml", db.INTEZMENY_ADATOK.ToList());
                    case "INTEZMENY":
                        db.INTEZMENY.Remove(db.INTEZMENY.Find(Decimal.Parse(getISRec.Ertek1)));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_INTEZMENY.cshtml", db.INTEZMENY.ToList());
                    case "JOGCSOPORT":
                        // JOGCSOPORT keys are parsed as decimal, like the other tables whose new
                        // rows start with a numeric key of 0.
                        db.JOGCSOPORT.Remove(db.JOGCSOPORT.Find(Decimal.Parse(getISRec.Ertek1)));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_JOGCSOPORT.cshtml", db.JOGCSOPORT.ToList());
                    case "MENUTIP":
                        db.MENUTIP.Remove(db.MENUTIP.Find(getISRec.Ertek1));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_MENUTIP.cshtml", db.MENUTIP.ToList());
                    case "SULYSZAM_FELOSZTASA":
                        // The two SULYSZAM tables, this one and SULYSZAM_FORINT below, both parse
                        // their key as decimal before Find.
                        db.SULYSZAM_FELOSZTASA.Remove(db.SULYSZAM_FELOSZTASA.Find(Decimal.Parse(getISRec.Ertek1)));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_SULYSZAM_FELOSZTASA.cshtml", db.SULYSZAM_FELOSZTASA.ToList());
                    case "SULYSZAM_FORINT":
                        db.SULYSZAM_FORINT.Remove(db.SULYSZAM_FORINT.Find(Decimal.Parse(getISRec.Ertek1)));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_SULYSZAM_FORINT.cshtml", db.SULYSZAM_FORINT.ToList());
                    case "WEBKEZELO":
                        // Ertek2 alone picks the table, so the same key text deletes from
                        // whichever table it names. Here "5" removes WEBKEZELO row 5.
                        db.WEBKEZELO.Remove(db.WEBKEZELO.Find(Decimal.Parse(getISRec.Ertek1)));
                        db.SaveChanges();
                        return Partial("~/Pages/Szotarak/Szotarak/_WEBKEZELO.cshtml", db.WEBKEZELO.ToList());
                }
                // An unknown table name deletes nothing and renders a partial with no view name.
                return Partial(null);
            }
            catch(Exception ex)
            {
                // Only the exception message is sent back, wrapped in HandlerResult<string> like the save
                // result. Nothing is logged here.
                return new JsonResult(new HandlerResult<string>(ex.Message));
            }
        }
    }
}
