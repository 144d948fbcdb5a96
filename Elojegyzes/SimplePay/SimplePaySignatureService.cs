/*
 * Produces and checks Base64 HMAC-SHA384 signatures over UTF-8 text and makes random salt strings,
 * holding no state between calls.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Elojegyzes.SimplePay;

public class SimplePaySignatureService
{
    public string GenerateSignature(string secretKey, string data)
    {
        // Whitespace around the configured key is trimmed and does not become part of the key.
        using var hmac = new HMACSHA384(Encoding.UTF8.GetBytes(secretKey.Trim()));
        var hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(data));
        return Convert.ToBase64String(hash);
    }

    public bool VerifySignature(string secretKey, string data, string providedSignature)
    {
        var calculated = GenerateSignature(secretKey, data);
        // Ordinal comparison, so any difference in case or padding fails.
        return string.Equals(calculated, providedSignature, StringComparison.Ordinal);
    }

    public string GenerateSalt(int length = 32)
    {
        using var rng = RandomNumberGenerator.Create();
        var bytes = new byte[length];
        rng.GetBytes(bytes);
        // For example, 32 random bytes give 44 Base64 characters, of which the first 32 are kept.
        return Convert.ToBase64String(bytes)[..length];
    }
}
