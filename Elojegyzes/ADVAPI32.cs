using System.Security.Cryptography;
using System.Text;

namespace Elojegyzes
{
    /// <summary>
    /// Encryption of stored documents: AES-256-CBC with a key derived from the key text (SHA-256)
    /// and an IV written in front of the cipher text. The IV is derived from the key and the text
    /// (HMAC-SHA256), so the same text gives the same bytes: UserService.SetAvbPwd hashes these
    /// bytes and compares the hash with the stored one. Texts are code page 1250.
    /// The keys the callers pass are placeholders in the code.
    /// </summary>
    public static class ADVAPI32
    {
        static ADVAPI32()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public static byte[] Encrypt(byte[] data, string key)
        {
            using Aes aes = CreateAes(key);
            aes.IV = HMACSHA256.HashData(aes.Key, data ?? [])[..16];
            return aes.IV.Concat(aes.EncryptCbc(data ?? [], aes.IV)).ToArray();
        }

        public static string Decrypt(byte[] data, string key)
        {
            if (data == null || data.Length == 0)
                return "";
            using Aes aes = CreateAes(key);
            return Encoding.GetEncoding(1250).GetString(aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
        }

        private static Aes CreateAes(string key)
        {
            Aes aes = Aes.Create();
            aes.Key = SHA256.HashData(Encoding.GetEncoding(1250).GetBytes(key ?? ""));
            return aes;
        }
    }
}
