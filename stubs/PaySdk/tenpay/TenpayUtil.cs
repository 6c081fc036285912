// Stand-in for the Tenpay SDK (billing is not rebuilt): small helpers the pay pages call.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using PaySdk;

namespace tenpay
{
    public class TenpayUtil
    {
        /// <summary>A string of random digits of the given length.</summary>
        public static string BuildRandomStr(int length)
        {
            var bytes = new byte[Math.Max(length, 0)];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(bytes);
            var sb = new StringBuilder(bytes.Length);
            foreach (byte b in bytes) sb.Append((char)('0' + b % 10));
            return sb.ToString();
        }

        public static string UrlEncode(string instr, string charset)
        {
            return instr == null ? "" : HttpUtility.UrlEncode(instr, PayCore.GetEncoding(charset));
        }
    }

    public class MD5Util
    {
        /// <summary>Upper-case hex MD5 of the text's bytes in the charset.</summary>
        public static string GetMD5(string encypStr, string charset)
        {
            return PayCore.Md5Hex(encypStr, charset).ToUpper();
        }
    }
}
