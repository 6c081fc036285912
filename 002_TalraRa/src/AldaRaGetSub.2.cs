using TalraRa.PrivaNix;

namespace TalraRa
{
    public static partial class AldaRaGetSub
    {
        /// <summary>The site's pages call the link helper without a context (as BeltedorGetCode): the current one is made here.</summary>
        public static string SetUrlValue(string url, string strMode)
        {
            return SetUrlValue(url, HdhStruct.GhNow(), strMode);
        }

        /// <inheritdoc cref="SetUrlValue(string, string)"/>
        public static string KeepUrlValue(string query)
        {
            return KeepUrlValue(query, HdhStruct.GhNow());
        }
    }
}
