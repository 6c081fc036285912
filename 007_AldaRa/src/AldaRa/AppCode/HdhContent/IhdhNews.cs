/*
 * Declares the news operations an implementer must supply, each returning its result as a string.
 * Apart from NewsPlayVideo, which takes a single id, every method takes the same two strings,
 * CallalorAllCs then CallalorKenbest. Only NewsList lets callers omit the second one.
 */
using System.Web;
using System.Security;
using System.Security.Cryptography;
using System.Transactions;
using System.Xml.XPath;
using System.Web.SessionState;
using System.Web.Services.Protocols;
using System.Web.UI;
using System.Drawing.Imaging;

using Newtonsoft.Json;

namespace AldaRa.AppCode.HdhContent
{
    /// <summary>
    /// Because this interface is internal, it can be implemented and called only from within the
    /// same assembly.
    /// </summary>
    internal interface IhdhNews
    {
        //---@doit播放新闻视频
        string NewsPlayVideo(string CallalorId);

        //---@doit获取新闻列表
        string NewsList(string CallalorAllCs, string CallalorKenbest = "");

        //----@doit获取更多评论
        string MoreRemark(string CallalorAllCs, string CallalorKenbest);

        //----@doit一键操作
        string DoAllChoice(string CallalorAllCs, string CallalorKenbest);

        //----@doit页面刷新局部数据
        string NewsListState(string CallalorAllCs, string CallalorKenbest);

        //---@doit新闻稿件图片编辑
        string NewsPicAddModi(string CallalorAllCs, string CallalorKenbest);

        //----@doit新闻图库
        string NewsPhotoesCenter(string CallalorAllCs, string CallalorKenbest);
    }

 }
