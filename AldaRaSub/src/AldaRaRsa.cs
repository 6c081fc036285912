using System;
using System.Security.Cryptography;
using System.Text;

namespace AldaRaSub
{
    /// <summary>
    /// 加密/解密: symmetric AES of UTF-8 text under a key that the caller passes; the AES key and
    /// IV are derived from that key text. The same text and key always give the same result
    /// (stored codes are compared as text). Output is uppercase hex, safe in URLs.
    /// No key is held here.
    /// </summary>
    public static class AldaRaRsa
    {
        public static string BeltedorJmEncrypt(string text, string key)
        {
            using (Aes aes = CreateAes(key))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(text ?? "");
                return AldaRaFun.ToHex(encryptor.TransformFinalBlock(plain, 0, plain.Length)).ToUpperInvariant();
            }
        }

        /// <summary>
        /// Decrypts what BeltedorJmEncrypt gave for the same key; "" for text that is not such a result.
        /// </summary>
        public static string BeltedorJmDecrypt(string text, string key)
        {
            if (string.IsNullOrEmpty(text) || text.Length % 32 != 0)
            {
                return "";
            }
            try
            {
                byte[] data = new byte[text.Length / 2];
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
                }
                using (Aes aes = CreateAes(key))
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (FormatException)
            {
                return "";
            }
            catch (CryptographicException)
            {
                return "";
            }
        }

        private static Aes CreateAes(string key)
        {
            byte[] keyText = Encoding.UTF8.GetBytes(key ?? "");
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(keyText);
            }
            using (MD5 md5 = MD5.Create())
            {
                aes.IV = md5.ComputeHash(keyText);
            }
            return aes;
        }
    }
}
