/*
 * Exposes a JSON web API that forwards partner, proforma, VAT-rate and tax-number lookups to
 * DorlenixService and reshapes the results into anonymous objects with lower-case field names.
 * Each action calls the service once or twice. Every action except nav-info turns a
 * DorlenixException into a 500 response carrying the exception message and its Hibakod. nav-info
 * catches every exception and returns a fixed message instead. CreatePartner and CreateProforma
 * assemble their payloads with PartnerBuilder and ProformaBuilder from the request classes at the
 * end of the file, and their 201 responses point at GetPartner and GetProforma.
 */
using Elojegyzes.Bll;
using Elojegyzes.Data.Dorlenix.Models;
using Microsoft.AspNetCore.Mvc;

namespace Elojegyzes.Web.Controllers;

/// <summary>
/// The [controller] token resolves to the class name without its Controller suffix, so every route
/// below starts with api/DorlenixApi.
/// </summary>
[ApiController]
[Route("api/[controller]")]
public class DorlenixApiController : ControllerBase
{
    private readonly DorlenixService _dorlenix;
    private readonly ILogger<DorlenixApiController> _logger;

    public DorlenixApiController(DorlenixService dorlenix, ILogger<DorlenixApiController> logger)
    {
        _dorlenix = dorlenix;
        _logger = logger;
    }

    /// <summary>
    /// A null, empty or whitespace name returns 400 before any service call. Otherwise the response
    /// holds the match count and six projected fields per partner, so no other field of the
    /// service's partner objects reaches the client.
    /// </summary>
    [HttpGet("search-partner")]
    public async Task<IActionResult> SearchPartner([FromQuery] string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return BadRequest(new { error = "A név megadása kötelező" });
        }

        try
        {
            var partners = await _dorlenix.SearchPartnerByNameAsync(name);
            
            return Ok(new
            {
                count = partners.Count,
                partners = partners.Select(p => new
                {
                    id = p.id,
                    nev = p.nev,
                    tipus = p.tipus,
                    email = p.email,
                    orszag = p.orszag,
                    adoszam = p.adoszam,
                })
            });
        }
        catch (DorlenixException ex)
        {
            // Hibakod is logged as a structured property, so log queries can filter on the
            // service's error code.
            _logger.LogError(ex, "Dorlenix hiba: {Hibakod}", ex.Hibakod);
            return StatusCode(500, new { error = ex.Message, hibakod = ex.Hibakod });
        }
    }

    /// <summary>
    /// Request fields default to empty strings, and nothing here validates them. Missing JSON
    /// fields therefore reach the builder as empty strings, not null.
    /// </summary>
    [HttpPost("partner")]
    public async Task<IActionResult> CreatePartner([FromBody] CreatePartnerRequest request)
    {
        try
        {
            var partner = PartnerBuilder.CreateMaganszemely(request.Nev)
                .WithSzamlazasiCim(cim =>
                {
                    cim.Iranyitoszam = request.Iranyitoszam;
                    cim.Telepules = request.Varos;
                    cim.KozteruletNeve = request.Utca;
                    // The street type is the literal "utca" for every request, because
                    // CreatePartnerRequest has no field for it.
                    cim.KozteruletJellege = "utca";
                    cim.Hazszam = request.Hazszam;
                })
                .WithEmail(request.Email, true)
                .WithTelefon(request.Telefon, true)
                .Build();

            var partnerId = await _dorlenix.CreatePartnerAsync(partner);
            
            _logger.LogInformation("Partner létrehozva API-n keresztül: {PartnerId}", partnerId);
            
            // Produces 201 with a Location header built from the GetPartner route, for example
            // api/DorlenixApi/partner/42 when the service returns 42.
            return CreatedAtAction(nameof(GetPartner), new { id = partnerId }, new { partnerId, message = "" });
        }
        catch (DorlenixException ex)
        {
            _logger.LogError(ex, "Partner létrehozási hiba: {Hibakod}", ex.Hibakod);
            return StatusCode(500, new { error = ex.Message, hibakod = ex.Hibakod });
        }
    }

    /// <summary>
    /// With ApiController, a non-integer id segment fails model binding and returns 400 before this
    /// body runs. A null from the service becomes 404. Addresses and contacts are serialized as the
    /// service returned them.
    /// </summary>
    [HttpGet("partner/{id}")]
    public async Task<IActionResult> GetPartner(int id)
    {
        try
        {
            var partner = await _dorlenix.GetPartnerByIdAsync(id);
            
            if (partner == null)
            {
                return NotFound(new { error = "Partner nem található" });
            }

            return Ok(new
            {
                id = partner.Id,
                nev = partner.Nev,
                tipus = partner.Tipus,
                orszag = partner.Orszag,
                cimek = partner.Cimek,
                elerhetosegek = partner.Elerhetosegek
            });
        }
        catch (DorlenixException ex)
        {
            _logger.LogError(ex, "Partner lekérdezési hiba: {Hibakod}", ex.Hibakod);
            return StatusCode(500, new { error = ex.Message, hibakod = ex.Hibakod });
        }
    }

    [HttpPost("proforma")]
    public async Task<IActionResult> CreateProforma([FromBody] CreateProformaRequest request)
    {
        try
        {
            // The VAT list is fetched again on every proforma request. If it has no 27 percent
            // entry, the method returns 400 before anything is created.
            var afaList = await _dorlenix.GetAfaKulcsokAsync();
            // A null szazalek never equals 27, so entries without a percentage are skipped. That
            // is why .Value further down always has a value.
            var afa27 = afaList.FirstOrDefault(a => a.szazalek == 27);
            
            if (afa27 == null)
            {
                return BadRequest(new { error = "27%-os ÁFA kulcs nem található" });
            }

            // The three dates are today, today and today plus eight days, so a call on day D gets
            // D, D and D+8. The payment method is fixed.
            var proformaBuilder = ProformaBuilder.Create(request.Azonosito, request.VevoNev, request.VevoId)
                .WithDatumok(DateTime.Today, DateTime.Today, DateTime.Today.AddDays(8))
                .WithFizmod("Átutalás");

            // Every line gets the same 27 percent key, quantity 1 and unit "db". An empty Tetelek
            // list adds no lines and goes to Build as it is.
            foreach (var tetel in request.Tetelek)
            {
                proformaBuilder.AddTetel(
                    tetel.Szoveg, 
                    tetel.NettoOsszeg, 
                    afa27.id, 
                    afa27.szazalek.Value,
                    1,
                    "db");
            }

            var proforma = proformaBuilder.Build();
            var proformaId = await _dorlenix.CreateProformaAsync(proforma);
            
            _logger.LogInformation("Proforma létrehozva API-n keresztül: {ProformaId}", proformaId);
            
            // The Location points at GetProforma by the request's Azonosito, not by the returned
            // proformaId, because that action is keyed by the string identifier.
            return CreatedAtAction(nameof(GetProforma), new { azonosito = request.Azonosito }, new 
            { 
                proformaId, 
                azonosito = request.Azonosito,
                message = "Proforma sikeresen létrehozva" 
            });
        }
        catch (DorlenixException ex)
        {
            _logger.LogError(ex, "Proforma létrehozási hiba: {Hibakod}", ex.Hibakod);
            return StatusCode(500, new { error = ex.Message, hibakod = ex.Hibakod });
        }
    }

    /// <summary>
    /// Only the status is returned, next to the identifier from the route. A null status becomes
    /// 404.
    /// </summary>
    [HttpGet("proforma/{azonosito}")]
    public async Task<IActionResult> GetProforma(string azonosito)
    {
        try
        {
            var statusz = await _dorlenix.GetProformaStatuszAsync(azonosito);
            
            if (statusz == null)
            {
                return NotFound(new { error = "Proforma nem található" });
            }

            return Ok(new
            {
                azonosito,
                statusz
            });
        }
        catch (DorlenixException ex)
        {
            _logger.LogError(ex, "Proforma lekérdezési hiba: {Hibakod}", ex.Hibakod);
            return StatusCode(500, new { error = ex.Message, hibakod = ex.Hibakod });
        }
    }

    /// <summary>
    /// A null result becomes 404. Otherwise the bytes are sent as a PDF attachment named from the
    /// route value, so "P-12" downloads as proforma_P-12.pdf.
    /// </summary>
    [HttpGet("proforma/{azonosito}/pdf")]
    public async Task<IActionResult> DownloadProformaPdf(string azonosito)
    {
        try
        {
            var pdf = await _dorlenix.GetProformaPdfAsync(azonosito);
            
            if (pdf == null)
            {
                return NotFound(new { error = "PDF nem elérhető" });
            }

            _logger.LogInformation("Proforma PDF letöltve: {Azonosito}", azonosito);
            
            return File(pdf, "application/pdf", $"proforma_{azonosito}.pdf");
        }
        catch (DorlenixException ex)
        {
            _logger.LogError(ex, "PDF letöltési hiba: {Hibakod}", ex.Hibakod);
            return StatusCode(500, new { error = ex.Message, hibakod = ex.Hibakod });
        }
    }

    /// <summary>
    /// Projects four fields of each VAT entry. This is the same list that CreateProforma searches
    /// for the 27 percent key.
    /// </summary>
    [HttpGet("afa-kulcsok")]
    public async Task<IActionResult> GetAfaKulcsok()
    {
        try
        {
            var afaList = await _dorlenix.GetAfaKulcsokAsync();
            
            return Ok(afaList.Select(a => new
            {
                id = a.id,
                szazalek = a.szazalek,
                kategoria = a.kategoria,
                jelleg = a.jelleg
            }));
        }
        catch (DorlenixException ex)
        {
            _logger.LogError(ex, "ÁFA kulcsok lekérdezési hiba: {Hibakod}", ex.Hibakod);
            return StatusCode(500, new { error = ex.Message, hibakod = ex.Hibakod });
        }
    }

    /// <summary>
    /// Unlike the other actions, this one catches every exception and hides its message and code
    /// behind a fixed text. A blank tax number returns 400 without a service call.
    /// </summary>
    [HttpGet("nav-info")]
    public async Task<IActionResult> GetNavInfo([FromQuery] string adoszam)
    {
        if (string.IsNullOrWhiteSpace(adoszam))
        {
            return BadRequest(new { error = "Adószám megadása kötelező" });
        }

        try
        {
            var navInfo = await _dorlenix.GetNavInfoAsync(adoszam);
            
            if (navInfo == null)
            {
                return NotFound(new { error = "NAV adatok nem találhatók" });
            }

            return Ok(new
            {
                nev = navInfo.nev,
                rovidnev = navInfo.rovidnev,
                adoszam = navInfo.adoszam,
                ervenyes = navInfo.ervenyes,
                csoportosAdoszam = navInfo.csoportos_adoszam,
                gazdasagiTipus = navInfo.gazdasagi_tipus,
                cim = navInfo.cim?.Select(c => new
                {
                    szekhely = c.szekhely,
                    iranyitoszam = c.irsz,
                    hely = c.hely,
                    kozterNeve = $"{c.kozter_neve} {c.kozter_jellege} {c.hazszam}"
                })
            });
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "NAV adatlekérdezési hiba");
            return StatusCode(500, new { error = "Hiba a NAV adatok lekérdezésekor" });
        }
    }
}

/// <summary>
/// Carries no validation attributes, so empty strings pass straight to PartnerBuilder.
/// </summary>
public class CreatePartnerRequest
{
    public string Nev { get; set; } = string.Empty;
    public string Email { get; set; } = string.Empty;
    public string Telefon { get; set; } = string.Empty;
    public string Iranyitoszam { get; set; } = string.Empty;
    public string Varos { get; set; } = string.Empty;
    public string Utca { get; set; } = string.Empty;
    public string Hazszam { get; set; } = string.Empty;
}

/// <summary>
/// VevoId is the only optional field. Tetelek starts as an empty list, so a body that omits it
/// creates a proforma request with no lines.
/// </summary>
public class CreateProformaRequest
{
    public string Azonosito { get; set; } = string.Empty;
    public string VevoNev { get; set; } = string.Empty;
    public string? VevoId { get; set; }
    public List<ProformaTetelRequest> Tetelek { get; set; } = new();
}

/// <summary>
/// NettoOsszeg defaults to 0 when the JSON omits it.
/// </summary>
public class ProformaTetelRequest
{
    public string Szoveg { get; set; } = string.Empty;
    public decimal NettoOsszeg { get; set; }
}
