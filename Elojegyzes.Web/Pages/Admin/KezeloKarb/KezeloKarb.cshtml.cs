/*
 * Serves a Razor page whose GET only records the filter, the id and the session's "egyseg" value;
 * every other part is fetched through POST handlers that return partial views or JSON. Most
 * handlers first call ss.GetJogok with the same right name and stop on failure. Identifiers are
 * posted as strings and turned into numbers by ss.GetValue with the key from ss.GetKey. The Ertek
 * setter does this during model binding and fills ErtekId, which most handlers use as the target
 * record id. OnPostIdKey keeps a short-lived per-session key in the memory cache.
 */
using Elojegyzes.Bll;
using Elojegyzes.Bll.Repository;
using Elojegyzes.Bll.VwKezeloKarbC;
using Elojegyzes.BLL.RP;
using Elojegyzes.Models;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.Caching.Memory;

namespace Elojegyzes.Web.Pages.Admin.KezeloKarb;

/// <summary>
/// [BindProperties] binds every public property on POST requests only, so OnGet takes id and filter
/// as parameters, while POST handlers read their posted records straight from the properties.
/// </summary>
[BindProperties]
public class KezeloKarbModel : PageModel
{
    private readonly FESZService fe;
    private readonly AdminService ss;
    private readonly UserService uu;
    private readonly IMemoryCache _memoryCache;
    /// <summary>
    /// All four dependencies come from dependency injection; ss handles rights, decoding and most
    /// record access, uu the role and AVB handlers.
    /// </summary>
    public KezeloKarbModel(FESZService fe, AdminService ss, UserService uu, IMemoryCache memoryCache)
    {
        this.fe = fe;
        this.ss = ss;
        this.uu = uu;
        this._memoryCache = memoryCache;
    }

    
    public int Id { get; set; }
   
    public KezeloFullRec GetKezeloFullRec { get; set; }
    
    public int EgyegId { get; set; }
    public KezeloKarbCRecH kezeloKarbH { get; set; }
    public KezeloKarbCRec kezeloKarb { get; set; }
    public GetNumberRec? numberRec { get; set; }
    public GetNumberRecH? numberRecH { get; set; }
    public GetNumberTwoRec? numberTwoRec { get; set; }
    public GetNumberThreeRec? GNNN { get; set; }
    public GetStringRec? stringRec { get; set; }
    public GetNumberStringRec? numberStringRec { get; set; }


    public KezeloKarbEesztRec kezeloKarbEeszt { get; set; }
    public List<KezeloKarbSzakvRec> kezeloSzakvk { get; set; }
    public KezeloKarbSzamlaRec szamla { get; set; }
    public KezeloWebextRec webext { get; set; }

    /// <summary>
    /// Posted id lists: the int array feeds ApKategSave and KezeloEgysegSave, the string array
    /// feeds KezeloSzakvSave.
    /// </summary>
    public int[] IdsToSave { get; set; }
    public string[] IdsToSaveString { get; set; }
    public string Kezelonev { get; set; }

    public List<GetJogcsoport> getJogcsoport { get; set; }
    public GetNNSSRec GetNNSS { get; set; }

    public bool isNewKezelo { get; set; }
    public string Filter { get; set; }
    public KezeloAvbRec Avb { get; set; }

    /// <summary>
    /// Posted as strings and decoded with ss.GetValue only inside OnPostKezeloSave and
    /// OnPostKezeloSzlaSave.
    /// </summary>
    public string ID_KEZELO_ { get; set; }
    public string ID_ { get; set; }

    string ertek;
    /// <summary>
    /// Binding Ertek also runs ss.GetValue with a fresh ss.GetKey(), so ErtekId is set as soon as
    /// the form value is bound, before any handler body runs.
    /// </summary>
    public string Ertek 
    {
        get => ertek;
        set
        {
            ertek = value;
            ErtekId = ss.GetValue(value, ss.GetKey()).Value;
        }
    }
    public decimal ErtekId { get; set; }
    public string Ertek1 { get; set; }
    public string Ertek2 { get; set; }
    public string Ertek3 { get; set; }
    /// <summary>
    /// The session must already hold "egyseg"; casting a missing GetInt32 result (null) to int
    /// throws.
    /// </summary>
    public IActionResult OnGet(int id, string filter = "")
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }
        Filter = filter;
        Id = id;
        EgyegId = (int)HttpContext.Session.GetInt32("egyseg");
        
        return Page();
    }

    public IActionResult OnPostKezeloSave()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }
        
        // The posted string id is decoded with the current key before it is used.
        var 
            kezeloId = ss.GetValue(ID_KEZELO_, ss.GetKey());
        
        // The with-expression copies the bound record and replaces only ID_KEZELO with the decoded
        // id.
        var a = kezeloKarb with { ID_KEZELO = kezeloId.Value };
        // Passed by ref so KezeloSave can replace the record; the reload below reads a.ID_KEZELO
        // from that possibly replaced record. A non-empty string stops the flow with a JSON error
        // instead of HTML.
        var hiba = ss.KezeloSave(ref a, isNewKezelo);
        if (hiba != "") { return new JsonResult(new HandlerResult<string>(hiba)); }

        kezeloKarb = ss.GetKezeloById(a.ID_KEZELO);

        Kezelonev = kezeloKarb.KEZELONEV ?? "";

        var kc = new Kezelo_C
        {
            kezeloKarb = kezeloKarb,
            EgysegId = (decimal)HttpContext.Session.GetInt32("egyseg"),
            Kezelonev = Kezelonev
        };

        // Cleared so the partial renders the reloaded values; otherwise tag helpers would prefer
        // the values posted in ModelState.
        ModelState.Clear();
        return Partial("~/Pages/Admin/KezeloKarb/_KezeloKarb_C.cshtml", kc);
    }
    public IActionResult OnPostKezeloEESZTView()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }
        
        kezeloKarbEeszt = ss.GetKezeloEesztById(ErtekId);        
        return Partial("~/Pages/Admin/KezeloKarb/_KezeloEeszt.cshtml", kezeloKarbEeszt);
    }
    public JsonResult OnPostKezeloEESZTSave()
    {
        // When the right check fails, JSON handlers return this bare string instead of a
        // HandlerResult, so callers must tell the two shapes apart.
        if (!ss.GetJogok("Kezelő_karb", true)) { return new JsonResult("a1s2d3"); }

        // The id always comes from the decoded Ertek, whatever the form posted for ID_KEZELO.
        kezeloKarbEeszt = kezeloKarbEeszt with { ID_KEZELO = ErtekId };

        string hiba = ss.KezeloEesztSave(kezeloKarbEeszt);
        return new JsonResult(new HandlerResult<string> (hiba));
    }
    public IActionResult OnPostKezeloApKat()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }
        
        var kategoriak = ss.ApKategList(ErtekId);
        return Partial("~/Pages/Admin/KezeloKarb/_KezeloApKat.cshtml", kategoriak);
    }
    public JsonResult OnPostKezeloApKatSave()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return new JsonResult("a1s2d3"); }
        var hiba = ss.ApKategSave(IdsToSave, ErtekId);
        return new JsonResult(new HandlerResult<string> (hiba));
    }
    public IActionResult OnPostKezeloSzakv()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }

        kezeloSzakvk = ss.KezeloSzakvizsgai(ErtekId);
        return Partial("~/Pages/Admin/KezeloKarb/_KezeloSzakvizsga.cshtml", kezeloSzakvk);
    }
    public JsonResult OnPostKezeloSzakvSave()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return new JsonResult("a1s2d3"); }
        var hiba = ss.KezeloSzakvSave(IdsToSaveString, ErtekId);
        return new JsonResult(new HandlerResult<string> (hiba));
    }
    public IActionResult OnPostNewSzakv()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }
         var lista = ss.GetSzakvizsgak(ErtekId);
         return Partial("~/Pages/Admin/KezeloKarb/_KezeloNewSzakv.cshtml", lista);
    }
    public IActionResult OnPostDeleteSzakvizsga()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }
        var hiba = ss.DeleteSzakvizsga(stringRec.Ertek, ErtekId);
        // The returned string is used as the model of the same partial that OnPostNewSzakv fills
        // with a list.
        return Partial("~/Pages/Admin/KezeloKarb/_KezeloNewSzakv.cshtml", hiba);
    }
    public IActionResult OnPostKezeloSzamla()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }
        szamla = ss.GetKezeloSzamlaById(ErtekId);
        return Partial("~/Pages/Admin/KezeloKarb/_KezeloSzamla.cshtml", szamla);
    }
    public JsonResult OnPostKezeloSzlaSave()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return new JsonResult("a1s2d3"); }
        // One key is read once and used to decode both ids, so both must have been produced for
        // the same key.
        var s = ss.GetKey();
        szamla = szamla with
        {
            Fi_Kezelo = ss.GetValue(ID_KEZELO_, s).Value,
            Id = ss.GetValue(ID_, s).Value
        };
        var hiba = ss.KezeloSzamlaSave(szamla);
        return new JsonResult(new HandlerResult<string> (hiba));
    }
    public IActionResult OnPostKezeloWebext()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }
        webext = ss.GetWebExtById(ErtekId);
        return Partial("~/Pages/Admin/KezeloKarb/_KezeloWebext.cshtml", webext);
    }
    public JsonResult OnPostKezeloWebextSave()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return new JsonResult("a1s2d3"); }
        // Like the EESZT save, the posted record keeps its fields but takes IF_KEZELO from
        // ErtekId.
        webext = webext with
        {
            IF_KEZELO = ErtekId
        };
        var hiba = ss.KezeloWebextSave(webext);
        return new JsonResult(new HandlerResult<string>(hiba));
    }
    public IActionResult OnPostKezeloEgysegekView()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }
        var egysegek = ss.GetKezeloEgysegekById(ErtekId);
        return Partial("~/Pages/Admin/KezeloKarb/_KezeloEgysegek.cshtml", egysegek);
    }
    public IActionResult OnPostKezelo_C()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }
        EgyegId = (int)HttpContext.Session.GetInt32("egyseg");
        kezeloKarb = ss.GetKezeloById(ErtekId);

        if (kezeloKarb == null) 
        { 
            // When no record exists for ErtekId, a blank record with id 0 and fixed default flags
            // is shown, so the same partial serves both editing and creating.
            kezeloKarb = new KezeloKarbCRec(0, "","", "", "I", "E", "", "", DateTime.Now, "N", "","", "", "N", "", "N", "", "","","", "","","", "N", "","","", "","","", "N", "N");
        }

        Kezelonev = kezeloKarb.KEZELONEV ?? "";

        var kc = new Kezelo_C
        {
            kezeloKarb = kezeloKarb,
            EgysegId = EgyegId,
            Kezelonev = Kezelonev
        };

        return Partial("~/Pages/Admin/KezeloKarb/_KezeloKarb_C.cshtml", kc);
    }
    public IActionResult OnPostKezeloAvb()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }
        EgyegId = (int)HttpContext.Session.GetInt32("egyseg");
        kezeloKarb = ss.GetKezeloById(ErtekId);

        var kc = new Kezelo_C
        {
            kezeloKarb = kezeloKarb,
            EgysegId = EgyegId,
            Kezelonev = kezeloKarb.KEZELONEV
        };

        return Partial("~/Pages/Admin/KezeloKarb/_KezeloKarb_AVB.cshtml", kc);
    }

    public JsonResult OnPostKezeloEgysegekSave()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return new JsonResult("a1s2d3"); }
        var hiba = ss.KezeloEgysegSave(IdsToSave, ErtekId);
        return new JsonResult(new HandlerResult<string>(hiba));
    }

    /// <summary>
    /// The partial receives an empty string as its model.
    /// </summary>
    public IActionResult OnPostKezeloSzerepkor()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }
        var kezelonev = "";
        return Partial("~/Pages/Admin/Szerepkorok/_Szerep.cshtml", kezelonev);
    }
    public IActionResult OnPostKezeloSzerepkorok()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }
         getJogcsoport = uu.GetJogcsoport();
        return Partial("~/Pages/Admin/Szerepkorok/_Szerepkorok.cshtml", getJogcsoport);
    }
    public IActionResult OnPostKezeloEgyseg()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }
        // The decimal ErtekId is cast to int, which drops any fractional part, for example 12.0
        // becomes 12.
        var getKezeloEgyseg = uu.GetKezeloEgyseg((int)ErtekId);
        return Partial("~/Pages/Admin/Szerepkorok/_KezeloEgyseg.cshtml", getKezeloEgyseg);
    }
    public IActionResult OnPostKezeloActualSzerep()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }
        var s = ss.GetKey();
        // Ertek1 and Ertek2 are decoded separately with the same key and cast to int before the
        // lookup.
        var kezelojog = uu.GetKezeloActualSzerep((int)ss.GetValue(Ertek1, s).Value, (int)ss.GetValue(Ertek2, s).Value);
        return Partial("~/Pages/Admin/Szerepkorok/_KezeloEgysegSzerep.cshtml", kezelojog);
    }
    /// <summary>
    /// Unlike the neighbouring handlers, this one makes no right check and reads
    /// numberTwoRec.Ertek1 as posted, without decoding.
    /// </summary>
    public async Task<IActionResult> OnPostJogtetelFirst()
    {
        var chail = await uu.GetJogtetelFirstAsync((int)numberTwoRec.Ertek1);
        return new JsonResult(new RoleRightsResult<List<GetJogtetelAct>>(chail));
    }

    public IActionResult OnPostKezeloNewSzerep()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }
        var s = ss.GetKey();
        var szerepkorok = uu.GetValaszthatoSzerepkorok((int)ss.GetValue(Ertek1, s).Value, (int)ss.GetValue(Ertek2, s).Value);
        return Partial("~/Pages/Admin/Szerepkorok/_Szerepkorok.cshtml", szerepkorok);

    }
    public JsonResult OnPostKezeloMoreSzerep()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return new JsonResult("a1s2d3"); }
        var s = ss.GetKey();
        // Only Ertek1 and Ertek2 are decoded; Ertek3 is passed to the service as the raw posted
        // string.
        var hiba = uu.UjszerepkorToKezeloMore(ss.GetValue(Ertek1, s).Value, ss.GetValue(Ertek2, s).Value, Ertek3);
        return new JsonResult(new HandlerResult<string>(hiba));
    }

    public JsonResult OnPostUjszerepkorToKezelo()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return new JsonResult("a1s2d3"); }
        var s = ss.GetKey();
        // The target comes from the KezeloFullRec stored in session under "kezelofull", not from
        // the form, so that entry must exist before this handler runs.
        GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
        var kezeloid = GetKezeloFullRec.ID_KEZELO;
        var hiba = uu.UjszerepkorToKezelo(ss.GetValue(Ertek1, s).Value, ss.GetValue(Ertek2, s).Value, ss.GetValue(Ertek3, s).Value, kezeloid);
        return new JsonResult(new HandlerResult<string>(hiba));

    }
    public JsonResult OnPostDelszerepkorToKezelo()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return new JsonResult("a1s2d3"); }
        
        GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
        var kezeloid = GetKezeloFullRec.ID_KEZELO;
        var s = ss.GetKey();
        var hiba = uu.DelszerepkorToKezelo(ss.GetValue(Ertek1, s).Value, ss.GetValue(Ertek2, s).Value, ss.GetValue(Ertek3, s).Value, kezeloid);
        return new JsonResult(new HandlerResult<string> (hiba));
    }
    public IActionResult OnPostKiveteljog()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }
        var s = ss.GetKey();
        // OnPostKiveteljog and OnPostExtrajog differ only in the mode letter, "k" or "a", and
        // share the same partial.
        var kivetelJog = uu.GetValaszthatoJog((int)ss.GetValue(Ertek1, s).Value, (int)ss.GetValue(Ertek2, s).Value, "k");
        return Partial("~/Pages/Admin/Szerepkorok/_KezeloSzereptetelek.cshtml", kivetelJog);
    }
    public IActionResult OnPostExtrajog()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }
         var s = ss.GetKey();
        var kivetelJog = uu.GetValaszthatoJog((int)ss.GetValue(Ertek1, s).Value, (int)ss.GetValue(Ertek2, s).Value, "a");
        return Partial("~/Pages/Admin/Szerepkorok/_KezeloSzereptetelek.cshtml", kivetelJog);
    } 
    public JsonResult OnPostExtrajogSave()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return new JsonResult("a1s2d3"); }
        
        GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
        var kezeloid = GetKezeloFullRec.ID_KEZELO;
        var s = ss.GetKey();
        // The two ids are decoded, GetNNSS.Ertek3 and Ertek4 are passed as posted, and the session
        // record's id is cast to int.
        var hiba = uu.ExtrajogSave((int)ss.GetValue(Ertek1, s).Value, (int)ss.GetValue(Ertek2, s).Value, GetNNSS.Ertek3, GetNNSS.Ertek4, (int)kezeloid);
        return new JsonResult(new HandlerResult<string>(hiba));
    }

    public IActionResult OnPostNewKezelo()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return RedirectToPage("/Index"); }
        return Partial("~/Pages/Admin/KezeloKarb/_NewKezeloCreateView.cshtml");
    }

    public async Task<JsonResult> OnPostKezeloAvbSave()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return new JsonResult("a1s2d3"); }

        Avb = Avb with { Id_kezelo = ErtekId };
       
        // "LogValue" is removed before the save is awaited, so it is gone even when the save
        // returns an error.
        HttpContext.Session.Remove("LogValue");
        var hiba = await uu.KezeloAvbSave(Avb);
        return new JsonResult(new HandlerResult<string>(hiba));

    }
    public async Task<JsonResult> OnPostKezeloAvbPwdEll()
    {
        if (!ss.GetJogok("Kezelő_karb", true)) { return new JsonResult("a1s2d3"); }
        Avb = Avb with { Id_kezelo = ErtekId };
        var hiba = await uu.KezeloAvbPwdEll(Avb);
        return new JsonResult(new HandlerResult<string>(hiba));
    }
    public async Task<JsonResult> OnPostKezeloJog()
    {
        // The caller needs the "segedPage" right, checked through the array overload. A posted
        // right name then gives "1" or "0", and a missing name gives "X".
        if (!ss.GetJogok(new[] { "segedPage" }, true)) { return new JsonResult("a1s2d3"); }

        if (stringRec != null && stringRec.Ertek != null)
        {
            bool bb = ss.GetJogok(stringRec.Ertek, true);
            if (bb) { return new JsonResult(new PasswordCheckResult<string>("1")); } else { return new JsonResult(new PasswordCheckResult<string>("0")); }
        }
        return new JsonResult(new PasswordCheckResult<string>("X"));
    }


    
     public JsonResult OnPostIdKey()
        {
        // The cache key comes from the session id, so each session has exactly one slot and a new
        // request replaces the previous key.
        var sessionId = HttpContext.Session.Id;
        var cacheKey = AesCryptoJsCompat.CacheKeyFor(sessionId);

        _memoryCache.Remove(cacheKey);

            // The "N" format gives 32 hexadecimal digits without hyphens; the entry expires 10
            // seconds after it is set.
            var key = Guid.NewGuid().ToString("N");
            _memoryCache.Set(cacheKey, key, TimeSpan.FromSeconds(10));
            
            return new JsonResult(new KeyResult<string>(key));
        }
}
