/*
 * Regenerates one article's static HTML page. The article row supplies its category ids and the
 * template file named in the current PC or mobile column, and the site row supplies the template
 * folder. The parsed template is then written to the static file path for that id.
 */
using AldaRaSub;
using FennoNor;
using System.Data;
using TalraRa;
using TalraRa.BeltedorModel;
using TalraRa.PrivaNix;

namespace BrimeRix.BeltedorParse
{
    public partial class BeltedorPublicSub
    {
        /// <summary>
        /// 静态生成：网站开启静态生成时，重新生成一篇信息的静态页（如评论审核后评论数有变化）。
        /// The page is the article's own template (CallalorPcMb/CallalorSjMb of the article row) in the template folder of
        /// the current site row, parsed by BeltedorToHtml.Templable and written to BeltedorGetFun.BeltedorGetJtFileName.
        /// </summary>
        /// <param name="Did">信息编号</param>
        public void BeltedorJtwz(string Did, GetBeltedor Gh)
        {
            int id = AldaRaFun.AldaRaGetNum(Did);
            // Nothing is written when static generation is off or when Did yields a number of zero
            // or less.
            if (!Gh._boolDonforsitehtml || id <= 0)
            {
                return;
            }
            // The PC directory is stored back on Gh, so later users of the same Gh also see it.
            if (string.IsNullOrWhiteSpace(Gh.BeltedorGetPcSjDir))
            {
                Gh.BeltedorGetPcSjDir = AllVar.SysGetPcDir;
            }
            string dir = Gh.BeltedorGetPcSjDir;
            // dir is used as a column name in both queries, so the article's template and the
            // site's template folder follow the same PC or mobile choice.
            using (DataTable dt = AldaRaData.GetDataTable("select CallalorLmh,CallalorDlb,CallalorLb," + dir + " from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=@p0", id))
            {
                if (dt.Rows.Count == 0)
                {
                    return;
                }
                BeltedorEnGlobalRequset Hegr = new BeltedorEnGlobalRequset();
                Hegr.Dyj = AldaRaFun.AldaRaGetNum(dt.Rows[0]["CallalorLmh"]);
                Hegr.Dej = AldaRaFun.AldaRaGetNum(dt.Rows[0]["CallalorDlb"]);
                Hegr.Dsj = AldaRaFun.AldaRaGetNum(dt.Rows[0]["CallalorLb"]);
                Hegr.Did = id;
                string folder = AldaRaData.GetFieldValue("select CallalorWj from " + AllVar.SjkQz() + "CallalorXtmb where CallalorId=(select " + dir + " from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser=@p0 and CallalorYydh=@p1)", "CallalorWj", AllVar.WxUser, Gh.BeltedorNowLanguageCode);
                string html = new BeltedorToHtml().Templable(AldaRaFile.AldaRaGetFileContent(Gh.GhCallalorBeltedor.CallalorSsMl + folder + AldaRaFun.AldaRaObjectToString(dt.Rows[0][dir])), Hegr, Gh);
                AldaRaFile.AldaRaCreateTxtFile(BeltedorGetFun.BeltedorGetJtFileName(id.ToString(), Gh), html);
            }
        }
    }
}
