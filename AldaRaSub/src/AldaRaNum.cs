namespace AldaRaSub
{
    /// <summary>
    /// 数字与长度。
    /// </summary>
    public class AldaRaNum
    {
        /// <summary>
        /// Byte length with every character above 255 counted as 2 (menu names have a byte limit).
        /// </summary>
        public int AldaRaGetByteLen(string value)
        {
            return AldaRaFun.AldaRaGetCharLength(value);
        }
    }
}
