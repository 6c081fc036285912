/*
 * Loads data for one micro-event page into two public objects that the calling page reads
 * afterwards. SetActiveValue reads the event row from CallalorHdfb into FHdfb. It turns a relative
 * main picture path into an absolute one using the site root from GetBeltedor, and builds a QQ map
 * marker link from the stored location. SetSignInValue reads one attendee's sign-up record into
 * FHdbm. That record comes from a separate table for each event and is found by WeChat id or by
 * AsId. The two methods don't depend on each other, so they can be called in either order.
 */
using System;
using System.Data;
using System.Web;
using AldaRa.AppCode.AppStruct;
using AldaRa.AppCode.AppSys;
using FennoNor;
using TalraRa;
using AldaRaSub;

namespace AldaRa.AppCode.AppWhd
{
    /// <summary>
    /// 微活动基本信息
    /// </summary>
    public class BeltedorWhdBasic
    {
        /// <summary>
        /// 活动基本信息实体
        /// </summary>
        public FieldCallalorHdfb FHdfb = new FieldCallalorHdfb();
        /// <summary>
        /// 报名签到信息实体
        /// </summary>
        public FieldCallalorHdfbSign FHdbm = new FieldCallalorHdfbSign();
        /// <summary>
        /// 设置活动基本信息
        /// </summary>
        /// <param name="Amid">活动ID</param>
        public void SetActiveValue(string Amid)
        {
            //得到域名设置
            var VarRoot=new GetBeltedor();
            // The "y" setting is loaded first because CallalorSsMl from it is used below to turn a
            // relative main picture path into an absolute one.
            VarRoot.SetValue("y");

            // The event id is converted with AldaRaGetNum before it is put into the query, so it
            // is joined in as a number.
            string Mysql = "select * from " + AllVar.SjkQz() + "CallalorHdfb where Amid=" + AldaRaFun.AldaRaGetNum(Amid);
            using (DataTable Dt = AldaRaData.GetDataTable(Mysql))
            {
                // FHdfb is not cleared before this check. When no row matches, its fields keep
                // whatever they held and FunHistoryBack is called instead.
                if (Dt.Rows.Count > 0)
                {
                    // Only the first row is read. Each column goes through AldaRaObjectToString,
                    // and each name must match a CallalorHdfb column.
                    DataRow Dr = Dt.Rows[0];
                    FHdfb.AmName = AldaRaFun.AldaRaObjectToString(Dr["AmName"]);
                    FHdfb.AmBack = AldaRaFun.AldaRaObjectToString(Dr["AmBack"]);
                    FHdfb.AmMusic = AldaRaFun.AldaRaObjectToString(Dr["AmMusic"]);
                    FHdfb.AmPrizes = AldaRaFun.AldaRaObjectToString(Dr["AmPrizes"]);
                    FHdfb.AmStr = AldaRaFun.AldaRaObjectToString(Dr["AmStr"]);
                    FHdfb.AmEnd = AldaRaFun.AldaRaObjectToString(Dr["AmEnd"]);
                    FHdfb.AmOutline = AldaRaFun.AldaRaObjectToString(Dr["AmOutline"]);
                    FHdfb.AmDemo = AldaRaFun.AldaRaObjectToString(Dr["AmDemo"]);
                    FHdfb.AmCode = AldaRaFun.AldaRaObjectToString(Dr["AmCode"]);
                    FHdfb.AmMost = AldaRaFun.AldaRaObjectToString(Dr["AmMost"]);
                    FHdfb.AmSigns = AldaRaFun.AldaRaObjectToString(Dr["AmSigns"]);
                    FHdfb.AmOverman = AldaRaFun.AldaRaObjectToString(Dr["AmOverman"]);
                    FHdfb.AmOverYn = AldaRaFun.AldaRaObjectToString(Dr["AmOverYn"]);
                    FHdfb.AmState = AldaRaFun.AldaRaObjectToString(Dr["AmState"]);
                    FHdfb.AmYn = AldaRaFun.AldaRaObjectToString(Dr["AmYn"]);
                    FHdfb.AmTicket = AldaRaFun.AldaRaObjectToString(Dr["AmTicket"]);
                    FHdfb.AmEwm = AldaRaFun.AldaRaObjectToString(Dr["AmEwm"]);
                    FHdfb.AmIvalid = AldaRaFun.AldaRaObjectToString(Dr["AmIvalid"]);
                    FHdfb.AmMainPic = AldaRaFun.AldaRaObjectToString(Dr["AmMainPic"]);
                    //判断地址如果非http开头的则加上域名/换成绝对地址
                    if(!FHdfb.AmMainPic.Trim().ToLower().StartsWith("http://") && !FHdfb.AmMainPic.Trim().ToLower().StartsWith("https://"))
                    {
                        FHdfb.AmMainPic = VarRoot.CallalorSsMl + FHdfb.AmMainPic;
                    }
                    // Unlike AmMainPic, this picture path is kept as stored, without the root
                    // prefix.
                    FHdfb.AmWechatPic = AldaRaFun.AldaRaObjectToString(Dr["AmWechatPic"]);

                    FHdfb.AmInTicket = AldaRaFun.AldaRaObjectToString(Dr["AmInTicket"]);
                    FHdfb.AmInEwm = AldaRaFun.AldaRaObjectToString(Dr["AmInEwm"]);
                    FHdfb.AmInTime = AldaRaFun.AldaRaObjectToString(Dr["AmInTime"]);
                    FHdfb.AmOutTicket = AldaRaFun.AldaRaObjectToString(Dr["AmOutTicket"]);
                    FHdfb.AmOutEwm = AldaRaFun.AldaRaObjectToString(Dr["AmOutEwm"]);
                    FHdfb.AmOutTime = AldaRaFun.AldaRaObjectToString(Dr["AmOutTime"]);
                    FHdfb.AmLottery = AldaRaFun.AldaRaObjectToString(Dr["AmLottery"]);
                    FHdfb.AmAddr = AldaRaFun.AldaRaObjectToString(Dr["AmAddr"]);
                    FHdfb.AmLoc = AldaRaFun.AldaRaObjectToString(Dr["AmLoc"]);
                    // The link is built from AmLoc, AmName and AmAddr, so it must stay below the
                    // three lines that set them. The values are inserted as they are. For example,
                    // AmLoc "39.9,116.4" gives "marker=coord:39.9,116.4;title:...".
                    FHdfb.AmQqMapUrl = "https://apis.map.qq.com/uri/v1/marker?marker=coord:" + FHdfb.AmLoc + ";title:" + FHdfb.AmName + ";addr:" + FHdfb.AmAddr + "&referer=myapp";
                    FHdfb.AmMoney = AldaRaFun.AldaRaObjectToString(Dr["AmMoney"]);
                    FHdfb.AmSignOver = AldaRaFun.AldaRaObjectToString(Dr["AmSignOver"]);
                    FHdfb.AmType = AldaRaFun.AldaRaObjectToString(Dr["AmType"]);
                    FHdfb.AmGiftYn = AldaRaFun.AldaRaObjectToString(Dr["AmGiftYn"]);
                    FHdfb.AmGiftEwm = AldaRaFun.AldaRaObjectToString(Dr["AmGiftEwm"]);
                    FHdfb.AmGiftTicket = AldaRaFun.AldaRaObjectToString(Dr["AmGiftTicket"]);

                    //以下是报名签到的开关
                    FHdfb.AmStrIsSignUp = AldaRaFun.AldaRaObjectToString(Dr["AmStrIsSignUp"]);
                    // These are the sign-up, sign-in, sign-out, lottery and list switches, with
                    // the location limits and address for sign-in and sign-out, copied as text.
                    FHdfb.AmStrIsSignIn = AldaRaFun.AldaRaObjectToString(Dr["AmStrIsSignIn"]);
                    FHdfb.AmIsSignIn = AldaRaFun.AldaRaObjectToString(Dr["AmIsSignIn"]);
                    FHdfb.AmIsSignOut = AldaRaFun.AldaRaObjectToString(Dr["AmIsSignOut"]);
                    FHdfb.AmIsLottery = AldaRaFun.AldaRaObjectToString(Dr["AmIsLottery"]);
                    FHdfb.AmIsList = AldaRaFun.AldaRaObjectToString(Dr["AmIsList"]);
                    FHdfb.AmSignInLoc = AldaRaFun.AldaRaObjectToString(Dr["AmSignInLoc"]);
                    FHdfb.AmSignInLimit = AldaRaFun.AldaRaObjectToString(Dr["AmSignInLimit"]);
                    FHdfb.AmSignInAddr = AldaRaFun.AldaRaObjectToString(Dr["AmSignInAddr"]);
                    FHdfb.AmSignOutLoc = AldaRaFun.AldaRaObjectToString(Dr["AmSignOutLoc"]);
                    FHdfb.AmSignOutLimit = AldaRaFun.AldaRaObjectToString(Dr["AmSignOutLimit"]);
                    FHdfb.AmSignOutAddr = AldaRaFun.AldaRaObjectToString(Dr["AmSignOutAddr"]);
                    FHdfb.AmSignField = AldaRaFun.AldaRaObjectToString(Dr["AmSignField"]);
                }
                else
                {
                    // The message passed is 活动数据不存在. FHdfb is left as it was before the call.
                    AldaRaFun.FunHistoryBack("活动数据不存在！");
                }
            }
        }
        /// <summary>
        /// 报名签到信息
        /// </summary>
        /// <param name="Amid">活动ID</param>
        /// <param name="Wxh">微信号</param>
        /// <param name="AsId">报名AsId</param>
        public void SetSignInValue(string Amid, string Wxh = "", string AsId = "0")
        {
            // The parameters are value copies, so AsId being overwritten below never reaches the
            // caller.
            string mysql = string.Empty;
            // Each event has its own sign-up table, named from the numeric event id. For example,
            // event 12 uses the prefix + "CallalorHdfb12Sign".
            string ChatTable = AllVar.SjkQz() + "CallalorHdfb" + AldaRaFun.AldaRaGetNum(Amid) + "Sign";
            // The lookup runs only for a positive AsId or a trimmed WeChat id longer than 8
            // characters. With the defaults, SetSignInValue("12") has Wxh "" and AsId "0", so no
            // query runs and FHdbm is left exactly as it was.
            if (AldaRaFun.AldaRaGetNum(AsId) > 0 || Wxh.Trim().Length > 8)
            {
                mysql = "select * from " + ChatTable;
                // The WeChat id takes precedence when both are given, and AsId is then ignored.
                // The length test uses the trimmed id, but the untrimmed Wxh goes into the query
                // with each quote doubled so it stays inside the SQL string literal.
                if (Wxh.Trim().Length > 8)
                {
                    mysql += " where WechatId='" + Wxh.Replace("'", "''") + "'";
                }
                else if (AldaRaFun.AldaRaGetNum(AsId) > 0)
                {
                    // This branch is reached only when the WeChat id is too short, because the
                    // outer test guarantees that one of the two keys is usable.
                    mysql += " where AsId=" + AldaRaFun.AldaRaGetNum(AsId);
                }
                using (DataTable CallalorTable = AldaRaData.GetDataTable(mysql))
                {
                    if (CallalorTable.Rows.Count > 0)
                    {
                        // Only the first matching row is read.
                        DataRow Dr = CallalorTable.Rows[0];
                        // AsId is replaced by the row's value, so FHdbm.AsId holds the stored id
                        // even when the record was found by WeChat id.
                        AsId = AldaRaFun.AldaRaObjectToString(Dr["AsId"]);
                        FHdbm.AsId = AldaRaFun.AldaRaGetNum(AsId);
                        FHdbm.WechatId = AldaRaFun.AldaRaObjectToString(Dr["WechatId"]);
                        FHdbm.AsName = AldaRaFun.AldaRaObjectToString(Dr["AsName"]);
                        FHdbm.AsHead = AldaRaFun.AldaRaObjectToString(Dr["AsHead"]);
                        FHdbm.AsMobile = AldaRaFun.AldaRaObjectToString(Dr["AsMobile"]);
                        FHdbm.AsPrize = AldaRaFun.AldaRaObjectToString(Dr["AsPrize"]);
                        FHdbm.AsGetTime = AldaRaFun.AldaRaObjectToString(Dr["AsGetTime"]);
                        FHdbm.AsAccTime = AldaRaFun.AldaRaObjectToString(Dr["AsAccTime"]);
                        FHdbm.AsOverYn = AldaRaFun.AldaRaObjectToString(Dr["AsOverYn"]);
                        FHdbm.AsSignOver = AldaRaFun.AldaRaObjectToString(Dr["AsSignOver"]);
                        FHdbm.AmSignIn = AldaRaFun.AldaRaObjectToString(Dr["AmSignIn"]);
                        FHdbm.AmSignInLoc = AldaRaFun.AldaRaObjectToString(Dr["AmSignInLoc"]);
                        FHdbm.AmSignOut = AldaRaFun.AldaRaObjectToString(Dr["AmSignOut"]);
                        FHdbm.AmSignOutLoc = AldaRaFun.AldaRaObjectToString(Dr["AmSignOutLoc"]);
                        FHdbm.AmSignTime = AldaRaFun.AldaRaObjectToString(Dr["AmSignTime"]);
                        FHdbm.AmSignLoc = AldaRaFun.AldaRaObjectToString(Dr["AmSignLoc"]);
                        FHdbm.OrderId = AldaRaFun.AldaRaObjectToString(Dr["OrderId"]);
                        FHdbm.AmGiftTime = AldaRaFun.AldaRaObjectToString(Dr["AmGiftTime"]);
                        FHdbm.AmGiftLoc = AldaRaFun.AldaRaObjectToString(Dr["AmGiftLoc"]);

                        // These are the company and certificate fields.
                        FHdbm.AsCompany = AldaRaFun.AldaRaObjectToString(Dr["AsCompany"]);
                        FHdbm.AsCertificate = AldaRaFun.AldaRaObjectToString(Dr["AsCertificate"]);
                    }
                    else
                    {
                        // When no record matches, every field is reset and AsId becomes 0. Callers
                        // can therefore test FHdbm.AsId > 0 to tell a found record from a missing
                        // one after a lookup has run.
                        AsId = "";
                        FHdbm.AsId = 0;
                        FHdbm.WechatId = "";
                        FHdbm.AsName = "";
                        FHdbm.AsHead = "";
                        FHdbm.AsMobile = "";
                        FHdbm.AsPrize = "";
                        FHdbm.AsGetTime = "";
                        FHdbm.AsAccTime = "";
                        FHdbm.AsOverYn = "";
                        FHdbm.AsSignOver = "";
                        FHdbm.AmSignIn = "";
                        FHdbm.AmSignInLoc = "";
                        FHdbm.AmSignOut = "";
                        FHdbm.AmSignOutLoc = "";
                        FHdbm.AmSignTime = "";
                        FHdbm.AmSignLoc = "";
                        FHdbm.OrderId = "";
                        FHdbm.AmGiftTime = "";
                        FHdbm.AmGiftLoc = "";
                        FHdbm.AsCompany = "";
                        FHdbm.AsCertificate = "";
                    }
                }
            }
        }
    }
}
