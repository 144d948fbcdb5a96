using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Elojegyzes.Data.Dorlenix.Models;
using Elojegyzes.Data.Dorlenix.Proforma;
using Microsoft.Extensions.Logging;

namespace Elojegyzes.Bll;

/// <summary>
/// Dorlenix SOAP API kliens szolgáltatás.
/// Kezeli a partnereket, proformákat, számlákat és a NAV integrációt.
/// </summary>
public class DorlenixService
{
    private readonly ws_imxv1SoapClient _client;
    private readonly ILogger<DorlenixService> _logger;

    /// <summary>
    /// Inicializálja az Dorlenix szolgáltatást.
    /// </summary>
    /// <param name="endpoint">Az Dorlenix WSDL endpoint URL-je.</param>
    /// <param name="logger">Logger instance.</param>
    /// <param name="username">BasicHttp felhasználónév (opcionális).</param>
    /// <param name="password">BasicHttp jelszó (opcionális).</param>
    /// <param name="appKey">APPKEY HTTP fejléc (opcionális).</param>
    public DorlenixService(string endpoint, ILogger<DorlenixService> logger, string? username = null, string? password = null, string? appKey = null)
    {
        _logger = logger;
        
        var binding = new BasicHttpBinding();
        
        // HTTPS esetén transport szintű biztonság
        if (endpoint.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
        {
            binding.Security.Mode = BasicHttpSecurityMode.Transport;
        }
        else
        {
            binding.Security.Mode = BasicHttpSecurityMode.None;
        }
        
        // In buffered transfer mode WCF requires MaxBufferSize to equal MaxReceivedMessageSize.
        // Both are int.MaxValue (2147483647), so change them together.
        binding.MaxBufferSize = int.MaxValue;
        // Maximum reader quotas keep large Base64 PDF payloads and long reference lists from
        // hitting the default XML reader limits.
        binding.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
        binding.MaxReceivedMessageSize = 2147483647;
        // Cookies set by the server are sent back on later calls made through this same client
        // instance.
        binding.AllowCookies = true;
        binding.OpenTimeout = TimeSpan.FromSeconds(30);
        binding.CloseTimeout = TimeSpan.FromSeconds(30);
        // A call that exceeds the 120-second send or receive limit surfaces as a TimeoutException,
        // which TestConnectionAsync reports separately.
        binding.SendTimeout = TimeSpan.FromSeconds(120);
        binding.ReceiveTimeout = TimeSpan.FromSeconds(120);

        var address = new EndpointAddress(endpoint);
        _client = new ws_imxv1SoapClient(binding, address);
        
        // Hitelesítési fejlécek hozzáadása, ha meg vannak adva
        if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
        {
            // Headers are attached only when both username and password are non-empty. An appKey
            // given without credentials is never sent.
            _client.Endpoint.EndpointBehaviors.Add(new CustomHeaderBehavior(username, password, appKey ?? "APPKEY_PLACEHOLDER"));
        }
    }

    #region Partner műveletek

    /// <summary>
    /// Új partner létrehozása.
    /// </summary>
    /// <param name="partner">A létrehozandó partner adatai.</param>
    /// <param name="azonosito">Ügyfél azonosító (opcionális, ha nincs megadva, GUID-ot generál).</param>
    /// <returns>Létrehozott partner ID-ja.</returns>
    public async Task<int?> CreatePartnerAsync(Partner partner, string? azonosito = null)
    {
        var xml = DorlenixXmlSerializer.SerializePartner(partner);
        // Without a caller-supplied id, every call sends a fresh GUID. A retry must pass the same
        // value to reuse the identifier.
        azonosito ??= Guid.NewGuid().ToString();
        
        // The API takes the XML as Base64 of its UTF-8 bytes. For example, "<a/>" becomes
        // "PGEvPg==".
        var xmlBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(xml));
        var response = await _client.partner_createAsync(xmlBase64, azonosito);
        
        // A statusz of 0 means success. Any other value is raised as DorlenixException carrying
        // the server's code and message.
        if (response.statusz == 0)
        {
            return response.partnerid;
        }
        
        throw new DorlenixException(response.hibakod!, response.hibauzenet!);
    }

    /// <summary>
    /// Partner lekérése ügyfél azonosító alapján.
    /// </summary>
    /// <param name="azonosito">Partner azonosító.</param>
    /// <returns>Partner adatai vagy null, ha nem található.</returns>
    public async Task<Partner?> GetPartnerByAzonositoAsync(string azonosito)
    {
        var response = await _client.partner_getAsync(azonosito);
        
        // Only the first result is used. A non-zero status, an empty result or an empty pxml all
        // return null, so the caller cannot tell "not found" from a server-side failure.
        if (response.statusz == 0 && response.result?.Count > 0)
        {
            var result = response.result[0];
            if (!string.IsNullOrEmpty(result.pxml))
            {
                return DorlenixXmlSerializer.DeserializePartner(result.pxml);
            }
        }
        
        return null;
    }

    /// <summary>
    /// Partner lekérése Dorlenix ID alapján.
    /// </summary>
    /// <param name="partnerId">Partner Dorlenix ID-ja.</param>
    /// <returns>Partner adatai vagy null, ha nem található.</returns>
    public async Task<Partner?> GetPartnerByIdAsync(int partnerId)
    {
        var response = await _client.partner_get_by_idAsync(partnerId);
        
        // Same rule as the lookup by identifier: only result[0] is read, and every failure path
        // returns null.
        if (response.statusz == 0 && response.result?.Count > 0 && response.result[0].pxml != null)
        {
            return DorlenixXmlSerializer.DeserializePartner(response.result[0].pxml!);
        }
        
        return null;
    }

    /// <summary>
    /// Partnerek keresése adószám alapján (set-alapú eredmény).
    /// </summary>
    /// <param name="adoszam">Adószám vagy adóazonosító jel.</param>
    /// <param name="adoszamTipus">Adószám típusa.</param>
    /// <param name="orszag">Ország kód.</param>
    /// <returns>Talált partnerek listája.</returns>
    public async Task<List<wstr_partner_get>> GetPartnerByAdoszamAsync(string adoszam, string adoszamTipus = "B", string orszag = "HU")
    {
        // The service expects the arguments as type, number, country, which is not the order this
        // method declares them in.
        var response = await _client.partner_get_by_adoszamAsync(adoszamTipus, adoszam, orszag);
        
        // Egyes környezetekben a statusz 0 mellett is üres/null lehet a result mező,
        // ezért ezt explicit vizsgáljuk.
        if (response.statusz == 0 && response.result != null)
        {
            return response.result;
        }
        
        return [];
    }

    /// <summary>
    /// Partnerek keresése név alapján (set-alapú eredmény).
    /// </summary>
    /// <param name="nev">Partner neve.</param>
    /// <returns>Talált partnerek listája.</returns>
    public async Task<List<wstr_partner_get>?> SearchPartnerByNameAsync(string nev)
    {
        var response = await _client.partner_get_by_nevAsync(nev);
        return response.result;
    }

    /// <summary>
    /// Partner e-számlázási email címének beállítása.
    /// </summary>
    /// <param name="partnerId">Partner Dorlenix ID-ja.</param>
    /// <param name="email">E-számlázási email cím.</param>
    public async Task SetPartnerEszamlaAsync(int partnerId, string email)
    {
        var response = await _client.partner_set_eszamlaAsync(partnerId, email);
        if (response.statusz != 0)
        {
            throw new DorlenixException(response.hibakod!, response.hibauzenet!);
        }
    }

    /// <summary>
    /// NAV információk lekérése adószám alapján.
    /// </summary>
    /// <param name="adoszam">Adószám.</param>
    /// <returns>NAV információ vagy null.</returns>
    public async Task<wsr_navinfo_get?> GetNavInfoAsync(string adoszam)
    {
        var response = await _client.navinfo_getAsync(adoszam);
        
        // On success the whole response is returned, status fields included. Otherwise the result
        // is null.
        if (response.statusz == 0)
        {
            return response;
        }
        
        return null;
    }

    #endregion

    #region Proforma műveletek

    /// <summary>
    /// Proforma létrehozása Dorlenix-ban.
    /// </summary>
    /// <param name="proforma">A létrehozandó proforma.</param>
    /// <returns>Létrehozott proforma ID-ja.</returns>
    public async Task<int?> CreateProformaAsync(Proforma proforma)
    {
        var xml = DorlenixXmlSerializer.SerializeProforma(proforma);
        _logger.LogInformation("Proforma létrehozás XML:\n{Xml}", xml);
        
        var xmlBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(xml));
        _logger.LogInformation("Proforma létrehozás Base64 XML:\n{XmlBase64}", xmlBase64);

        var response = await _client.proforma_createAsync(xmlBase64);
        
        // Naplózzuk a szerver válaszát a diagnosztikához
        _logger.LogInformation("Proforma create response - Státusz: {Statusz}, ProformaId: {ProformaId}, Hibakód: {Hibakod}, Hibaüzenet: {Hibauzenet}", 
            response.statusz, response.proformaid, response.hibakod, response.hibauzenet);
        
        if (response.statusz == 0)
        {
            return response.proformaid;
        }
        
        throw new DorlenixException(response.hibakod!, response.hibauzenet!);
    }

    /// <summary>
    /// Proforma státusz lekérdezése.
    /// </summary>
    /// <param name="azonosito">Proforma előjegyzés száma.</param>
    /// <returns>Proforma státusza vagy null.</returns>
    public async Task<string?> GetProformaStatuszAsync(string azonosito)
    {
        var response = await _client.proforma_get_statuszAsync(azonosito);
        
        if (response.statusz == 0)
        {
            return response.proforma_statusz;
        }
        
        return null;
    }

    /// <summary>
    /// Proforma PDF letöltése.
    /// </summary>
    /// <param name="azonosito">Proforma előjegyzés száma.</param>
    /// <returns>PDF bájtok vagy null.</returns>
    public async Task<byte[]?> GetProformaPdfAsync(string azonosito)
    {
        var response = await _client.proforma_pdfAsync(azonosito);
        
        if (response.statusz == 0)
        {
            return response.pdfdata;
        }
        
        return null;
    }

    /// <summary>
    /// Proforma sztornózása.
    /// </summary>
    /// <param name="azonosito">Proforma előjegyzés száma.</param>
    public async Task StornProformaAsync(string azonosito)
    {
        var response = await _client.proforma_sztornoAsync(azonosito);
        
        if (response.statusz != 0)
        {
            throw new DorlenixException(response.hibakod!, response.hibauzenet!);
        }
    }

    /// <summary>
    /// Proformából számla készítése.
    /// </summary>
    /// <param name="proformaAzon">Proforma előjegyzés száma.</param>
    /// <returns>Létrejött számla száma.</returns>
    public async Task<string?> InvoiceProformaAsync(string proformaAzon)
    {
        var response = await _client.proforma_szamlazAsync(proformaAzon);
        
        // A zero status without an invoice object is treated as a failure too.
        if (response.statusz == 0 && response.szamla != null)
        {
            return response.szamla.szamlaszam;
        }
        
        throw new DorlenixException(response.hibakod!, response.hibauzenet!);
    }

    /// <summary>
    /// Nyitott proformák listázása.
    /// </summary>
    /// <param name="partnerId">Partner ID (opcionális).</param>
    /// <param name="egyseg">Szervezeti egység (opcionális).</param>
    /// <param name="datumtol">Dátumtól (opcionális).</param>
    /// <returns>Nyitott proformák listája.</returns>
    public async Task<List<wstr_proforma_info>> GetNyitottProformakAsync(int? partnerId = null, string? egyseg = null, DateTime? datumtol = null)
    {
        var response = await _client.proforma_nyitottAsync(partnerId, egyseg, datumtol);
        
        // A failed call yields an empty list, which looks the same as having no open pro-formas.
        if (response.statusz == 0 && response.lista != null)
        {
            return response.lista;
        }
        
        return [];
    }

    #endregion

    #region Számla műveletek

    /// <summary>
    /// Számla PDF letöltése.
    /// </summary>
    /// <param name="szamlaszam">Számlaszám.</param>
    /// <param name="setNyomtatva">Nyomtatva jelzés beállítása.</param>
    /// <returns>PDF bájtok vagy null.</returns>
    public async Task<byte[]?> GetSzamlaPdfAsync(string szamlaszam, bool setNyomtatva = false)
    {
        // When setNyomtatva is true, fetching the PDF also asks the server to record the invoice
        // as printed, so the call is not read-only.
        var response = await _client.szamla_pdfAsync(szamlaszam, setNyomtatva);
        
        if (response.statusz == 0)
        {
            return response.pdfdata;
        }
        
        return null;
    }

    /// <summary>
    /// E-számla PDF letöltése.
    /// </summary>
    /// <param name="szamlaszam">Számlaszám.</param>
    /// <returns>PDF bájtok vagy null.</returns>
    public async Task<byte[]?> GetEszamlaPdfAsync(string szamlaszam)
    {
        var response = await _client.eszamla_pdfAsync(szamlaszam);
        
        if (response.statusz == 0)
        {
            return response.pdfdata;
        }
        
        return null;
    }

    /// <summary>
    /// Számla sztornózása.
    /// </summary>
    /// <param name="szamlaszam">Számlaszám.</param>
    public async Task StornSzamlaAsync(string szamlaszam)
    {
        var response = await _client.szamla_sztornoAsync(szamlaszam);
        
        if (response.statusz != 0)
        {
            throw new DorlenixException(response.hibakod!, response.hibauzenet!);
        }
    }

    #endregion

    #region Törzsadat műveletek

    /// <summary>
    /// ÁFA kulcsok lekérése.
    /// </summary>
    /// <returns>ÁFA kulcsok listája.</returns>
    public async Task<List<wstr_afa>> GetAfaKulcsokAsync()
    {
        var response = await _client.torzs_afaAsync();
        
        // All reference-data getters return an empty list on failure or a null result. They never
        // throw for a non-zero status.
        if (response.statusz == 0 && response.result != null)
        {
            return response.result;
        }
        
        return [];
    }

    /// <summary>
    /// Fizetési módok lekérése.
    /// </summary>
    /// <returns>Fizetési módok listája.</returns>
    public async Task<List<wstr_fizmod>> GetFizmodokAsync()
    {
        var response = await _client.torzs_fizmodAsync();
        
        if (response.statusz == 0 && response.result != null)
        {
            return response.result;
        }
        
        return [];
    }

    /// <summary>
    /// Szolgáltatás/Termék jegyzék lekérése.
    /// </summary>
    /// <returns>Szolgáltatás/Termék jegyzék listája.</returns>
    public async Task<List<wstr_szolgaltatas_jegyzek>> GetSzolgaltatasJegyzekAsync()
    {
        var response = await _client.torzs_szolgaltatas_jegyzekAsync();
        
        if (response.statusz == 0 && response.result != null)
        {
            return response.result;
        }
        
        return [];
    }

    /// <summary>
    /// Bankszámlák lekérése.
    /// </summary>
    /// <returns>Bankszámlák listája.</returns>
    public async Task<List<wstr_bankszamla>> GetBankszamlakAsync()
    {
        var response = await _client.torzs_bankszamlaAsync();
        
        if (response.statusz == 0 && response.result != null)
        {
            return response.result;
        }
        
        return [];
    }

    #endregion

    #region Pénzügyi áttekintés

    /// <summary>
    /// Pénzügyi áttekintés lekérése munkaszám alapján.
    /// </summary>
    /// <param name="munkaszam">Munkaszám.</param>
    /// <returns>Pénzügyi áttekintés adatai.</returns>
    public async Task<wsr_penzugyi_attekinto?> GetPenzugyiAttekintoAsync(string munkaszam)
    {
        var response = await _client.penzugy_munkaszam_attekintoAsync(munkaszam);
        
        if (response.statusz == 0)
        {
            return response;
        }
        
        return null;
    }

    /// <summary>
    /// Kapcsolat tesztelése az Dorlenix szerverrel.
    /// </summary>
    /// <returns>Sikeres kapcsolat esetén true, valamint az üzenet.</returns>
    public async Task<(bool Success, string? ErrorMessage)> TestConnectionAsync()
    {
        // This never throws; every failure becomes (false, message).
        try
        {
            _logger.LogInformation("Dorlenix kapcsolat teszt kezdése...");
            var version = await _client.getversionAsync();
            _logger.LogInformation("Dorlenix API verzió: {Version}", version);
            // On success the second element holds the version text, not an error.
            return (true, $"Sikeres kapcsolat. API verzió: {version}");
        }
        catch (EndpointNotFoundException ex)
        {
            _logger.LogError(ex, "Dorlenix endpoint nem elérhető");
            return (false, $"Endpoint nem elérhető: {ex.Message}");
        }
        catch (TimeoutException ex)
        {
            _logger.LogError(ex, "Dorlenix timeout hiba");
            return (false, $"Timeout hiba: {ex.Message}");
        }
        catch (CommunicationException ex)
        {
            _logger.LogError(ex, "Dorlenix kommunikációs hiba");
            return (false, $"Kommunikációs hiba: {ex.Message}");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Dorlenix ismeretlen hiba");
            return (false, $"Ismeretlen hiba: {ex.Message}");
        }
    }

    #endregion
}

/// <summary>
/// Dorlenix API hibák kezelése.
/// </summary>
public class DorlenixException : Exception
{
    /// <summary>
    /// Hibakód.
    /// </summary>
    public string? Hibakod { get; }

    /// <summary>
    /// Konstruktor.
    /// </summary>
    /// <param name="hibakod">Hibakód.</param>
    /// <param name="hibauzenet">Hibaüzenet.</param>
    public DorlenixException(string hibakod, string hibauzenet)
        : base($"Dorlenix hiba: {hibauzenet} (Kód: {hibakod})")
    {
        // The code is kept apart from the message so callers can branch on it without parsing
        // text.
        Hibakod = hibakod;
    }
}

/// <summary>
/// WCF IEndpointBehavior a HTTP fejlécek hozzáadásához.
/// </summary>
public class CustomHeaderBehavior : System.ServiceModel.Description.IEndpointBehavior
{
    private readonly string _username;
    private readonly string _password;
    private readonly string _appKey;

    public CustomHeaderBehavior(string username, string password, string appKey)
    {
        _username = username;
        _password = password;
        _appKey = appKey;
    }

    public void AddBindingParameters(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
    {
    }

    public void ApplyClientBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime)
    {
        // One inspector per client runtime. It applies to every operation sent through this
        // endpoint.
        clientRuntime.ClientMessageInspectors.Add(new CustomHeaderMessageInspector(_username, _password, _appKey));
    }

    public void ApplyDispatchBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher)
    {
    }

    public void Validate(System.ServiceModel.Description.ServiceEndpoint endpoint)
    {
    }
}

/// <summary>
/// WCF IClientMessageInspector ami Basic Auth / APPKEY fejléceket küld ki.
/// </summary>
public class CustomHeaderMessageInspector : System.ServiceModel.Dispatcher.IClientMessageInspector
{
    private readonly string _username;
    private readonly string _password;
    private readonly string _appKey;

    public CustomHeaderMessageInspector(string username, string password, string appKey)
    {
        _username = username;
        _password = password;
        _appKey = appKey;
    }

    public void AfterReceiveReply(ref System.ServiceModel.Channels.Message reply, object correlationState)
    {
    }

    /// <summary>
    /// This runs for every outgoing call, so both headers are rebuilt on each request rather than
    /// once per client.
    /// </summary>
    public object BeforeSendRequest(ref System.ServiceModel.Channels.Message request, System.ServiceModel.IClientChannel channel)
    {
        // Basic Auth
        string authString = _username + ":" + _password;
        // The Basic value is Base64 of UTF-8 "username:password". For example, "a" and "b" give
        // "a:b", which encodes to "YTpi". A colon inside the username cannot be told apart from
        // the separator.
        string base64 = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(authString));

        System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty;
        // Reuse the HTTP property if the channel or another inspector already attached one.
        // Otherwise headers set there would be lost, and Add would fail on a duplicate property
        // name.
        if (request.Properties.ContainsKey(System.ServiceModel.Channels.HttpRequestMessageProperty.Name))
        {
            httpRequestProperty = (System.ServiceModel.Channels.HttpRequestMessageProperty)request.Properties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name];
        }
        else
        {
            httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
            request.Properties.Add(System.ServiceModel.Channels.HttpRequestMessageProperty.Name, httpRequestProperty);
        }

        // The indexer replaces any existing value, so a resent message carries one Authorization
        // and one APPKEY header, not duplicates.
        httpRequestProperty.Headers["Authorization"] = "Basic " + base64;
        httpRequestProperty.Headers["APPKEY"] = _appKey;

        // The correlation state is not used, because AfterReceiveReply does nothing.
        return null!;
    }
}
