/*
 * Backs a page that finds a patient, shows their data and entries, and runs the IdoJav, EsemZaras,
 * EsemTorles, EsemUjranyitas, EsemVisszaallit and OsztalyCsere actions on them through AJAX
 * handlers. Every handler first checks the UjBetegFelv right. Page and partial handlers send a
 * failed caller to /Index, while JSON handlers answer a fixed marker string. Posted ids arrive in
 * the ...RecH properties and only become usable after GetValue with the key from GetKey. The
 * acting operator and unit are read from the session entries kezelofull, egyseg and idkezelo, so
 * these must be set before any handler runs.
 */
using Elojegyzes.AsyncServices;
using Elojegyzes.Bll;
using Elojegyzes.Models;
using Elojegyzes.Models.Fesz;
using static Elojegyzes.Models.Model;
using static Elojegyzes.Models.PatientSearchClass;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using System.Collections.Generic;

namespace Elojegyzes.Web.Pages.Admin.Betegfelv;

/// <summary>
/// [BindProperties] binds every public property on each POST, so handlers read their inputs from
/// the records below instead of from parameters; GET requests leave them unbound.
/// </summary>
[BindProperties]
public class BetegFelvModel : PageModel
{
    public String BetegFelvPage { get; set; } = "F";
    private readonly FESZService fe;
    private readonly ElojegyzesService ee;
    private readonly ReceptService re;
    private readonly EESZTService es;
    private readonly FESZServiceAsync feszAsync;
    private readonly BetegserviceAsync beAsync;
    public List<FeszEsemenyek> feszEsemenyeks { get; set; }
    public IdClass idClass { get; set; }
    public GetStringRec Getstring { get; set; }
    public GetNumberRec getNumberRec { get; set; }
    /// <summary>
    /// Posted counterpart of getNumberRec, whose Ertek must pass through GetValue with the current
    /// key before it is used as an id; the other H records follow the same pairing.
    /// </summary>
    public GetNumberRecH getNumberRecH { get; set; }
    public GetStringTwoRec getStringTwoRec { get; set; }
    public GetNNSRec getNNSRec {  get; set; }
    public GetNNSRecH getNNSRecH { get; set; }
    public GetDDDTDTBSRec getDDDTDTBS {  get; set; }
    public GetDDDTDTBSRecH getDDDTDTBSH { get; set; }
    public IdoJavRec idoJavRec { get; set; }
    public IdoJavRecH idoJavRecH { get; set; }
    public EsemenyActionIndokClass esemenyAction { get; set; }
    public BetegfelvBAdatokClass bAdatokClass { get; set; }
    
    public BetegFelvModel(FESZService fe, ElojegyzesService ee, ReceptService re, EESZTService es, FESZServiceAsync feszAsync, BetegserviceAsync beAsync)
    {
        this.fe = fe;
        this.ee = ee;
        this.re = re;
        this.es = es;
        this.feszAsync = feszAsync;
        this.beAsync = beAsync;
    }
    public IActionResult OnGet()
    {
        // Nothing is loaded on GET; the data arrives later through the POST handlers below.
        if (!fe.As.GetJogok(["UjBetegFelv"])) return RedirectToPage("/Index");
        return Page();
    }
    public IActionResult OnPostPatientSearch()
    {
        if (!fe.As.GetJogok(["UjBetegFelv"])) return RedirectToPage("/Index");
        return Partial("~/Pages/Admin/Betegfelv/_BetegKeres.cshtml");
    }
    public IActionResult OnPostPatientRows()
    {
        if (!fe.As.GetJogok(["UjBetegFelv"])) return RedirectToPage("/Index");
        PatientSearch model = new PatientSearch();
        // The shared FESZ partial is reused here, and B is the same type that
        // OnPostSelectBetegAsync passes to Munkas.
        model.Tipus = "B";
        return Partial("~/Pages/FESZ/_FeszMindenBeteg.cshtml", model);
    }
    public async Task<IActionResult> OnPostSelectBetegAsync()
    {
        if (!fe.As.GetJogok(["UjBetegFelv"]))
            return RedirectToPage("/Index");

        // If GetValue yields null, .Value throws, so a missing or unresolvable posted id ends the
        // request with an exception instead of a partial.
        getNumberRec = new GetNumberRec((int)fe.As.GetValue(getNumberRecH.Ertek, fe.As.GetKey()).Value);
        bAdatokClass.GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
        // GetInt32("egyseg").Value throws when the session holds no unit.
        bAdatokClass.Id_egyseg = HttpContext.Session.GetInt32("egyseg").Value;
        bAdatokClass.BetegAdatok = await beAsync.GetBetegAdatAsync((int)getNumberRec.Ertek.Value);
        bAdatokClass.Dolgozo = fe.Munkas((int)getNumberRec.Ertek.Value, "B");
        // Munkas answers an empty record (ID_MUNKAVALLALO 0), not null, for a patient who is no worker.
        if (bAdatokClass.Dolgozo != null && bAdatokClass.Dolgozo.ID_MUNKAVALLALO != 0)
        {
            // Fesz stays 1 only for a worker with exactly one Munkakor row, and that row gets Jel
            // = true; for example, two rows or a null list leave Fesz 0 and no row marked.
            bAdatokClass.Fesz = 1;
            bAdatokClass.feszEsemenyeks = await feszAsync.GetFeszEsemenyekBfelAsync((int)bAdatokClass.Dolgozo.ID_MUNKAVALLALO);
            bAdatokClass.Munkakor = await feszAsync.DolgozoMunkakorViewAsync((int)bAdatokClass.Dolgozo.ID_MUNKAVALLALO);
            if (bAdatokClass.Munkakor != null)
            {
                if (bAdatokClass.Munkakor.Count == 1)
                {
                    bAdatokClass.Munkakor[0].Jel = true;
                }
                else
                {
                    bAdatokClass.Fesz = 0;
                }
            }
            else
            {
                bAdatokClass.Fesz = 0;
            }
            // Here AltMessage reaches the session only when it is non-empty, whereas the
            // non-worker branch always writes it and so clears any earlier message.
            if (fe.As.AltMessage != null && fe.As.AltMessage != "") 
                HttpContext.Session.SetString("altmessage", fe.As.AltMessage);
        }
        else
        {
            // A blank worker record keeps Dolgozo non-null for the partial, and the entries are
            // then loaded by patient id instead of worker id.
            bAdatokClass.Dolgozo = new FeszMunkavallaloRec();
            bAdatokClass.feszEsemenyeks = await feszAsync.GetFeszEsemenyekBetegAsync((int)getNumberRec.Ertek);
            bAdatokClass.Fesz = 0;
            HttpContext.Session.SetString("altmessage", fe.As.AltMessage ?? "");
        }

        return Partial("~/Pages/Admin/Betegfelv/_BetegAdatok.cshtml", bAdatokClass);
    }
    public IActionResult OnPostIdoJav()
    {
        if (!fe.As.GetJogok(["UjBetegFelv"])) return RedirectToPage("/Index");
        // The resolved id is cast to decimal for HistIdoJav, and the returned record is the model
        // of the edit partial.
        getNumberRec = new GetNumberRec((int)fe.As.GetValue(getNumberRecH.Ertek, fe.As.GetKey()).Value);
        IdoJavRec model = fe.As.HistIdoJav((decimal)getNumberRec.Ertek);
        return Partial("~/Pages/Admin/Betegfelv/_IdoJav.cshtml", model);
    }
    public JsonResult OnPostIdoJavSave()
    {
        // JSON handlers answer with the marker string instead of a redirect, so an AJAX caller
        // still gets a JSON body.
        if (!fe.As.GetJogok(["UjBetegFelv"])) return new JsonResult("a1s2d3");
        // Only Id_History is resolved through GetValue; ErkIdo and TavIdo are passed exactly as
        // posted.
        idoJavRec = new IdoJavRec(fe.As.GetValue(idoJavRecH.Id_History, fe.As.GetKey()).Value, idoJavRecH.ErkIdo, idoJavRecH.TavIdo);
        String er = fe.As.IdoJavSave(idoJavRec);
        return new JsonResult(new HandlerResult<string>(er));
    }
    public JsonResult OnPostEsemZaras()
    {
        if (!fe.As.GetJogok(["UjBetegFelv"])) return new JsonResult("a1s2d3");
        getNumberRec = new GetNumberRec((int)fe.As.GetValue(getNumberRecH.Ertek, fe.As.GetKey()).Value);
        String er = fe.As.EsemZaras((decimal)getNumberRec.Ertek);
        return new JsonResult(new HandlerResult<string>(er));
    }
    public ActionResult OnPostActionKervenyezoSelectView()
    {
        if (!fe.As.GetJogok(["UjBetegFelv"])) return RedirectToPage("/Index");
        // The posted pair supplies the action (Ertek1) and the title (Ertek2), while TorlIndok is
        // filled from KezeloList.
        esemenyAction.Action = getStringTwoRec.Ertek1;
        esemenyAction.TorlIndok = fe.As.KezeloList();
        esemenyAction.Title = getStringTwoRec.Ertek2;
        return Partial("~/Pages/Admin/Betegfelv/_EsemActionIndok.cshtml", esemenyAction);
    }
    public ActionResult OnPostEsemTorles()
    {
        if (!fe.As.GetJogok(["UjBetegFelv"])) return new JsonResult("a1s2d3");
        decimal ID_KEZELO = HttpContext.Session.Get<KezeloFullRec>("kezelofull").ID_KEZELO;
        String key = fe.As.GetKey();
        // Ertek1 and Ertek2 are resolved with one shared key and Ertek3 is taken as posted;
        // EsemTorles gets Ertek1 first, Ertek3 third and Ertek2 last.
        getNNSRec = new GetNNSRec(
            fe.As.GetValue(getNNSRecH.Ertek1, key),
            fe.As.GetValue(getNNSRecH.Ertek2, key),
            getNNSRecH.Ertek3
            );
        string er = fe.As.EsemTorles(getNNSRec.Ertek1.Value, ID_KEZELO, getNNSRec.Ertek3, getNNSRec.Ertek2.Value);
        // A result starting with JSON switches the response to the _IdoJav partial with no model.
        // Any other result, for example an empty string, is stored as altmessage and returned as
        // JSON.
        if (er.StartsWith("JSON"))
        {
            return Partial("~/Pages/Admin/Betegfelv/_IdoJav.cshtml");
        }
        HttpContext.Session.SetString("altmessage", er);
        return new JsonResult(new HandlerResult<string>(er));
    }
    public ActionResult OnPostEsemUjranyitas()
    {
        if (!fe.As.GetJogok(["UjBetegFelv"])) return new JsonResult("a1s2d3");
        String key = fe.As.GetKey();
        getNNSRec = new GetNNSRec(
            fe.As.GetValue(getNNSRecH.Ertek1, key),
            fe.As.GetValue(getNNSRecH.Ertek2, key),
            getNNSRecH.Ertek3
            );
        decimal ID_KEZELO = HttpContext.Session.Get<KezeloFullRec>("kezelofull").ID_KEZELO;
        // Same argument order as EsemTorles, but the result is only returned and never written to
        // the session.
        string er = fe.As.EsemUjranyitas(getNNSRec.Ertek1.Value, ID_KEZELO, getNNSRec.Ertek3, getNNSRec.Ertek2.Value);
        return new JsonResult(new HandlerResult<string>(er));
    }
    public ActionResult OnPostEsemVisszaallit()
    {
        if (!fe.As.GetJogok(["UjBetegFelv"])) return new JsonResult("a1s2d3");
        getNumberRec = new GetNumberRec((int)fe.As.GetValue(getNumberRecH.Ertek, fe.As.GetKey()).Value);
        decimal ID_KEZELO = HttpContext.Session.Get<KezeloFullRec>("kezelofull").ID_KEZELO;
        // EsemVisszaallit receives the resolved id together with the operator id from kezelofull.
        String er = fe.As.EsemVisszaallit((decimal)getNumberRec.Ertek, ID_KEZELO);
        return new JsonResult(new HandlerResult<string>(er));
    }
    public IActionResult OnPostOsztalyCsereView()
    {
        if (!fe.As.GetJogok(["UjBetegFelv"])) return RedirectToPage("/Index");
        // Getstring.Ertek is passed unchanged to GetEgysegSelectForOsztCsere to build the unit
        // choices.
        List<EgysegSelectWithNyomt> model = fe.As.GetEgysegSelectForOsztCsere(Getstring.Ertek);
        return Partial("~/Pages/Admin/Betegfelv/_EgysegSelectOne.cshtml", model);
    }

    public JsonResult OnPostOsztalyCsere()
    {
        if (!fe.As.GetJogok(["UjBetegFelv"])) return new JsonResult("a1s2d3");
        decimal ID_KEZELO = HttpContext.Session.Get<KezeloFullRec>("kezelofull").ID_KEZELO;
        String key = fe.As.GetKey();
        // ErtekD1 and ErtekD2 are resolved with one key and must not come back null; both dates,
        // the bool and the string are taken as posted.
        getDDDTDTBS = new GetDDDTDTBSRec(
            fe.As.GetValue(getDDDTDTBSH.ErtekD1, key).Value,
            fe.As.GetValue(getDDDTDTBSH.ErtekD2, key).Value,
            getDDDTDTBSH.ErtekDt1,
            getDDDTDTBSH.ErtekDt2,
            getDDDTDTBSH.ErtekB1,
            getDDDTDTBSH.ErtekS1
            );
        // The naploszam is built first from ErtekD1, ErtekDt1 (which must be non-null), ErtekS1
        // and the session idkezelo. It then goes to OsztalyCsere together with ErtekD2, idClass.Id
        // and the kezelofull operator id.
        String naploszam = fe.us.GetNaploszam((int)getDDDTDTBS.ErtekD1, getDDDTDTBS.ErtekDt1.Value, getDDDTDTBS.ErtekS1, HttpContext.Session.GetInt32("idkezelo").Value);
        String er = fe.As.OsztalyCsere(getDDDTDTBS.ErtekD2, idClass.Id.Value, naploszam, ID_KEZELO);
        return new JsonResult(new HandlerResult<string>(er));
    }

}
