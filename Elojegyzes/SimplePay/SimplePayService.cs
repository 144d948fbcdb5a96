/*
 * Starts a payment transaction. It picks the merchant id and secret key by currency and fills
 * Merchant, Salt and SdkVersion on the request. It signs the request's camelCase JSON through
 * SimplePaySignatureService and posts it via SimplePayHttpService to the configured API's
 * /v2/start path. The response signature is checked before deserializing. The request is mutated
 * before serialization because those fields belong to the signed body, and every failure surfaces
 * as an exception.
 */
using System;
using System.Collections.Generic;
using Elojegyzes.Models.Payment;
using Microsoft.Extensions.Logging;
using System.Text.Json;
using System.Threading.Tasks;

namespace Elojegyzes.SimplePay;

public class SimplePayService
{
    private readonly SimplePayConfig _config;
    private readonly SimplePaySignatureService _signatureService;
    private readonly SimplePayHttpService _httpService;
    private readonly ILogger<SimplePayService> _logger;

    public SimplePayService(
        SimplePayConfig config,
        SimplePaySignatureService signatureService,
        SimplePayHttpService httpService,
        ILogger<SimplePayService> logger)
    {
        _config = config;
        _signatureService = signatureService;
        _httpService = httpService;
        _logger = logger;
    }

    public async Task<SimplePayStartResponse> StartTransactionAsync(SimplePayStartRequest request)
    {
        // An unsupported currency throws ArgumentException here, before anything is sent; a null
        // currency fails on ToUpperInvariant.
        var merchantKey = GetMerchantKey(request.Currency);
        request.Merchant = GetMerchantId(request.Currency);
        // A fresh salt on each call makes two otherwise identical requests carry different
        // signatures.
        request.Salt = _signatureService.GenerateSalt();
        request.SdkVersion = "SimplePay_ASP.NET_SDK_1.0";

        // Serialize to raw JSON (NOT URL encoded)
        var json = JsonSerializer.Serialize(request, new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase
        });

        // The signature covers exactly this json string.
        var signature = _signatureService.GenerateSignature(merchantKey, json);

        var url = _config.GetApiUrl() + "/v2/start";
        var response = await _httpService.PostAsync(url, request, signature);

        // Verify signature
        if (!_signatureService.VerifySignature(merchantKey, response.Content, response.Signature))
        {
            // Also thrown when the Signature header is missing, because null never equals the
            // computed Base64 string; the check runs whatever IsSuccess says.
            throw new InvalidOperationException("Invalid response signature");
        }
        SimplePayStartResponse? result;
        try
        {
            // Default options are used, so JSON names must match the property names in exact case.
            result = JsonSerializer.Deserialize<SimplePayStartResponse>(response.Content);
        }
        catch (JsonException ex)
        {
            _logger.LogError(ex, "Failed to deserialize response: {Content}", response.Content);

            // Log as dictionary for debugging
            var dict = JsonSerializer.Deserialize<Dictionary<string, object>>(response.Content);
            // The body is parsed again as a dictionary only to list its top-level keys in the
            // message; the original JsonException is kept as the inner exception.
            throw new InvalidOperationException($"Deserialization failed. Response keys: {string.Join(", ", dict!.Keys)}", ex);
        }

        _logger.LogInformation("Transaction started: {TransactionId}", result.transactionId);
        return result;
    }
    private string GetMerchantId(string currency)
    {
        // Case-insensitive by upper-casing, so "usd" selects USD_MERCHANT.
        return currency.ToUpperInvariant() switch
        {
            "HUF" => _config.HUF_MERCHANT,
            "EUR" => _config.EUR_MERCHANT,
            "USD" => _config.USD_MERCHANT,
            _ => throw new ArgumentException($"Unsupported currency: {currency}")
        };
    }

    /// <summary>
    /// Must map the same currencies as GetMerchantId so the key pairs with the merchant id.
    /// </summary>
    private string GetMerchantKey(string currency)
    {
        return currency.ToUpperInvariant() switch
        {
            "HUF" => _config.HUF_SECRET_KEY,
            "EUR" => _config.EUR_SECRET_KEY,
            "USD" => _config.USD_SECRET_KEY,
            _ => throw new ArgumentException($"Unsupported currency: {currency}")
        };
    }
}
