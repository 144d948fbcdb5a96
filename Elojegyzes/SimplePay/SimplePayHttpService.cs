/*
 * Sends a signed JSON POST and returns the raw body, the response's Signature header and whether
 * the status code was successful. The signature itself is not checked here. The HttpClient comes
 * from the caller and is reused for every request.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace Elojegyzes.SimplePay;

public class SimplePayHttpService
{
    private readonly HttpClient _httpClient;

    public SimplePayHttpService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<SimplePayResponse> PostAsync(string url, object data, string signature)
    {
        // The body is serialized again from the object with the same camelCase options the caller
        // used when signing, so the two serializations must stay in step or the sent bytes differ
        // from the signed ones.
        var json = JsonSerializer.Serialize(data, new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase
        });

        var request = new HttpRequestMessage(HttpMethod.Post, url)
        {
            Content = new StringContent(json, Encoding.UTF8, "application/json")
        };

        request.Headers.Add("Signature", signature);
        request.Headers.Add("Accept-Language", "en");

        // A non-success status does not throw; it only sets IsSuccess to false, and the body is
        // still read.
        var response = await _httpClient.SendAsync(request);
        var content = await response.Content.ReadAsStringAsync();

        // Header érték kinyerése (egyben)
        var responseSignature = response.Headers
            .FirstOrDefault(h => h.Key.Equals("Signature", StringComparison.OrdinalIgnoreCase))
            .Value?
            .FirstOrDefault();

        // Signature is null when the response has no Signature header.
        return new SimplePayResponse
        {
            Content = content,
            Signature = responseSignature,
            IsSuccess = response.IsSuccessStatusCode
        };
    }
}

public class SimplePayResponse
{
    public string? Content { get; set; }
    public string? Signature { get; set; }
    public bool IsSuccess { get; set; }
}
