/*
 * Razor Pages page model that exposes the DorlenixService operations as GET and POST handlers and
 * shows their results. Each handler first checks the caller with AdminService.GetJogok and
 * redirects to /Index on refusal. It then calls one service method and stores the outcome in a
 * page property (AfaKulcsok, Fizmodok, NavInfo and so on). It sets SikerUzenet or HibaUzenet and
 * returns Page(), so the view renders in the same request. CreatePartnerFromFormAsync and
 * CreateProformaAsync lack the On prefix, so Razor Pages does not bind them as handlers; they
 * return the created id, or null on a Dorlenix error.
 */
using Elojegyzes.Bll;
using Elojegyzes.Data.Dorlenix.Models;
using Elojegyzes.Data.Dorlenix.Proforma;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.Logging;

namespace Elojegyzes.Web.Pages.Examples;

public class DorlenixExampleModel : PageModel
{
    /// <summary>
    /// Service used by every handler for the remote calls; it throws DorlenixException for service
    /// errors, which most handlers catch separately to log Hibakod.
    /// </summary>
    private readonly DorlenixService _dorlenix;
    private readonly ILogger<DorlenixExampleModel> _logger;
    public readonly Microsoft.Extensions.Configuration.IConfiguration Configuration;
    /// <summary>
    /// Supplies the GetJogok rights check that guards every handler.
    /// </summary>
    private readonly AdminService As;

    // Partner keresés eredménye
    public List<wstr_partner_get> PartnerKeresesiEredmeny { get; set; } = new();

    public DorlenixExampleModel(
        DorlenixService dorlenix,
        ILogger<DorlenixExampleModel> logger,
       Microsoft.Extensions.Configuration.IConfiguration configuration,
       AdminService As)
    {
        _dorlenix = dorlenix;
        _logger = logger;
        Configuration = configuration;
        this.As = As;
    }

    /// <summary>
    /// HibaUzenet and SikerUzenet are the only channel for outcomes; at most one of them is set per
    /// handler run, and the view reads them after Page().
    /// </summary>
    public string? HibaUzenet { get; set; }
    public string? SikerUzenet { get; set; }
    public string? ProformaStatusz { get; set; }

    public wsr_navinfo_get? NavInfo { get; set; }
    public List<wstr_afa>? AfaKulcsok { get; set; }
    public List<wstr_fizmod>? Fizmodok { get; set; }
    public List<wstr_szolgaltatas_jegyzek>? Szolgaltatasok { get; set; }
    /// <summary>
    /// Filled only by OnPostCreatePartnerAsync, so it is null after every other handler.
    /// </summary>
    public string? DebugXml { get; set; }

    /// <summary>
    /// A request without a handler name is sent back to /Index, so the page renders only through
    /// the named handlers below, e.g. ?handler=TestConnection for OnGetTestConnectionAsync (the
    /// Async suffix is dropped from the name).
    /// </summary>
    public IActionResult OnGet() => RedirectToPage("/Index");

    // ========================================
    // GET Handlerek (URL-es tesztelési)
    // ========================================

    public async Task<IActionResult> OnGetTestConnectionAsync()
    {
        // Same guard as in every handler: GetJogok is asked about the "Dorlenixteszt" right, and a
        // false result ends the request with a redirect before any service call.
        if (!As.GetJogok(new[] { "Dorlenixteszt" }))
            return RedirectToPage("/Index");

        try
        {
            // The service can report failure in two ways, with a false flag plus message here or
            // by throwing below; both end up in HibaUzenet.
            var (siker, uzenet) = await _dorlenix.TestConnectionAsync();

            if (siker)
            {
                SikerUzenet = uzenet;
                _logger.LogInformation("Dorlenix kapcsolat teszt sikeres");
            }
            else
            {
                HibaUzenet = uzenet;
                _logger.LogWarning("Dorlenix kapcsolat teszt sikertelen: {Message}", uzenet);
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Dorlenix kapcsolat teszt hiba");
            // Unlike the other handlers, this puts the inner message and stack trace into
            // HibaUzenet, so they are shown on the page.
            HibaUzenet = $"Kapcsolat teszt hiba: {ex.Message}\n\nInner Exception: {ex.InnerException?.Message}\n\nStack Trace: {ex.StackTrace}";
        }

        return Page();
    }

    public async Task<IActionResult> OnGetTestAfaAsync()
    {
        if (!As.GetJogok(new[] { "Dorlenixteszt" }))
            return RedirectToPage("/Index");

        try
        {
            _logger.LogInformation("ÁFA kulcsok lekérdezése...");
            AfaKulcsok = await _dorlenix.GetAfaKulcsokAsync();
            // The count comes from the list just returned, e.g. three rates give "3 ÁFA kulcs
            // sikeresen betöltve!".
            SikerUzenet = $"{AfaKulcsok.Count} ÁFA kulcs sikeresen betöltve!";
            _logger.LogInformation("ÁFA kulcsok lekérdezve: {Count}", AfaKulcsok.Count);
        }
        catch (DorlenixException ex)
        {
            _logger.LogError(ex, "ÁFA kulcsok lekérdezési hiba: {Hibakod}", ex.Hibakod);
            // DorlenixException is caught before Exception so the service error code can be
            // reported; reversing the order would not compile.
            HibaUzenet = $"Dorlenix hiba: {ex.Message}\n\nHibakód: {ex.Hibakod}\n\nInner: {ex.InnerException?.Message}";
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "ÁFA kulcsok általános hiba");
            HibaUzenet = $"Hiba: {ex.Message}\n\nInner: {ex.InnerException?.Message}\n\nStack: {ex.StackTrace}";
        }

        return Page();
    }

    /// <summary>
    /// searchTerm is bound from the query string and passed to the service unchanged; if the
    /// parameter is absent, model binding leaves it null.
    /// </summary>
    public async Task<IActionResult> OnGetSearchPartnerAsync(string searchTerm)
    {
        if (!As.GetJogok(new[] { "Dorlenixteszt" }))
            return RedirectToPage("/Index");

        try
        {
            _logger.LogInformation("Partner keresés: {SearchTerm}", searchTerm);
            // A failed search leaves the list as the empty default, so the count text is only set
            // on success.
            PartnerKeresesiEredmeny = await _dorlenix.SearchPartnerByNameAsync(searchTerm);
            SikerUzenet = $"{PartnerKeresesiEredmeny.Count} partner találat";
        }
        catch (DorlenixException ex)
        {
            _logger.LogError(ex, "Dorlenix hiba: {Hibakod}", ex.Hibakod);
            HibaUzenet = ex.Message;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Váratlan hiba a partner keresésnél");
            // Unexpected errors get a fixed message; only Dorlenix errors expose their own text.
            HibaUzenet = "Hiba történt a keresés során";
        }

        return Page();
    }

    /// <summary>
    /// Partner keresése név alapján
    /// </summary>
    public async Task<IActionResult> OnPostSearchPartnerAsync(string searchTerm)
    {
        // Form-post twin of OnGetSearchPartnerAsync, with the same search, messages and result
        // property.
        if (!As.GetJogok(new[] { "Dorlenixteszt" }))
            return RedirectToPage("/Index");

        if (!As.GetJogok(new[] { "Dorlenixteszt" }))
            return RedirectToPage("/Index");

        try
        {
            _logger.LogInformation("Partner keresés: {SearchTerm}", searchTerm);
            PartnerKeresesiEredmeny = await _dorlenix.SearchPartnerByNameAsync(searchTerm);
            SikerUzenet = $"{PartnerKeresesiEredmeny.Count} partner találat";
        }
        catch (DorlenixException ex)
        {
            _logger.LogError(ex, "Dorlenix hiba: {Hibakod}", ex.Hibakod);
            HibaUzenet = ex.Message;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Váratlan hiba a partner keresésnél");
            HibaUzenet = "Hiba történt a keresés során";
        }

        return Page();
    }

    /// <summary>
    /// Partner létrehozása űrlapadatokból
    /// </summary>
    public async Task<int?> CreatePartnerFromFormAsync(
        string nev,
        string email,
        string telefon,
        string iranyitoszam,
        string varos,
        string utca,
        string hazszam)
    {
        // Only DorlenixException is caught, so any other exception from the builder or the service
        // propagates to the caller.
        try
        {
            // Builds a private-person partner; KozteruletJellege is fixed to "utca" whatever
            // street type the user typed, and email and phone are always flagged with
            // dmEngedellyel and mobil set to true.
            var partner = PartnerBuilder
                .CreateMaganszemely(nev)
                .WithSzamlazasiCim(cim =>
                {
                    cim.Iranyitoszam = iranyitoszam;
                    cim.Telepules = varos;
                    cim.KozteruletNeve = utca;
                    cim.KozteruletJellege = "utca";
                    cim.Hazszam = hazszam;
                })
                .WithEmail(email, dmEngedellyel: true)
                .WithTelefon(telefon, mobil: true)
                .Build();

            // The id returned here is both reported in SikerUzenet and handed back to the caller.
            var partnerId = await _dorlenix.CreatePartnerAsync(partner);

            _logger.LogInformation("Partner létrehozva: {PartnerId}", partnerId);
            SikerUzenet = $"Partner sikeresen létrehozva. ID: {partnerId}";

            return partnerId;
        }
        catch (DorlenixException ex)
        {
            _logger.LogError(ex, "Partner létrehozási hiba: {Hibakod}", ex.Hibakod);
            HibaUzenet = ex.Message;
            return null;
        }
    }

    /// <summary>
    /// Proforma létrehozása tételekből
    /// </summary>
    public async Task<int?> CreateProformaAsync(
        string azonosito,
        string vevoNev,
        string vevoId,
        List<(string Nev, decimal Netto)> tetelek)
    {
        try
        {
            // ÁFA kulcs betöltése (27%)
            var afaKulcsok = await _dorlenix.GetAfaKulcsokAsync();
            // Picks the first rate whose szazalek equals 27; rates with a null percentage never
            // match.
            var afa27 = afaKulcsok.FirstOrDefault(a => a.szazalek == 27);

            // The plain Exception thrown when no 27% rate exists is not caught by the
            // DorlenixException handler below, so it propagates to the caller instead of setting
            // HibaUzenet and returning null.
            if (afa27 == null)
                throw new Exception("27%-os ÁFA kulcs nem található");

            // The three dates are today, today and today plus eight days, e.g. a proforma built on
            // the 10th gets the 10th, 10th and 18th; the payment method is passed by its name.
            var builder = ProformaBuilder
                .Create(azonosito, vevoNev, vevoId)
                .WithDatumok(DateTime.Today, DateTime.Today, DateTime.Today.AddDays(8))
                .WithFizmod("Átutalás");

            // Every item gets the same 27% rate id and percentage; only the name and net amount
            // differ per tuple.
            foreach (var (tNev, tNetto) in tetelek)
            {
                // The .Value cannot throw here because afa27 was matched on szazalek == 27, so the
                // value is present.
                builder.AddTetel(tNev, tNetto, afa27.id, afa27.szazalek!.Value);
            }

            var proforma = builder.Build();
            var proformaId = await _dorlenix.CreateProformaAsync(proforma);

            _logger.LogInformation("Proforma létrehozva: {ProformaId}", proformaId);
            SikerUzenet = $"Proforma sikeresen létrehozva. ID: {proformaId}";

            // Null is returned only from the DorlenixException path; success always yields the
            // service's id.
            return proformaId;
        }
        catch (DorlenixException ex)
        {
            _logger.LogError(ex, "Proforma létrehozási hiba: {Hibakod}", ex.Hibakod);
            HibaUzenet = ex.Message;
            return null;
        }
    }

    /// <summary>
    /// Proforma PDF letöltése
    /// </summary>
    public async Task<IActionResult> OnGetDownloadProformaPdfAsync(string azonosito)
    {
        if (!As.GetJogok(new[] { "Dorlenixteszt" }))
            return RedirectToPage("/Index");

        try
        {
            // A null result is treated as "not available" and renders the page with an error
            // instead of a file.
            var pdf = await _dorlenix.GetProformaPdfAsync(azonosito);

            if (pdf == null)
            {
                HibaUzenet = "PDF nem elérhető";
                return Page();
            }

            _logger.LogInformation("Proforma PDF generálva: {Azonosito}", azonosito);
            // The download name is built from the identifier, e.g. "ABC" becomes proforma_ABC.pdf.
            return File(pdf, "application/pdf", $"proforma_{azonosito}.pdf");
        }
        catch (DorlenixException ex)
        {
            _logger.LogError(ex, "PDF generálási hiba: {Hibakod}", ex.Hibakod);
            HibaUzenet = ex.Message;
            // Only Dorlenix errors are handled here; other exceptions leave the handler unhandled.
            return Page();
        }
    }

    /// <summary>
    /// NAV adószám lekérdezése
    /// </summary>
    public async Task<IActionResult> OnGetNavInfoAsync(string adoszam)
    {
        if (!As.GetJogok(new[] { "Dorlenixteszt" }))
            return RedirectToPage("/Index");

        try
        {
            // A null result means the tax number was not found, which is reported as an error
            // rather than thrown.
            NavInfo = await _dorlenix.GetNavInfoAsync(adoszam);

            if (NavInfo != null)
            {
                _logger.LogInformation("NAV info: {Nev}", NavInfo.nev);
                SikerUzenet = $"NAV adatok lekérdezve: {NavInfo.nev}";
            }
            else
            {
                HibaUzenet = "NAV adatok nem találhatók";
            }
        }
        catch (Exception ex)
        {
            // Any exception, Dorlenix or not, is reduced to one fixed message; details go only to
            // the log.
            _logger.LogError(ex, "NAV adatlekérdezési hiba");
            HibaUzenet = "Hiba a NAV adatok lekérdezésekor";
        }

        return Page();
    }

    // ========================================
    // POST Handlerek (Űrlapok kezelése)
    // ========================================

    /// <summary>
    /// Partner létrehozása űrlapból (POST)
    /// </summary>
    public async Task<IActionResult> OnPostCreatePartnerAsync(
        string nev,
        string email,
        string telefon,
        string iranyitoszam,
        string varos,
        string utca,
        string hazszam)
    {
        if (!As.GetJogok(new[] { "Dorlenixteszt" }))
            return RedirectToPage("/Index");

        try
        {
            // Builds the same partner shape as CreatePartnerFromFormAsync, with the same fixed
            // street type and flags.
            var partner = PartnerBuilder
                .CreateMaganszemely(nev)
                .WithSzamlazasiCim(cim =>
                {
                    cim.Iranyitoszam = iranyitoszam;
                    cim.Telepules = varos;
                    cim.KozteruletNeve = utca;
                    cim.KozteruletJellege = "utca";
                    cim.Hazszam = hazszam;
                })
                .WithEmail(email, dmEngedellyel: true)
                .WithTelefon(telefon, mobil: true)
                .Build();

            // DEBUG: XML naplózása
            DebugXml = DorlenixXmlSerializer.SerializePartner(partner);
            // The XML is serialized and logged before the create call, so DebugXml is filled and
            // rendered even when CreatePartnerAsync throws.
            _logger.LogInformation("Generált Partner XML:\n{Xml}", DebugXml);

            var partnerId = await _dorlenix.CreatePartnerAsync(partner);

            _logger.LogInformation("Partner létrehozva: {PartnerId}", partnerId);
            SikerUzenet = $"Partner sikeresen létrehozva. ID: {partnerId}";
            // SikerUzenet and DebugXml set above are rendered via Page() after a successful
            // create, as on the error paths.
            return Page();
        }
        catch (DorlenixException ex)
        {
            _logger.LogError(ex, "Partner létrehozási hiba: {Hibakod}", ex.Hibakod);
            HibaUzenet = ex.Message;
            return Page();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Partner létrehozási általános hiba");
            // Non-Dorlenix failures, e.g. from the builder or serializer, still render the page
            // with the inner exception message.
            HibaUzenet = $"Hiba: {ex.Message}\n\nInner: {ex.InnerException?.Message}";
            return Page();
        }
    }

    /// <summary>
    /// Invoked as ?handler=GetProformaStatusz, because only the leading "OnGet" and trailing
    /// "Async" are stripped from the name.
    /// </summary>
    public async Task<IActionResult> OnGetGetProformaStatuszAsync(string azonosito)
    {
        if (!As.GetJogok(new[] { "Dorlenixteszt" }))
            return RedirectToPage("/Index");

        try
        {
            // A null status is reported as "not found" rather than treated as a failure.
            ProformaStatusz = await _dorlenix.GetProformaStatuszAsync(azonosito);

            if (ProformaStatusz != null)
            {
                SikerUzenet = $"Proforma státusz lekérdezve: {ProformaStatusz}";
            }
            else
            {
                HibaUzenet = "Proforma nem található";
            }
        }
        catch (DorlenixException ex)
        {
            _logger.LogError(ex, "Proforma státusz lekérdezési hiba: {Hibakod}", ex.Hibakod);
            HibaUzenet = ex.Message;
        }

        return Page();
    }

    /// <summary>
    /// Fills only AfaKulcsok, so Fizmodok and Szolgaltatasok stay null for this render and the view
    /// has to handle null lists.
    /// </summary>
    public async Task<IActionResult> OnPostLoadAfaKulcsokAsync()
    {
        if (!As.GetJogok(new[] { "Dorlenixteszt" }))
            return RedirectToPage("/Index");

        try
        {
            AfaKulcsok = await _dorlenix.GetAfaKulcsokAsync();
            SikerUzenet = $"{AfaKulcsok.Count} ÁFA kulcs betöltve";
        }
        catch (DorlenixException ex)
        {
            _logger.LogError(ex, "ÁFA kulcsok lekérdezési hiba: {Hibakod}", ex.Hibakod);
            HibaUzenet = ex.Message;
        }

        return Page();
    }

    /// <summary>
    /// Same pattern for payment methods: one service call, a count message, and only Dorlenix
    /// errors caught.
    /// </summary>
    public async Task<IActionResult> OnPostLoadFizmodokAsync()
    {
        if (!As.GetJogok(new[] { "Dorlenixteszt" }))
            return RedirectToPage("/Index");

        try
        {
            Fizmodok = await _dorlenix.GetFizmodokAsync();
            SikerUzenet = $"{Fizmodok.Count} fizetési mód betöltve";
        }
        catch (DorlenixException ex)
        {
            _logger.LogError(ex, "Fizetési módok lekérdezési hiba: {Hibakod}", ex.Hibakod);
            HibaUzenet = ex.Message;
        }

        return Page();
    }

    /// <summary>
    /// Same pattern for the service list; a non-Dorlenix exception is not caught here.
    /// </summary>
    public async Task<IActionResult> OnPostLoadSzolgaltatasokAsync()
    {
        if (!As.GetJogok(new[] { "Dorlenixteszt" }))
            return RedirectToPage("/Index");

        try
        {
            Szolgaltatasok = await _dorlenix.GetSzolgaltatasJegyzekAsync();
            SikerUzenet = $"{Szolgaltatasok.Count} szolgáltatás betöltve";
        }
        catch (DorlenixException ex)
        {
            _logger.LogError(ex, "Szolgáltatások lekérdezési hiba: {Hibakod}", ex.Hibakod);
            HibaUzenet = ex.Message;
        }

        return Page();
    }
}
