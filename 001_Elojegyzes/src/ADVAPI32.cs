using System.Security.Cryptography;
using System.Text;

namespace Elojegyzes
{
    /// <summary>
    /// Document encryption in the manner of the Windows CryptoAPI (advapi32): the key text is hashed
    /// with MD5 and the hash is the RC4 key of the stream cipher. Texts are code page 1250.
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
            return Rc4(data ?? [], DeriveKey(key));
        }

        public static string Decrypt(byte[] data, string key)
        {
            if (data == null || data.Length == 0)
                return "";
            return Encoding.GetEncoding(1250).GetString(Rc4(data, DeriveKey(key)));
        }

        private static byte[] DeriveKey(string key)
        {
            return MD5.HashData(Encoding.GetEncoding(1250).GetBytes(key ?? ""));
        }

        private static byte[] Rc4(byte[] data, byte[] key)
        {
            byte[] s = new byte[256];
            for (int i = 0; i < 256; i++)
                s[i] = (byte)i;
            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + s[i] + key[i % key.Length]) & 0xFF;
                (s[i], s[j]) = (s[j], s[i]);
            }
            byte[] result = new byte[data.Length];
            for (int n = 0, i = 0, j = 0; n < data.Length; n++)
            {
                i = (i + 1) & 0xFF;
                j = (j + s[i]) & 0xFF;
                (s[i], s[j]) = (s[j], s[i]);
                result[n] = (byte)(data[n] ^ s[(s[i] + s[j]) & 0xFF]);
            }
            return result;
        }
    }
}
