using System.Security.Cryptography;
using System.Text;

namespace Elojegyzes
{
    /// <summary>
    /// Hash and symmetric encryption helpers: SHA-512 of a password (lower-case hex, like
    /// LoginService's SHA-256), and AES encryption of a text with a key (the secret editor).
    /// </summary>
    public class Crypt
    {
        public static string Sha512(string text)
        {
            byte[] bytes = SHA512.HashData(Encoding.UTF8.GetBytes(text ?? ""));
            return Convert.ToHexString(bytes).ToLowerInvariant();
        }

        /// <summary>
        /// AES-256-CBC with a key derived from the key text (SHA-256) and a random IV; the result is
        /// Base64 of IV + cipher text.
        /// </summary>
        public string Encrypt(string text, string key)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            using Aes aes = Aes.Create();
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key ?? ""));
            aes.GenerateIV();
            byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
            return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
        }

        /// <summary>
        /// Reverses <see cref="Encrypt"/>; returns "" for an empty input and the error text when the
        /// input is not a valid cipher text for the key.
        /// </summary>
        public string Decrypt(string text, string key)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            try
            {
                byte[] all = Convert.FromBase64String(text);
                using Aes aes = Aes.Create();
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key ?? ""));
                byte[] iv = all.Take(16).ToArray();
                byte[] plain = aes.DecryptCbc(all.Skip(16).ToArray(), iv);
                return Encoding.UTF8.GetString(plain);
            }
            catch (Exception ex) when (ex is FormatException || ex is CryptographicException || ex is ArgumentException)
            {
                return "Hibás titkosított szöveg vagy kulcs.";
            }
        }
    }
}
