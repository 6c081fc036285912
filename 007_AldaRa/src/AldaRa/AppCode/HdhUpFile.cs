using AldaRaSub;
using TalraRa;

namespace AldaRa.AppCode
{
    /// <summary>
    /// Upload helpers of the admin pages. Folders come as the admin folder sees them
    /// (BeltedorUpWj.UpWj_Djml "../" + "upfiles/image/"), which is mapped onto the site root;
    /// the returned path keeps that prefix, the callers strip it.
    /// </summary>
    public static class HdhUpFile
    {
        /// <summary>Saves the posted file of the form field; "" when none was sent (required = 1 makes it obligatory).</summary>
        public static string upfileadd(string field, string dir, string exts, float maxSize, int required = 0)
        {
            return AldaRaFile.AldaRaUpNewFile(field, dir, exts, maxSize, HdhStruct.GhNow().GhCallalorBeltedor.CallalorSsMl, required, BeltedorUpWj.UpWj_Djml);
        }

        /// <summary>Saves base64 picture data (a cropped upload) as fileName.ext (the name of the picture it replaces, when fileName is that picture's path); a stored path comes back unchanged.</summary>
        public static string Base64ToImage(string data, string dir, string fileName, string ext)
        {
            return AldaRaFile.AldaRaBase64ToImage(data, dir, System.IO.Path.GetFileNameWithoutExtension(fileName), ext, BeltedorUpWj.UpWj_Djml);
        }
    }
}
