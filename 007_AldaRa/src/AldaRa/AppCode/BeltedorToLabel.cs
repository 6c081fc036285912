/*
 * Prepares per-request site settings for the current WxUser. The constructor runs a lookup for
 * PubWebUrl and loads the site record into Fdh. SetDefDir copies Fdh into session keys, then reads
 * some of those keys back to close expired votes, resolve template folders, fill empty session
 * values with defaults and pick the PC or mobile directory. The constructor always runs first, so
 * Fdh is filled before SetDefDir reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using System.Data;
//文件操作 命名空间
using System.IO.Compression;
using System.Web.Security;
using AldaRaSub;
using TalraRa;
using FennoNor;
using TalraRa.BeltedorInterface;
using AldaRa.AppCode.AppSys;

namespace AldaRa.AppCode
{
    public partial class BeltedorToLabel
    {
       
        public string PubWebUrl = string.Empty;
        public string PubSql = string.Empty;
        AppStruct.FieldCallalorBeltedor Fdh = new AppStruct.FieldCallalorBeltedor();
        public BeltedorToLabel()
        {
            // Single quotes in WxUser are doubled so the name stays one SQL string literal; a null
            // WxUser matches an empty name.
            PubSql = "select CallalorJym,CallalorSsMl from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='" + (AllVar.WxUser ?? string.Empty).Replace("'", "''") + "'";
            // Each GetFieldValue call gets the same query, and the two columns are joined with no
            // separator.
            PubWebUrl = AldaRaData.GetFieldValue(PubSql, "CallalorJym") + AldaRaData.GetFieldValue(PubSql, "CallalorSsMl");

            // Fills Fdh's Callalor fields, which SetDefDir copies into the session.
            Fdh._setCallalorBeltedorValue("y");

        }

        /// <summary>
        /// 设定默认标签
        /// </summary>
        public void SetDefDir()
        {
            GetBeltedor Beltedor =new GetBeltedor();
            Beltedor.SetDataBase();

            string SetSqlType = Beltedor.AldaRaDataType;
            string SetNowFun = "";
            // A data type of "2" uses now(); any other value uses getdate(). The chosen text is
            // placed unquoted into the vote update below.
            if (SetSqlType == "2")
            {
                SetNowFun = "now()";

            }
            else
            {
                SetNowFun = "getdate()";
            }

            #region 设置全局参数

            string SetSql = null;

            List<string> lists = null;

            lists = new List<string>();

            // SysDirTemp and SesTempSjmb are stored here before the template lookups further down
            // read them back as record ids.
            HttpContext.Current.Session[AllVar.SysDirSave] = Fdh.CallalorSsMl;
            HttpContext.Current.Session[AllVar.SysDirTemp] = Fdh.CallalorPcMb;
            HttpContext.Current.Session[AllVar.SysWebSite] = Fdh.CallalorGs;
            HttpContext.Current.Session[AllVar.SysDirHtml] = Fdh.CallalorPcJt;

            HttpContext.Current.Session[AllVar.SesTempSjmb] = Fdh.CallalorSjMb;
            HttpContext.Current.Session[AllVar.SysGetWebSiteJym] = Fdh.CallalorJym;
            HttpContext.Current.Session[AllVar.SysPcLogo] = Fdh.CallalorLogo;
            HttpContext.Current.Session[AllVar.SysSjLogo] = Fdh.CallalorSjLogo;
            HttpContext.Current.Session[AllVar.SysMemQdjf] = Fdh.CallalorQdjf;


            // With no member in session, MemName falls back to the session id.
            if (AldaRaFun.FunGetSesVal(AllVar.SesMem).Trim().Length < 1)
            {
                AldaRaFun.AldaRaSetSesVal(AllVar.MemName, HttpContext.Current.Session.SessionID);
            }

            AldaRaFun.AldaRaSetSesVal("BeltedorHtmlYn", HdhDataGet.GetCsYn("donforsitehtml"));

            
            // For rows in columns whose CallalorMs is 'vote', CallalorVoteYn is set to 0 once
            // CallalorJssj is earlier than the current database time.
            SetSql = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorVoteYn=0 where CallalorJssj<" + SetNowFun + " and CallalorDlb in (select CallalorId from " + AllVar.SjkQz() + "CallalorWzLm where CallalorMs='vote')";
            lists.Add(SetSql);
            AldaRaData.ExecuteMoreCmd(lists);

            #endregion
            // The id is put into the query unquoted, so lookup runs only when the trimmed value is
            // all digits; an empty or non-numeric value leaves SysPcmbMl and SysPcmbId as they
            // were.
            if (AldaRaFun.FunGetSesVal(AllVar.SysDirTemp).Trim().Length > 0 && AldaRaFun.FunGetSesVal(AllVar.SysDirTemp).Trim().All(char.IsDigit))
            {
                SetSql = "select CallalorWj From " + AllVar.SjkQz() + "CallalorXtmb Where CallalorId=" + AldaRaFun.FunGetSesVal(AllVar.SysDirTemp);
                AldaRaFun.AldaRaSetSesVal(AllVar.SysPcmbMl, AldaRaData.GetFieldValue(SetSql, "CallalorWj"));
                AldaRaFun.AldaRaSetSesVal(AllVar.SysPcmbId, AldaRaFun.FunGetSesVal(AllVar.SysDirTemp));
            }

            // The same digits-only rule applies to the mobile template id.
            if (AldaRaFun.FunGetSesVal(AllVar.SesTempSjmb).Trim().Length > 0 && AldaRaFun.FunGetSesVal(AllVar.SesTempSjmb).Trim().All(char.IsDigit))
            {
                SetSql = "select CallalorWj From " + AllVar.SjkQz() + "CallalorXtmb Where CallalorId=" + AldaRaFun.FunGetSesVal(AllVar.SesTempSjmb);
                AldaRaFun.AldaRaSetSesVal(AllVar.SysSjmbMl, AldaRaData.GetFieldValue(SetSql, "CallalorWj"));
                AldaRaFun.AldaRaSetSesVal(AllVar.SysSjmbId, AldaRaFun.FunGetSesVal(AllVar.SesTempSjmb));
            }
            // An empty session type defaults to "wx".
            if (AldaRaFun.FunGetSesVal(AllVar.SesLx).Trim().Length < 1)
            {
                AldaRaFun.AldaRaSetSesVal(AllVar.SesLx, "wx");
            }

            if (AldaRaFun.FunGetSesVal(AllVar.SesJmh).Trim().Length < 1)
            {
                AldaRaFun.AldaRaSetSesVal(AllVar.SesJmh, AldaRaFun.FunGetSesVal(AllVar.Jmh).Trim());
            }

            // Needs more than three characters after trimming and more than five raw. For example,
            // " abcd  " (trimmed 4, raw 7) passes.
            if (AldaRaFun.FunGetSesVal(AllVar.Wxh).Trim().Length > 3 && AldaRaFun.FunGetSesVal(AllVar.Wxh).Length > 5)
            {
                SetSql = "select CallalorYh from " + AllVar.SjkQz() + "CallalorHysj where CallalorWxh='" + AldaRaFun.FunGetSesVal(AllVar.Wxh).Replace("'", "''") + "'";
                AldaRaFun.AldaRaSetSesVal(AllVar.MemName, AldaRaData.GetFieldValue(SetSql, "CallalorYh"));
                // Rewrites SesMem with its own value, then passes that value to BeltedorSetMem.
                AldaRaFun.AldaRaSetSesVal(AllVar.SesMem, AldaRaFun.FunGetSesVal(AllVar.SesMem));
                HdhDataGet.HdhSetMem(AldaRaFun.FunGetSesVal(AllVar.SesMem));
            }
            AldaRaFun.AldaRaSetSesVal(AllVar.SysGetUserIp, HttpContext.Current.Request.ServerVariables.Get("Remote_Addr").ToString());
            // AdminName is filled from WxUser only when empty, so an existing value is kept.
            if (AldaRaFun.FunGetSesVal(AllVar.AdminName).Trim().Length < 1)
            {
                AldaRaFun.AldaRaSetSesVal(AllVar.AdminName, AllVar.WxUser);
            }
            // The directory is chosen only once per session, while the key is blank.
            if (string.IsNullOrWhiteSpace(AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir)))
            {
                string SetNowUrl = HttpContext.Current.Request.Url.ToString().Replace("://", "").Replace("/", "|");
                if (SetNowUrl.IndexOf("|m|") > 5)
                {
                    AldaRaFun.AldaRaSetSesVal(AllVar.SesGetPcSjDir, AllVar.SysGetSjDir);
                }
                else
                {
                    AldaRaFun.AldaRaSetSesVal(AllVar.SesGetPcSjDir, AllVar.SysGetPcDir);
                }
            }
        }

      
    }
}
