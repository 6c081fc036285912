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

            // The id is forced through FunGetNum before it is placed in the SQL, so the query text
            // only ever holds a number.
            string Mysql = "select * from " + BeltedorAllVar.SjkQz() + "CallalorHdfb where Amid=" + AldaRaFun.FunGetNum(Amid);
            using (DataTable Dt = AldaRaData.GetDataTable(Mysql))
            {
                // With no row, the user is sent back with a message, and FHdfb keeps whatever
                // values it already had.
                if (Dt.Rows.Count > 0)
                {
                    DataRow Dr = Dt.Rows[0];
                    FHdfb.AmName = AldaRaFun.FunToString(Dr["AmName"]);
                    FHdfb.AmBack = AldaRaFun.FunToString(Dr["AmBack"]);
                    FHdfb.AmMusic = AldaRaFun.FunToString(Dr["AmMusic"]);
                    FHdfb.AmPrizes = AldaRaFun.FunToString(Dr["AmPrizes"]);
                    FHdfb.AmStr = AldaRaFun.FunToString(Dr["AmStr"]);
                    FHdfb.AmEnd = AldaRaFun.FunToString(Dr["AmEnd"]);
                    FHdfb.AmOutline = AldaRaFun.FunToString(Dr["AmOutline"]);
                    FHdfb.AmDemo = AldaRaFun.FunToString(Dr["AmDemo"]);
                    FHdfb.AmCode = AldaRaFun.FunToString(Dr["AmCode"]);
                    FHdfb.AmMost = AldaRaFun.FunToString(Dr["AmMost"]);
                    FHdfb.AmSigns = AldaRaFun.FunToString(Dr["AmSigns"]);
                    FHdfb.AmOverman = AldaRaFun.FunToString(Dr["AmOverman"]);
                    FHdfb.AmOverYn = AldaRaFun.FunToString(Dr["AmOverYn"]);
                    FHdfb.AmState = AldaRaFun.FunToString(Dr["AmState"]);
                    FHdfb.AmYn = AldaRaFun.FunToString(Dr["AmYn"]);
                    FHdfb.AmTicket = AldaRaFun.FunToString(Dr["AmTicket"]);
                    FHdfb.AmEwm = AldaRaFun.FunToString(Dr["AmEwm"]);
                    FHdfb.AmIvalid = AldaRaFun.FunToString(Dr["AmIvalid"]);
                    FHdfb.AmMainPic = AldaRaFun.FunToString(Dr["AmMainPic"]);
                    //判断地址如果非http开头的则加上域名/换成绝对地址
                    if(!FHdfb.AmMainPic.Trim().ToLower().StartsWith("http://") && !FHdfb.AmMainPic.Trim().ToLower().StartsWith("https://"))
                    {
                        FHdfb.AmMainPic = VarRoot.CallalorSsMl + FHdfb.AmMainPic;
                    }
                    FHdfb.AmWechatPic = AldaRaFun.FunToString(Dr["AmWechatPic"]);

                    FHdfb.AmInTicket = AldaRaFun.FunToString(Dr["AmInTicket"]);
                    FHdfb.AmInEwm = AldaRaFun.FunToString(Dr["AmInEwm"]);
                    FHdfb.AmInTime = AldaRaFun.FunToString(Dr["AmInTime"]);
                    FHdfb.AmOutTicket = AldaRaFun.FunToString(Dr["AmOutTicket"]);
                    FHdfb.AmOutEwm = AldaRaFun.FunToString(Dr["AmOutEwm"]);
                    FHdfb.AmOutTime = AldaRaFun.FunToString(Dr["AmOutTime"]);
                    FHdfb.AmLottery = AldaRaFun.FunToString(Dr["AmLottery"]);
                    FHdfb.AmAddr = AldaRaFun.FunToString(Dr["AmAddr"]);
                    FHdfb.AmLoc = AldaRaFun.FunToString(Dr["AmLoc"]);
                    // The map link is built from AmLoc, AmName and AmAddr as they were just read,
                    // so those three must be filled before this line. The values are joined into
                    // the URL without any encoding.
                    FHdfb.AmQqMapUrl = "https://apis.map.qq.com/uri/v1/marker?marker=coord:" + FHdfb.AmLoc + ";title:" + FHdfb.AmName + ";addr:" + FHdfb.AmAddr + "&referer=myapp";
                    FHdfb.AmMoney = AldaRaFun.FunToString(Dr["AmMoney"]);
                    FHdfb.AmSignOver = AldaRaFun.FunToString(Dr["AmSignOver"]);
                    FHdfb.AmType = AldaRaFun.FunToString(Dr["AmType"]);
                    FHdfb.AmGiftYn = AldaRaFun.FunToString(Dr["AmGiftYn"]);
                    FHdfb.AmGiftEwm = AldaRaFun.FunToString(Dr["AmGiftEwm"]);
                    FHdfb.AmGiftTicket = AldaRaFun.FunToString(Dr["AmGiftTicket"]);

                    //以下是报名签到的开关
                    FHdfb.AmStrIsSignUp = AldaRaFun.FunToString(Dr["AmStrIsSignUp"]);
                    FHdfb.AmStrIsSignIn = AldaRaFun.FunToString(Dr["AmStrIsSignIn"]);
                    FHdfb.AmIsSignIn = AldaRaFun.FunToString(Dr["AmIsSignIn"]);
                    FHdfb.AmIsSignOut = AldaRaFun.FunToString(Dr["AmIsSignOut"]);
                    FHdfb.AmIsLottery = AldaRaFun.FunToString(Dr["AmIsLottery"]);
                    FHdfb.AmIsList = AldaRaFun.FunToString(Dr["AmIsList"]);
                    FHdfb.AmSignInLoc = AldaRaFun.FunToString(Dr["AmSignInLoc"]);
                    FHdfb.AmSignInLimit = AldaRaFun.FunToString(Dr["AmSignInLimit"]);
                    FHdfb.AmSignInAddr = AldaRaFun.FunToString(Dr["AmSignInAddr"]);
                    FHdfb.AmSignOutLoc = AldaRaFun.FunToString(Dr["AmSignOutLoc"]);
                    FHdfb.AmSignOutLimit = AldaRaFun.FunToString(Dr["AmSignOutLimit"]);
                    FHdfb.AmSignOutAddr = AldaRaFun.FunToString(Dr["AmSignOutAddr"]);
                    FHdfb.AmSignField = AldaRaFun.FunToString(Dr["AmSignField"]);
                }
                else
                {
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
            string mysql = string.Empty;
            // Each event has its own sign-up table, named from the numeric event id. For example,
            // event 12 uses the prefix + "CallalorHdfb12Sign".
            string ChatTable = BeltedorAllVar.SjkQz() + "CallalorHdfb" + AldaRaFun.FunGetNum(Amid) + "Sign";
            // Nothing is queried unless there is a positive AsId or a WeChat id longer than 8
            // characters. Otherwise FHdbm is left as it was.
            if (AldaRaFun.FunGetNum(AsId) > 0 || Wxh.Trim().Length > 8)
            {
                mysql = "select * from " + ChatTable;
                // The WeChat id takes priority over AsId when both are given. Single quotes are
                // doubled so the value stays inside the SQL string literal.
                if (Wxh.Trim().Length > 8)
                {
                    mysql += " where WechatId='" + Wxh.Replace("'", "''") + "'";
                }
                else if (AldaRaFun.FunGetNum(AsId) > 0)
                {
                    mysql += " where AsId=" + AldaRaFun.FunGetNum(AsId);
                }
                using (DataTable CallalorTable = AldaRaData.GetDataTable(mysql))
                {
                    if (CallalorTable.Rows.Count > 0)
                    {
                        DataRow Dr = CallalorTable.Rows[0];
                        // AsId is replaced with the stored value from the row, so FHdbm.AsId is
                        // correct even when the lookup was by WeChat id.
                        AsId = AldaRaFun.FunToString(Dr["AsId"]);
                        FHdbm.AsId = AldaRaFun.FunGetNum(AsId);
                        FHdbm.WechatId = AldaRaFun.FunToString(Dr["WechatId"]);
                        FHdbm.AsName = AldaRaFun.FunToString(Dr["AsName"]);
                        FHdbm.AsHead = AldaRaFun.FunToString(Dr["AsHead"]);
                        FHdbm.AsMobile = AldaRaFun.FunToString(Dr["AsMobile"]);
                        FHdbm.AsPrize = AldaRaFun.FunToString(Dr["AsPrize"]);
                        FHdbm.AsGetTime = AldaRaFun.FunToString(Dr["AsGetTime"]);
                        FHdbm.AsAccTime = AldaRaFun.FunToString(Dr["AsAccTime"]);
                        FHdbm.AsOverYn = AldaRaFun.FunToString(Dr["AsOverYn"]);
                        FHdbm.AsSignOver = AldaRaFun.FunToString(Dr["AsSignOver"]);
                        FHdbm.AmSignIn = AldaRaFun.FunToString(Dr["AmSignIn"]);
                        FHdbm.AmSignInLoc = AldaRaFun.FunToString(Dr["AmSignInLoc"]);
                        FHdbm.AmSignOut = AldaRaFun.FunToString(Dr["AmSignOut"]);
                        FHdbm.AmSignOutLoc = AldaRaFun.FunToString(Dr["AmSignOutLoc"]);
                        FHdbm.AmSignTime = AldaRaFun.FunToString(Dr["AmSignTime"]);
                        FHdbm.AmSignLoc = AldaRaFun.FunToString(Dr["AmSignLoc"]);
                        FHdbm.OrderId = AldaRaFun.FunToString(Dr["OrderId"]);
                        FHdbm.AmGiftTime = AldaRaFun.FunToString(Dr["AmGiftTime"]);
                        FHdbm.AmGiftLoc = AldaRaFun.FunToString(Dr["AmGiftLoc"]);

                        FHdbm.AsCompany = AldaRaFun.FunToString(Dr["AsCompany"]);
                        FHdbm.AsCertificate = AldaRaFun.FunToString(Dr["AsCertificate"]);
                    }
                    else
                    {
                        // With no matching record, every field is cleared and AsId is set to 0,
                        // which callers can use as the "not signed up" state.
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
