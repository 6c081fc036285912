/*
 * Declares two interfaces made only of string-returning methods, and every method has the same
 * parameter list: a string CallalorLr, a BeltedorEnGlobalRequset and a GetBeltedor, in that order.
 * IBeltedorSpecial holds the five AldaRaSpecial methods and IBeltedorToLabel holds the GarleVex
 * methods plus BeltedorPubPublicPage. No bodies are given here, so the file fixes only the shape
 * an implementing class must offer. Because all methods share one shape, a caller can hand the
 * same argument trio to any of them and always get a string back.
 */
using TalraRa.PrivaNix;

using AldaRaSub;
using FennoNor;

namespace TalraRa.BeltedorInterface
{
    /// <summary>
    /// 说 明
    ///@AldaRaSpecialCategory(CallalorLr,Hegr,Gh)
    ///专用分类接口文件,获取某一个分类的中文名称，
    ///在前台模板的应用方法{专用分类:CallalorLr名称=CallalorLr的值译名@Sid,Desc}
    ///例如:{专用分类:CallalorLr名称=新闻@1,1}
    ///如果使用此标签的话，请把分类字符保存到DonforLr自定义字段当中
    ///新闻，会以获取分类保存为1的标题
    ///</summary>
    public interface IBeltedorSpecial
    {
        /// <summary>
        /// The tag example in the summary above belongs to AldaRaSpecialCategory. The other four
        /// methods of this interface take the same three arguments in the same order.
        /// </summary>
        string AldaRaSpecialCategory(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string AldaRaSpecialCategorySub(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string AldaRaSpecialcontent(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string AldaRaSpecialdisplay(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string AldaRaSpecialattribute(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
    }
    /// <summary>
    /// IBeltedorToLabel is a contract separate from IBeltedorSpecial, so a class may implement
    /// either one or both. A class that implements this one must supply all 37 methods listed below
    /// before it compiles.
    /// </summary>
    public interface IBeltedorToLabel
    {
        string GarleVexDoChangeAll(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexTemplateWj(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexModuel(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexAdvertBt(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexTextAds(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexContentTitle(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexSmallTitle(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexBigTitle(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexOrderCount(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        /// <summary>
        /// The casing is irregular, as in GarleVexfixedif and GarleVexif next to GarleVexFor. An
        /// implementing method must match each spelling exactly, because C# binds interface members
        /// by their exact, case-sensitive name.
        /// </summary>
        string GarleVexfixedif(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexif(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexFor(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexAdvert(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexProdetail(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexPosition(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexSiteTitle(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexMainMenu(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexPhotoAlbum(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);

        /// <summary>
        /// From here on the methods are split into blank-line groups. The split has no effect on
        /// the contract, and each method keeps the same three-argument signature.
        /// </summary>
        string GarleVexPageNoOne(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexKeyWord(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexMenuList(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexProGoodsNorms(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string GarleVexListVideo(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);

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
        /// BeltedorPubPublicPage is the only method in this interface without the GarleVex prefix.
        /// Its parameters and string return match all the others.
        /// </summary>
        string BeltedorPubPublicPage(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
    }
}
