// Stand-in for the EESZT agent: the one-time codes of the users' hardware and mobile tokens
// (RFC 6238 TOTP: HMAC-SHA1, 30-second steps, 6 digits, base32 secrets).
using System.Security.Cryptography;

namespace Elojegyzes.EesztStandIn;

public static class Totp
{
    public static string Code(string base32Secret, DateTime utc)
    {
        long step = new DateTimeOffset(utc, TimeSpan.Zero).ToUnixTimeSeconds() / 30;
        byte[] counter = BitConverter.GetBytes(step);
        if (BitConverter.IsLittleEndian) Array.Reverse(counter);
        byte[] hash = HMACSHA1.HashData(Base32(base32Secret), counter);
        int offset = hash[^1] & 0x0f;
        int binary = ((hash[offset] & 0x7f) << 24) | (hash[offset + 1] << 16) | (hash[offset + 2] << 8) | hash[offset + 3];
        return (binary % 1_000_000).ToString("D6");
    }

    /// <summary>The code is right for the current step or the one before or after (clock drift).</summary>
    public static bool Check(string base32Secret, string code, DateTime utc) =>
        !string.IsNullOrEmpty(base32Secret) && !string.IsNullOrWhiteSpace(code)
        && new[] { -30, 0, 30 }.Any(s => Code(base32Secret, utc.AddSeconds(s)) == code.Trim());

    static byte[] Base32(string s)
    {
        const string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";
        var bytes = new List<byte>();
        int buffer = 0, bits = 0;
        foreach (char c in s.ToUpperInvariant().Where(c => c != '=' && c != ' '))
        {
            int v = alphabet.IndexOf(c);
            if (v < 0) throw new FormatException("not base32: " + c);
            buffer = (buffer << 5) | v;
            bits += 5;
            if (bits >= 8)
            {
                bits -= 8;
                bytes.Add((byte)(buffer >> bits));
                buffer &= (1 << bits) - 1;
            }
        }
        return bytes.ToArray();
    }
}
