/*
 * Expands template labels into final HTML. Parsing passes the text through a fixed chain of label
 * processors from four objects, and each stage's output is the next stage's input. Because the
 * order is fixed, a stage only sees labels that were present or emitted before it runs. That is
 * why HdhEmailSendOk runs Parsing twice. HdhGetFileContentReplaceLabel reads a template file and
 * runs a single Parsing pass over it.
 */
using BrimeRix.BeltedorParse;
using TalraRa.PrivaNix;
using AldaRaSub;

namespace BrimeRix.HdhShare
{
    public class HdhParseHtml
    {
        /// <summary>
        /// 获取模板内容 并处理好标签
        /// </summary>
        public static string HdhGetFileContentReplaceLabel(string HdhFileName, BeltedorEnGlobalRequset Hegr,GetBeltedor Gh)
        {
            // One Parsing pass over the file text; labels produced by late stages are left
            // unexpanded.
            return Parsing(AldaRaFile.AldaRaGetFileContent(HdhFileName), Hegr, Gh);
        }

        /// <summary>
        /// 处理标签
        /// </summary>
        public static string Parsing(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // New processor objects are created on each call, so this class keeps no state between
            // calls.
            BeltedorToLabel htl = new BeltedorToLabel();
            FentaToLabel memlb = new FentaToLabel();
            BeltedorLabelSpecial hspe = new BeltedorLabelSpecial();
            QuameNo.BeltedorMode.BeltedorWechatLabel hwc = new QuameNo.BeltedorMode.BeltedorWechatLabel();
            // The first stage sees the raw template, before any other label has been expanded.
            CallalorLr = htl.GarleVexTemplateWj(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexModuel(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexDoChangeAll(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexfixedif(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexAdvert(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexPosition(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexSiteTitle(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexMenuInfo(CallalorLr, Hegr, Gh);
            CallalorLr = htl.BeltedorWebsiteLanguage(CallalorLr, Hegr, Gh);//网站语言标签
            CallalorLr = htl.GarleVexMainMenu(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexMenuList(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexAdvertBt(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexTextAds(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexSmallTitle(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexBigTitle(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexContentTitle(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexOrderCount(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexCataLog(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexSingleMenu(CallalorLr, Hegr, Gh);

            CallalorLr = htl.GarleVexPageNoOne(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexContent(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexDisplay(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexProGoodsNorms(CallalorLr, Hegr, Gh);


            CallalorLr = htl.GarleVexPhotoAlbum(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexBigVideo(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexMoreVideo(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexListVideo(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexRemarkDetail(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexKeyWord(CallalorLr, Hegr, Gh);

            CallalorLr = htl.GarleVexProdetail(CallalorLr, Hegr, Gh);

            CallalorLr = htl.GarleVexComment(CallalorLr, Hegr, Gh);

            CallalorLr = htl.GarleVexLength(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexLeftStr(CallalorLr, Hegr, Gh);
            // The member-list, member-page and send-email labels come from FentaToLabel, the same
            // class HdhEmailSendOk uses to fill member fields.
            CallalorLr = memlb.GarleVexMemList(CallalorLr, Hegr, Gh);
            CallalorLr = memlb.GarleVexMemPage(CallalorLr, Hegr, Gh);
            CallalorLr = memlb.GarleVexSendEmail(CallalorLr, Hegr, Gh);

            CallalorLr = htl.GarleVexTagList(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexParameter(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexParameterCount(CallalorLr, Hegr, Gh);
            // The AldaRaSpecial stages run after the tag and parameter labels and see their
            // expanded output.
            CallalorLr = hspe.AldaRaSpecialCategory(CallalorLr, Hegr, Gh);
            CallalorLr = hspe.AldaRaSpecialCategorySub(CallalorLr, Hegr, Gh);
            CallalorLr = hspe.AldaRaSpecialcontent(CallalorLr, Hegr, Gh);
            CallalorLr = hspe.AldaRaSpecialdisplay(CallalorLr, Hegr, Gh);
            CallalorLr = hspe.AldaRaSpecialattribute(CallalorLr, Hegr, Gh);


            // BeltedorPubPublicPage and the wechat share label run near the end, after the content
            // and member stages.
            CallalorLr = htl.BeltedorPubPublicPage(CallalorLr, Hegr, Gh);
            CallalorLr = hwc.GarleVexAppShare(CallalorLr, Hegr, Gh);



            // The loop and conditional stages run last, so they act on text that every other stage
            // has already expanded; moving them earlier would hide later-expanded content from
            // them.
            CallalorLr = htl.GarleVexFor(CallalorLr, Hegr, Gh);
            CallalorLr = htl.GarleVexif(CallalorLr, Hegr, Gh);
            return CallalorLr;
        }
    }

}
