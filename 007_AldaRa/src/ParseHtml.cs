/*
 * Renders a page template by passing its text through a fixed chain of label processors. Each step
 * takes the previous step's output and returns the text with its own tags replaced. Values from
 * the request object Hegr are copied to strings once and handed to the processors that take the
 * ten-string signature; the others receive Hegr, and Gh where needed, directly. Template inclusion
 * and modules run first, so later steps also see included text. The for and if processors run
 * last. Moving a step changes which tags exist when each processor searches for them.
 */
using System.Web;
using TalraRa;
using TalraRa.PrivaNix;
using FennoNor;
using AldaRaSub;
using AldaRa.AppCode;
using AldaRa.AppCode.ParseLabel;
using BeltedorLabelSpecial = BrimeRix.BeltedorParse.BeltedorLabelSpecial;

public static class ParseHtml
{
    /// <summary>
    /// Returns the fully processed text. CallalorLr is replaced by each step's result in turn.
    /// </summary>
    public static string Parsing(string CallalorLr, BeltedorEnGlobalRequset Hegr)
    {
        // These ten strings are passed, in the same order, to every ten-argument processor.
        string Dyj = "";	//一级ID
        string Dej = "";	//二级ID
        string Dsj = "";	//三级ID
        string Did = "";	//显示ID
        string Dym = "";	//当前页
        string Dzj = "";	//增加
        string Dlr = "";	//走向
        string BeltedorGjc = "";	//关键词
        string Space = "";	//空间
        //首先实例化对象
        BeltedorToLabel Dt = new BeltedorToLabel();
        // Labels the site's own BeltedorToLabel lacks are read by the label engine of BrimeRix with the request's Hegr and a site context.
        GetBeltedor Gh = HdhStruct.GhNow();
        BrimeRix.BeltedorParse.BeltedorToLabel Bt = new BrimeRix.BeltedorParse.BeltedorToLabel();
        // The member list and member page methods read the current page from the request URL
        // rather than from Dym. They run after the comment and string-cut labels.
        FentaToLabel MemLabel = new FentaToLabel();
        BeltedorLabelSpecial LabelSpecial = new BeltedorLabelSpecial();
        //获取数据
        Dyj = Hegr.Dyj.ToString();
        Dej = Hegr.Dej.ToString();
        Dsj = Hegr.Dsj.ToString();
        Did = Hegr.Did.ToString();
        Dym = Hegr.Dym.ToString();
        Dzj = Hegr.Dzj.ToString();
        Dlr = Hegr.Dlr.ToString();
        Hegr.Get.ToString();
        BeltedorGjc = Hegr.CallalorGjc;
        Space = Hegr.Space;
        //-----正式开始
        CallalorLr = Dt.GarleVexTemplateWj(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//引入模板
        // Modules are expanded before the common labels, so those labels also reach module
        // content.
        CallalorLr = Dt.GarleVexModuel(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//处理模块

        //处理公用标签   （包括系统的页面变量，系统参数，采编调用，开始、结束语录,广告，关键字，底部信息栏，一般图片)

        CallalorLr = Dt.GarleVexDoChangeAll(CallalorLr, Hegr);//处理公用标签
        //固定标签
        CallalorLr = Dt.GarleVexfixedif(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//固定标签

        //处理单期广告
        CallalorLr = Dt.GarleVexAdvert(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//单期广告


        //导航条中的位置标签
        CallalorLr = Dt.GarleVexPosition(CallalorLr, Hegr);//位置导航

        CallalorLr = Dt.GarleVexSiteTitle(CallalorLr, Hegr);
        //主菜单标签
        CallalorLr = Dt.GarleVexMainMenu(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//主菜单

        //菜单列表标签
        CallalorLr = Dt.GarleVexMenuList(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//菜单列表

        //批量广告标签
        CallalorLr = Dt.GarleVexAdvertBt(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//批量广告


        //文本广告标签
        CallalorLr = Bt.GarleVexTextAds(CallalorLr, Hegr, Gh);//文本广告

        //小标题
        CallalorLr = Bt.GarleVexSmallTitle(CallalorLr, Hegr, Gh);//小标题
        //原大标题
        CallalorLr = Bt.GarleVexBigTitle(CallalorLr, Hegr, Gh);
        //内容页随便标题
        CallalorLr = Bt.GarleVexContentTitle(CallalorLr, Hegr, Gh);//原来的内容页标题小程序编号标签


        //调用统计标签
        CallalorLr = Bt.GarleVexOrderCount(CallalorLr, Hegr, Gh);//点击与下载统计

        //处理单页文章标签
        //*********栏目列表页面单页文章标签**************//
        //处理目录列表{garlevex:catalog语录标签}
        CallalorLr = Bt.GarleVexCataLog(CallalorLr, Hegr, Gh);//语录标签
        //处理适合单页的栏目列表标签
        CallalorLr = Bt.GarleVexSingleMenu(CallalorLr, Hegr, Gh);//适合单页的栏目列表标签
        //*********栏目列表页面单页文章标签**************//


        //处理文章分页列表页面单页类标签

        //处理文章标签
        //获取第一个分页
        CallalorLr = Dt.GarleVexPageNoOne(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//获取第一个分页
        //显示文章
        CallalorLr = Dt.GarleVexContent(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);
        //阅读标签
        CallalorLr = Dt.GarleVexDisplay(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//文章数据调用标签



        //*****实物标签*****//
        //规格参数
        CallalorLr = Dt.GarleVexProGoodsNorms(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//规格参数

        //图片相册
        CallalorLr = Dt.GarleVexPhotoAlbum(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//图片相册

        //视频大图片
        CallalorLr = Dt.GarleVexBigVideo(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//视频大图片

        //视频列表备注
        CallalorLr = Dt.GarleVexMoreVideo(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//视频列表备注


        //视频列表
        CallalorLr = Dt.GarleVexListVideo(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//视频列表

        //关键词列表
        CallalorLr = Dt.GarleVexKeyWord(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//关键词列表
        //详情标签
        CallalorLr = Dt.GarleVexProdetail(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//详情标签

        //分页评论
        CallalorLr = Bt.GarleVexComment(CallalorLr, Hegr, Gh);//评论标签
        //下单数量
        CallalorLr = Bt.GarleVexLength(CallalorLr, Hegr, Gh);//显示列表里总数
        //截取字符串方法
        CallalorLr = Bt.GarleVexLeftStr(CallalorLr, Hegr, Gh);

        //*******会员标签*********//
        //会员列表
        CallalorLr = MemLabel.GarleVexMemList(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//会员列表
        //会员分页列表
        CallalorLr = MemLabel.GarleVexMemPage(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//会员分页列表
        //发送邮箱标签
        CallalorLr = MemLabel.GarleVexSendEmail(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);


        //********标签集合*******//
        //标签集合
        CallalorLr = Dt.GarleVexTagList(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//标签集合
        //参数获取实物字段
        CallalorLr = Dt.GarleVexParameter(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//参数获取实物字段
        //参数获取
        CallalorLr = Dt.GarleVexParameterCount(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//参数获取

        //LabelSpecial处理
        CallalorLr = LabelSpecial.AldaRaSpecialCategory(CallalorLr, Hegr, Gh);
        // The special labels run after the member and tag-list labels, and before public page
        // handling.
        CallalorLr = LabelSpecial.AldaRaSpecialcontent(CallalorLr, Hegr, Gh);
        CallalorLr = LabelSpecial.AldaRaSpecialdisplay(CallalorLr, Hegr, Gh);
        CallalorLr = LabelSpecial.AldaRaSpecialattribute(CallalorLr, Hegr, Gh);
        // Takes Hegr directly, like GarleVexDoChangeAll.
        CallalorLr = Dt.BeltedorPubPublicPage(CallalorLr, Hegr);


        //******系统默认标签******//
        //分享
        CallalorLr = Dt.GarleVexAppShare(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);
        // The loop and condition labels run last, after every other tag has been replaced in the
        // text.
        CallalorLr = Dt.GarleVexFor(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//Foreach循环函数

        //if判断
        CallalorLr = Dt.GarleVexif(CallalorLr, Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, BeltedorGjc, Space);//if判断
        return CallalorLr;

    }


}
