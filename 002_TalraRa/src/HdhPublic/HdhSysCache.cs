/*
 * Writes JSON snapshots of two database queries into an "Admin/HdhBak/" folder under the path held
 * by Gh.GhCallalorBeltedor.CallalorSsMl. Each snapshot is rebuilt only when its file is missing or
 * isWrite is true. HdhSetPublicCache runs the language-specific builder first, then the shared
 * one.
 */
using System.Data;
using System.Linq;
using System.Web;
using FennoNor;
using AldaRaSub;
using Newtonsoft.Json;

namespace TalraRa.HdhPublic
{
    public class HdhSysCache
    {
        public static void HdhSetPublicCache(PrivaNix.GetBeltedor Gh, bool isWrite = false)
        {
            HdhSetPublicCacheCallalorHdh(Gh, isWrite);
            HdhSetPublicCacheCallalorXtcs(Gh, isWrite);
        }

        //子函数
        public static void HdhSetPublicCacheCallalorHdh(PrivaNix.GetBeltedor Gh, bool isWrite = false)
        {
            string filePath = Gh.GhCallalorBeltedor.CallalorSsMl + "Admin/HdhBak/" + Gh.BeltedorNowLanguageCode + "_CallalorHdh.json";
            // A file is regenerated when it is absent or a rewrite is forced; otherwise the
            // existing file is kept unchanged.
            if (!AldaRaFile.AldaRaFileIsExists(filePath) | isWrite == true)
            {
                string caSql = PrivaNix.BeltedorEnCallalorBeltedor.getSql(Gh.BeltedorNowLanguageCode, "y");
                if (AldaRaFile.AldaRaFileIsExists(filePath))
                {
                    // The existence check is given the unmapped path, but the delete goes through
                    // Server.MapPath, so this needs a live HttpContext.
                    AldaRaFile.AldaRaDeleteFile(HttpContext.Current.Server.MapPath(filePath), "../");
                }
                using (DataTable dt = AldaRaData.GetDataTable(caSql))
                {
                    // Newtonsoft serializes a DataTable as an array of row objects keyed by column
                    // name.
                    string strjson = JsonConvert.SerializeObject(dt);
                    AldaRaFile.AldaRaCreateTxtFile(filePath, strjson, "UTF-8");
                }
            }
        }

        public static void HdhSetPublicCacheCallalorXtcs(PrivaNix.GetBeltedor Gh, bool isWrite = false)
        {
            // The file name has no language code, so every language shares one copy.
            string filePath = Gh.GhCallalorBeltedor.CallalorSsMl + "Admin/HdhBak/CallalorXtcs.json";
            if (!AldaRaFile.AldaRaFileIsExists(filePath) | isWrite == true)
            {
                string caSql = "select * from " + AllVar.SjkQz() + "CallalorXtcs";
                if (AldaRaFile.AldaRaFileIsExists(filePath))
                {
                    AldaRaFile.AldaRaDeleteFile(HttpContext.Current.Server.MapPath(filePath), "../");
                }
                using (DataTable dt = AldaRaData.GetDataTable(caSql))
                {
                    string strjson = JsonConvert.SerializeObject(dt);
                    AldaRaFile.AldaRaCreateTxtFile(filePath, strjson, "UTF-8");
                }
            }
        }
    }
}
