/*
 * Declares a set of operations that all take the same three arguments, a string, the global
 * request object and a GetBeltedor context, and return a string. No behaviour is defined here.
 * Every implementing class must supply a body for each member with exactly this shape. Callers
 * holding only the interface can then invoke any of them the same way.
 */
using TalraRa.PrivaNix;

namespace TalraRa.BeltedorInterface
{
    public interface IBeltedorToLabel
    {
        /// <summary>
        /// Because all members share one signature, the compiler cannot catch a caller that invokes
        /// the wrong member; only the member name tells them apart.
        /// </summary>
        string GarleVexDoChangeAll(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexTemplateWj(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexModuel(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexAdvertBt(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexTextAds(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexContentTitle(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexSmallTitle(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexBigTitle(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexOrderCount(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexfixedif(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexif(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexFor(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexAdvert(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexProdetail(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexPosition(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexSiteTitle(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexMenuInfo(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexMainMenu(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexPhotoAlbum(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexPageNoOne(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexKeyWord(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexMenuList(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexProGoodsNorms(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexListVideo(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexRemarkDetail(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexContent(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexBigVideo(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexMoreVideo(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexDisplay(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexCataLog(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexComment(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexSingleMenu(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexLeftStr(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexLength(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexContentListLabel(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexTagList(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexParameter(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexParameterCount(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        /// <summary>
        /// These last two members drop the GarleVex prefix but keep the same parameter list and
        /// string result.
        /// </summary>
        string BeltedorPubPublicPage(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        /// <summary>
        /// This member names its request parameter Hgr, where every other member uses Hegr. A
        /// caller passing named arguments through the interface must write Hgr here.
        /// </summary>
        string BeltedorWebsiteLanguage(string CallalorLr, BeltedorEnGlobalRequset Hgr, GetBeltedor Gh);
    }
}
