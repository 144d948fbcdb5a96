/*
 * Serves the Razor Pages endpoints behind the proforma invoice screens and their distribution
 * templates ("eloszla") and template items. Each handler first checks the "proforma" right through
 * fe.As.GetJogok. On failure, HTML handlers redirect to /Index and JSON handlers return a fixed
 * string. Handlers read their input from the bound properties, pass it to ProformaServices, and
 * answer with a partial view or a HandlerResult JSON. The item-table handlers merge posted rows
 * with template or blank rows and renumber ID_BSRSZ from 1 before rendering. The async handler
 * looks up the invoice's partner through DorlenixService by the FI_BETEG value and creates the
 * partner when none is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Elojegyzes.Bll;
using Elojegyzes.Data.Dorlenix.Models;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using static Elojegyzes.Models.ProformaModels;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Newtonsoft.Json;

namespace Elojegyzes.Web.Pages.Proforma
{
    /// <summary>
    /// BindProperties binds every public property below from the posted form on POST handlers.
    /// Handlers read getNRec, getNNRec, GetNS, SablonRequest and Proforma as their arguments
    /// instead of method parameters.
    /// </summary>
    [BindProperties]
    public class ProformaModel : PageModel
    {
        /// <summary>
        /// Provides the right check and, through its As member, unit parameters such as "PT".
        /// </summary>
        private readonly FESZService fe;
        /// <summary>
        /// Performs all reads and saves of distributions, template items and proformas.
        /// </summary>
        private readonly ProformaServices pr;
        /// <summary>
        /// Used only by the async handler to find or create a partner.
        /// </summary>
        private readonly DorlenixService im;
        public ProformaModel(FESZService fe, ProformaServices pr, DorlenixService im)
        {
            this.fe = fe;
            this.pr = pr;
            this.im = im;
        }
        public GetEloszlaRec getEloszlaRec { get; set; }
        public List<GetEloszlaRec> getEloszlaListRec { get; set; }
        public List<GetEloszlaTetel> getEloszlaTetelList { get; set; }
        public GetEloszlaTetel getEloszlaTetel { get; set; }
        public KezeloFullRec GetKezeloFullRec { get; set; }
        public IdClass idClass { get; set; }
        public GetNumberStringRec GetNS { get; set; }
        public GetStringClass GetStringC { get; set; }
        public GetStringRec GetstringR { get; set; }
        /// <summary>
        /// In the item handlers, Ertek1 is the distribution id (Fi_eloszla) and Ertek2 is the item
        /// sequence (Fi_bsrsz), as the default rows built from them show.
        /// </summary>
        public GetNumberTwoRec getNNRec { get; set; }
        public GetNumberThreeRec getNNNRec { get; set; }
        public GetNumberRec getNRec { get; set; }
        public GetStringTwoRec getSSRec { get; set; }
        public Get3Number1StringRec get3Number1StringRec { get; set; }
        public GetDDDTDTBSRec getDDDTDTBS { get; set; }
        public Get_I_S_D_S_Rec GISDSRec { get; set; }
        public List<GetEloszlaTetelDeviza> getEloszlaTetelDeviza { get; set; }
        public string Funkcio { get; set; }
        public EloszlaTetelCModRequest Request { get; set; }
        public ProformaSablonRequestRec SablonRequest { get; set; }
        public ProformaRec Proforma { get; set; }
        public List<GetNSSRec> AfaList { get; set; }
        /// <summary>
        /// Keeps funkcio on the model so the page can render the requested mode.
        /// </summary>
        public IActionResult OnGet(string funkcio)
        {
            if (!fe.As.GetJogok(new[] { "proforma" }, true))
                return RedirectToPage("/Index");
            Funkcio = funkcio;
            return Page();
        }
        public IActionResult OnPostGetEloszla()
        {
            if (!fe.As.GetJogok(new[] { "proforma" }, true))
                return RedirectToPage("/Index");
            // The cast throws InvalidOperationException if Ertek2 was not posted.
            getEloszlaListRec = pr.GetEloszlak((int)getNNRec.Ertek2);
            return Partial("~/Pages/Proforma/Eloszlak/_GetEloszlak.cshtml", getEloszlaListRec);
        }
        public IActionResult OnPostGetEloszlakC()
        {
            if (!fe.As.GetJogok(new[] { "proforma" }, true))
                return RedirectToPage("/Index");
            getEloszlaRec = pr.GetEloszlak(getNRec.Ertek.Value);
            return Partial("~/Pages/Proforma/Eloszlak/_GetEloszlakC.cshtml", getEloszlaRec);
        }
        public JsonResult OnPostGetEloszlakCSave()
        {
            // JSON handlers cannot redirect, so the client must recognise this literal string as a
            // refused right.
            if (!fe.As.GetJogok(new[] { "proforma" }, true))
                return new JsonResult("a1s2d3");
            // The service's result string is passed through to the client unchanged.
            string sav = pr.SaveEloszla(getEloszlaRec);
            // Results are wrapped in HandlerResult so the client receives one consistent JSON shape for both
            // messages and data.
            return new JsonResult(new HandlerResult<string>(sav));
        }
        public JsonResult OnPostGetEloszlaTestidEgyseg()
        {
            if (!fe.As.GetJogok(new[] { "proforma" }, true))
                return new JsonResult("a1s2d3");
            GetNNSSRec tes = pr.GetEloszlaTestidEgyseg(getNRec.Ertek.Value);
            return new JsonResult(new HandlerResult<GetNNSSRec>(tes));
        }
        public IActionResult OnPostGetEloszlaTetel()
        {
            if (!fe.As.GetJogok(new[] { "proforma" }, true))
                return RedirectToPage("/Index");
            // Bundles the item list with the distribution's name and id so the partial can show a
            // header and post back to the right distribution.
            GetEloszlaTetelClass tetelC = new GetEloszlaTetelClass();
            tetelC.getEloszlaTetel = pr.GetEloszlaTetel(getNRec.Ertek.Value);
            tetelC.Eloszlanev = pr.GetEloszlaNev(getNRec.Ertek.Value);
            tetelC.EloszlaId = getNRec.Ertek.Value;
            return Partial("~/Pages/Proforma/Eloszlak/_GetEloszlakTetel.cshtml", tetelC);
        }
        public IActionResult OnPostGetEloszlaTetelC()
        {
            if (!fe.As.GetJogok(new[] { "proforma" }, true))
                return RedirectToPage("/Index");
            GetEloszlaTetelC tetel = new GetEloszlaTetelC();
            tetel.getEloszlaTetel = pr.GetEloszlaTetelOne(getNNRec.Ertek1.Value, getNNRec.Ertek2.Value);
            // With no stored item, the editor opens a blank one: id 0, distribution Ertek1, "TAM"
            // and the current time. Saving it creates a new item instead of updating one.
            if (tetel.getEloszlaTetel == null)
                tetel.getEloszlaTetel = new GetEloszlaTetel(0, getNNRec.Ertek1.Value, "TAM", DateTime.Now, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, 0);
            tetel.getEloszlaTetelDeviza = pr.GetEloszlaTetelDeviza(getNNRec.Ertek1.Value, getNNRec.Ertek2.Value);
            // An item with no currency rows gets a single HUF row with zero amounts, keyed by
            // Ertek1 and Ertek2.
            if (tetel.getEloszlaTetelDeviza.Count == 0)
                tetel.getEloszlaTetelDeviza = new List<GetEloszlaTetelDeviza> { new GetEloszlaTetelDeviza(0, getNNRec.Ertek1.Value, "HUF", 0, "HUF", getNNRec.Ertek2.Value, 0) };
            return Partial("~/Pages/Proforma/Eloszlak/_GetEloszlaTetelC.cshtml", tetel);
        }
        public IActionResult OnPostEloszlaTetelDevizaMentes([FromBody] List<GetEloszlaTetelDeviza> devizak)
        {
            if (!fe.As.GetJogok(new[] { "proforma" }, true))
                return RedirectToPage("/Index");
            // Nothing is saved here. The posted rows are echoed with an extra zero HUF row that
            // copies the first row's keys. An empty list throws at devizak[0].
            devizak.Add(new GetEloszlaTetelDeviza(0, devizak[0].Fi_eloszla, "HUF", 0, "HUF", devizak[0].Fi_bsrsz, 0));
            return Partial("~/Pages/Proforma/Eloszlak/_GetEloszlakCOsszeg.cshtml", devizak);
        }
        public IActionResult OnPostEloszlaTetelCMentes([FromBody] string result)
        {
            if (!fe.As.GetJogok(new[] { "proforma" }, true))
                return RedirectToPage("/Index");
            // The body is JSON whose tetel and devizak fields are themselves JSON strings, so each
            // is deserialized a second time before both are saved together.
            EloszlaTemp temp = JsonConvert.DeserializeObject<EloszlaTemp>(result);
            GetEloszlaTetelSave tetel = JsonConvert.DeserializeObject<GetEloszlaTetelSave>(temp.tetel);
            List<GetEloszlaTetelDeviza> devizak = JsonConvert.DeserializeObject<List<GetEloszlaTetelDeviza>>(temp.devizak);
            string sav = pr.SaveEloszlaTetelC(tetel, devizak);
            return new JsonResult(new HandlerResult<string>(sav));
        }
        public IActionResult OnPostBetegProformaLista()
        {
            if (!fe.As.GetJogok(new[] { "proforma" }, true))
                return RedirectToPage("/Index");
            List<ProformaListaBeteg> bl = pr.BetegProformak(getNRec.Ertek.Value);
            return Partial("~/Pages/Proforma/_ProformaList.cshtml", bl);
        }
        public IActionResult OnPostBetegProformaFejNew()
        {
            if (!fe.As.GetJogok(new[] { "proforma" }, true))
                return RedirectToPage("/Index");
            ProfromaEdit edit = new ProfromaEdit();
            // The unit comes from session; if "egyseg" is missing, the decimal cast on the next
            // use throws.
            edit.Egyseg = HttpContext.Session.GetInt32("egyseg");
            edit.Pfej = pr.GetProformaFejNew(getNRec.Ertek.Value);
            edit.Egysparam_PT = fe.As.GetEgysparam((decimal)edit.Egyseg, "PT");
            // Id_prof 0 tells the header partial it is creating a new proforma, while the edit
            // handler passes the real id.
            edit.Id_prof = 0;
            return Partial("~/Pages/Proforma/_ProfSzamlaFej.cshtml", edit);
        }
        public IActionResult OnPostBetegProformaFejEdit()
        {
            if (!fe.As.GetJogok(new[] { "proforma" }, true))
                return RedirectToPage("/Index");
            ProfromaEdit edit = new ProfromaEdit();
            edit.Egyseg = HttpContext.Session.GetInt32("egyseg");
            edit.Pfej = pr.GetProformaFejEdit(getNRec.Ertek.Value);
            edit.Egysparam_PT = fe.As.GetEgysparam((decimal)edit.Egyseg, "PT");
            edit.Id_prof = getNRec.Ertek;
            return Partial("~/Pages/Proforma/_ProfSzamlaFej.cshtml", edit);
        }
        public IActionResult OnPostProfTetel()
        {
            if (!fe.As.GetJogok(new[] { "proforma" }, true))
                return RedirectToPage("/Index");
            List<ProformaTetelRec> proformaTetelek = new List<ProformaTetelRec>();
            // A null result from the service becomes an empty list, so the check below only has to
            // handle Count 0.
            proformaTetelek = pr.GetProfTetel(getNRec.Ertek.Value) ?? new List<ProformaTetelRec>();
            if (proformaTetelek == null || proformaTetelek.Count() == 0)
            {
                // An empty table still renders one placeholder row for the requested id, so the
                // user has a line to type into.
                proformaTetelek.Add(new ProformaTetelRec(1, getNRec.Ertek.Value, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, 0, null, null));
            }
            return Partial("~/Pages/Proforma/_ProfTetel.cshtml", proformaTetelek);
        }
        /// <summary>
        /// Identical to OnPostProfTetel. It reloads the stored items.
        /// </summary>
        public IActionResult OnPostProfTetelFromSablon()
        {
            if (!fe.As.GetJogok(new[] { "proforma" }, true))
                return RedirectToPage("/Index");
            List<ProformaTetelRec> proformaTetelek = new List<ProformaTetelRec>();
            proformaTetelek = pr.GetProfTetel(getNRec.Ertek.Value) ?? new List<ProformaTetelRec>();
            if (proformaTetelek == null || proformaTetelek.Count() == 0)
            {
                proformaTetelek.Add(new ProformaTetelRec(1, getNRec.Ertek.Value, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, 0, null, null));
            }
            return Partial("~/Pages/Proforma/_ProfTetel.cshtml", proformaTetelek);
        }
        public IActionResult OnPostProfTetelNewSablon()
        {
            if (!fe.As.GetJogok(new[] { "proforma" }, true))
                return RedirectToPage("/Index");

            // 1) Az aktuális, már a táblázatban lévő tételek
            var proformaTetelek = SablonRequest.ProformaTetelek ?? new List<ProformaTetelRec>();

            // 2) Az új sablonból olvasott tételek
            var ucTetelek = pr.GetEloszlaToProformaOne(
                SablonRequest.Ertek1.Value,
                SablonRequest.Ertek2
            );

            // A template with no items leaves the posted rows untouched.
            if (ucTetelek != null && ucTetelek.Any())
            {
                // Template rows are appended after the posted ones, keeping their order. Example:
                // posted [A, blank], template [B, C]. After dropping empty TETELSZOVEG rows this
                // gives [A, B, C] with ID_BSRSZ 1, 2, 3.
                proformaTetelek.AddRange(ucTetelek);
            }

            // 3) Üres sorok kiszűrése + ID_BSRSZ újraszámozása
            var displayedProformaTetelek = proformaTetelek
                .Where(t => t.TETELSZOVEG != null && t.TETELSZOVEG != "")
                .Select((tetel, index) => tetel with // C# 9+ (with expression)
                {
                    ID_BSRSZ = (short)(index + 1)
                })
                .ToList();

            // Blank placeholder rows are dropped here, so if every row was empty the partial
            // receives an empty list.
            return Partial(
                "~/Pages/Proforma/_ProfTetel.cshtml",
                displayedProformaTetelek
            );
        }

        /// <summary>
        /// Adds one empty row to the posted table and renumbers the whole table.
        /// </summary>
        public IActionResult OnPostProfTetelNew()
        {
            if (!fe.As.GetJogok(new[] { "proforma" }, true))
                return RedirectToPage("/Index");
            List<ProformaTetelRec> proformaTetelek = SablonRequest.ProformaTetelek ?? new List<ProformaTetelRec>();
            var ucProformaTetelek = new List<ProformaTetelRec>(); 
            if (ucProformaTetelek == null || ucProformaTetelek.Count() == 0)
            {
                // The list was just created empty, so exactly one blank row is added on every
                // call.
                ucProformaTetelek.Add(new ProformaTetelRec((short)1, 0, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, 0, null, null));
            }

            proformaTetelek.AddRange(ucProformaTetelek);

            // The `with` copies get consecutive numbers regardless of posted values. Example: rows
            // numbered 5 and 7 plus the new blank row become 1, 2, 3.
            List<ProformaTetelRec> displayedProformaTetelek = proformaTetelek.Select((tetel, index) => tetel with { ID_BSRSZ = (short)(index + 1) }).ToList();
            

            return Partial("~/Pages/Proforma/_ProfTetel.cshtml", displayedProformaTetelek);
        }
        public IActionResult OnPostGetEloszlakSearchSimple()
        {
            if (!fe.As.GetJogok(new[] { "proforma" }, true))
                return RedirectToPage("/Index");
            // Ertek1 must be posted, while Ertek2 is passed as it is, possibly null.
            List<GetEloszlaSimple> getEloszlaSimples = pr.GetEloszlaToProformaSimple(GetNS.Ertek1.Value, GetNS.Ertek2);
            return Partial("~/Pages/Proforma/Eloszlak/_GetEloszlakSearchSimple.cshtml", getEloszlaSimples);
        }
        public JsonResult OnPostProformaSave()
        {
            if (!fe.As.GetJogok(new[] { "proforma" }, true))
                return new JsonResult("a1s2d3");
            ProformaRec proformaRec = Proforma;
            // The whole bound proforma, header and items, goes to the service in one call. Its
            // result string is returned as the message.
            string dd = pr.SaveProforma(Proforma);
            return new JsonResult(new HandlerResult<string>(dd));
        }
        public async Task<JsonResult> OnPostImxToProformaAsync()
        {
            if (!fe.As.GetJogok(new[] { "proforma" }, true))
                return new JsonResult("a1s2d3");
            ProformaRec proformaRec = Proforma;
            // The partner is looked up by the patient id's string form, the same key used when
            // creating one.
            Partner? partner = await im.GetPartnerByAzonositoAsync(this.Proforma.ProformaFej.FI_BETEG.ToString());
            if (partner == null)
            {
                try
                {
                    // A missing partner is built as a private person from the proforma header's
                    // name, postcode, town, street and email.
                    Partner ujPartner = PartnerBuilder.CreateMaganszemely(this.Proforma.ProformaFej.PARTNERNEV)
                        .WithSzamlazasiCim(cim =>
                        {
                            cim.Iranyitoszam = this.Proforma.ProformaFej.IRSZ;
                            cim.Telepules = this.Proforma.ProformaFej.PARTNERHELY;
                            cim.KozteruletNeve = this.Proforma.ProformaFej.PARTNERCIM;
                            // Street type and house number are fixed literals, not taken from the
                            // header.
                            cim.KozteruletJellege = "utca";
                            cim.Hazszam = "22";
                        })
                        .WithEmail(this.Proforma.ProformaFej.email, true)
                        .WithTelefon("", true)
                        .Build();
                    // Building or creating the partner may throw, and the catch below turns that
                    // into a message.
                    int? b = await im.CreatePartnerAsync(ujPartner, this.Proforma.ProformaFej.FI_BETEG.ToString());
                }
                catch (Exception ex)
                {
                    // The error message is prefixed in Hungarian and returned as HandlerResult
                    // data, not as an HTTP error.
                    string hiba = "Hiba történt a partner létrehozásakor: " + ex.Message;
                    return new JsonResult(new HandlerResult<string>(hiba));
                }
            }
            // An existing partner and a newly created one both end here with an empty-string
            // result.
            string sd = "";
            return new JsonResult(new HandlerResult<string>(sd));
        }
    }
}
