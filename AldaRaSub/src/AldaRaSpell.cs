// AldaRaSpell: pinyin initials of Chinese text. The common characters (GB2312 level 1) are
// stored in pinyin order, so the initial comes from the character's GB2312 code. A full
// syllable table is not served by any package; ChsString2Spell is a plain stand-in that
// spells each character by its initial (see the README).
using System;
using System.Text;

namespace AldaRaSub
{
    public static class AldaRaSpell
    {
        // First GB2312 code of each initial, A … Z (no I, U, V), and the end of level 1.
        private static readonly int[] HeadCodes = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52980, 53689, 54481, 55290 };
        private const string HeadLetters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        /// <summary>
        /// Uppercase pinyin initial of the first character; a Latin letter gives itself in
        /// uppercase, any other character is returned as it is, "" for empty text.
        /// </summary>
        public static string GetHeadOfSingleChs(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "";
            }
            return Head(value[0]).ToString();
        }

        /// <summary>
        /// The text spelled by initials in lowercase: Chinese characters by their pinyin initial,
        /// Latin letters and digits as they are; anything else is left out.
        /// </summary>
        public static string ChsString2Spell(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value ?? "")
            {
                char head = Head(c);
                if ((head >= 'A' && head <= 'Z') || (head >= '0' && head <= '9'))
                {
                    sb.Append(char.ToLowerInvariant(head));
                }
            }
            return sb.ToString();
        }

        private static char Head(char c)
        {
            if (c < 128)
            {
                return char.ToUpperInvariant(c);
            }
            byte[] bytes;
            try
            {
                bytes = Encoding.GetEncoding("gb2312").GetBytes(c.ToString());
            }
            catch (ArgumentException)
            {
                return c;
            }
            if (bytes.Length != 2)
            {
                return c;
            }
            int code = bytes[0] * 256 + bytes[1];
            for (int i = 0; i < HeadLetters.Length; i++)
            {
                if (code >= HeadCodes[i] && code < HeadCodes[i + 1])
                {
                    return HeadLetters[i];
                }
            }
            return c;
        }
    }
}
