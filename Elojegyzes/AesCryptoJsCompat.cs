/*
 * Decrypts and produces text in the salted OpenSSL layout that CryptoJS AES emits: the ASCII
 * marker "Salted__", an 8-byte salt, then the ciphertext, all base64 encoded. Both directions
 * derive a 32-byte AES key and a 16-byte IV from the passphrase and salt through EvpBytesToKey,
 * then run AES-CBC with PKCS7 padding. A passphrase of "-" skips the cipher entirely and returns
 * "-". Decryption also evicts a per-session memory-cache entry first. DecryptAesBase64 is a
 * separate path that takes the key and IV as literal UTF-8 strings with no salt or derivation.
 */
using Microsoft.Extensions.Caching.Memory;
using System.Security.Cryptography;
using System.Text;

public static class AesCryptoJsCompat
{
    /// <summary>
    /// Builds the cache key by prefixing the session id, so session "abc" maps to "CryptKey_abc";
    /// DecryptFromCryptoJs removes exactly this key.
    /// </summary>
    public static string CacheKeyFor(string sessionId) => "CryptKey_" + sessionId;


    public static string DecryptFromCryptoJs(string cipherTextBase64, string passphrase, string sessionId, IMemoryCache memoryCache)
    {
        if (passphrase == "-")
        {
            return "-";
        }
        // The entry is removed before any parsing, so it is gone even when the base64 or format
        // checks below throw.
        memoryCache.Remove(CacheKeyFor(sessionId));

        // 1. CryptoJS-ből jövő string → base64 normalizálás
        cipherTextBase64 = cipherTextBase64
            .Trim()
            .Replace(" ", "")
            .Replace("\n", "")
            .Replace("\r", "");

        // 2. Base64 → bytes
        byte[] cipherBytes = Convert.FromBase64String(cipherTextBase64);

        // 3. Elvárjuk, hogy "Salted__" prefix legyen
        var prefix = Encoding.ASCII.GetString(cipherBytes, 0, 8);
        // The first eight bytes must spell the marker; input shorter than eight bytes makes
        // GetString throw before this comparison is reached.
        if (prefix != "Salted__")
        {
            throw new ArgumentException("Nem CryptoJS/OpenSSL formátumú titkosított szöveg!");
        }

        // 4. Salt és ciphertext szétválasztás
        byte[] salt = cipherBytes.Skip(8).Take(8).ToArray();
        // Everything after the 8-byte marker and the 8-byte salt is ciphertext.
        byte[] cipher = cipherBytes.Skip(16).ToArray();

        // 5. Key + IV levezetés OpenSSL EVP_BytesToKey logikával (MD5, 1 iter)
        byte[] derived = EvpBytesToKey(Encoding.UTF8.GetBytes(passphrase), salt, 32, 16);
        // The 48 derived bytes split as 32 for the key (AES-256) and the next 16 for the CBC IV.
        byte[] key = derived.Take(32).ToArray();
        byte[] iv = derived.Skip(32).Take(16).ToArray();

        // 6. AES-CBC decrypt
        using Aes aes = Aes.Create();
        aes.Key = key;
        aes.IV = iv;
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;

        using var decryptor = aes.CreateDecryptor();
        using var ms = new MemoryStream(cipher);
        using var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);
        using var sr = new StreamReader(cs, Encoding.UTF8);
        // ReadToEnd pulls the whole plaintext through the decryptor as UTF-8; a wrong passphrase
        // typically fails at the PKCS7 padding check with a CryptographicException.
        return sr.ReadToEnd();
    }

    /// <summary>
    /// The key string's UTF-8 bytes are the AES key itself, so they must be 16, 24 or 32 bytes
    /// long, and the IV string must encode to exactly 16 bytes, or the property setters throw.
    /// </summary>
    public static string DecryptAesBase64(string base64, string key, string iv = "1234567890123456")
    {
        byte[] cipherBytes = Convert.FromBase64String(base64);
        byte[] keyBytes = Encoding.UTF8.GetBytes(key);
        byte[] ivBytes = Encoding.UTF8.GetBytes(iv);

        using var aes = Aes.Create();
        aes.Key = keyBytes;
        aes.IV = ivBytes;
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;

        using var decryptor = aes.CreateDecryptor();
        using var ms = new MemoryStream(cipherBytes);
        using var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);
        using var sr = new StreamReader(cs, Encoding.UTF8);
        return sr.ReadToEnd();
    }
    #region Akadály

    // EvpBytesToKey: OpenSSL-kompatibilis deriválás
    private static byte[] EvpBytesToKey(byte[] password, byte[] salt, int keyLen, int ivLen)
    {
        var combined = new List<byte>();
        byte[] block = Array.Empty<byte>();

        // Each round appends one 16-byte MD5 digest; for 32 + 16 = 48 bytes the loop runs three
        // times (16, 32, 48) and stops.
        while (combined.Count < keyLen + ivLen)
        {
            using var md5 = MD5.Create();
            // Every round hashes the previous digest, then the password, then the salt; in the
            // first round the previous digest is empty.
            md5.TransformBlock(block, 0, block.Length, block, 0);
            md5.TransformBlock(password, 0, password.Length, password, 0);
            md5.TransformFinalBlock(salt, 0, salt.Length);
            // The digest is read only after TransformFinalBlock and is chained into the next
            // round.
            block = md5.Hash!;
            combined.AddRange(block);
        }

        // Trims any surplus beyond the requested length; a 48-byte request produces no surplus.
        return combined.Take(keyLen + ivLen).ToArray();
    }
    #endregion
    /// <summary>
    /// CryptoJS AES-compatible encryption.
    /// - Uses OpenSSL EVP_BytesToKey (MD5) to derive Key+IV
    /// - AES-256-CBC, PKCS7 padding
    /// - Output format: "Salted__" + 8-byte salt + ciphertext, base64 encoded
    /// 
    /// HTML részlet:
    /// var passphrase = '-'; // "-" nem titkosít
    /// if (passphrase == '-'.trim()) {
    ///         console.log("Nem titkosítunk.");
    /// } else {
    ///     payload.data = CryptoJS.AES.encrypt(JSON.stringify(payload.data), passphrase).toString();
    ///     console.log("Titkosítva (CryptoJS AES-compatible).");
    ///     console.log(payload.data);
    /// }
    /// </summary>
    public static string EncryptToCryptoJs(string plainText, string passphrase)
    {
        // Same "-" sentinel as decryption, so the pair round-trips "-" without touching the
        // cipher.
        if (passphrase == "-")
        {
            return "-";
        }
        // 1. Generate random 8 byte salt (OpenSSL uses 8 bytes)
        byte[] salt = new byte[8];
        using (var rng = RandomNumberGenerator.Create())
        {
            // A fresh random salt on every call gives different key, IV and output for the same
            // plaintext and passphrase.
            rng.GetBytes(salt);
        }
        // 2. Derive key + IV via OpenSSL EVP_BytesToKey approach (MD5 based)
        byte[] derived = EvpBytesToKey(Encoding.UTF8.GetBytes(passphrase), salt, 32, 16);
        byte[] key = derived.Take(32).ToArray();
        byte[] iv = derived.Skip(32).Take(16).ToArray();
        // 3. Encrypt with AES-CBC and PKCS7 padding
        using Aes aes = Aes.Create();
        aes.Key = key;
        aes.IV = iv;
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        using var encryptor = aes.CreateEncryptor();
        using var ms = new MemoryStream();
        using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
        {
            byte[] inBytes = Encoding.UTF8.GetBytes(plainText);
            cs.Write(inBytes, 0, inBytes.Length);
            cs.FlushFinalBlock();
        }
        byte[] cipher = ms.ToArray();
        // 4. Build CryptoJS/OpenSSL format: "Salted__" + salt + cipher
        byte[] saltedHeader = Encoding.ASCII.GetBytes("Salted__");
        // The first 16 bytes hold the 8-byte marker and the 8-byte salt, with the ciphertext
        // placed after them.
        byte[] outBytes = new byte[16 + cipher.Length];
        Buffer.BlockCopy(saltedHeader, 0, outBytes, 0, 8);
        Buffer.BlockCopy(salt, 0, outBytes, 8, 8);
        Buffer.BlockCopy(cipher, 0, outBytes, 16, cipher.Length);

        string base64 = Convert.ToBase64String(outBytes);
        base64 = base64.Replace('+', '-').Replace('/', '_').TrimEnd('=');
        return base64;
    }
}
