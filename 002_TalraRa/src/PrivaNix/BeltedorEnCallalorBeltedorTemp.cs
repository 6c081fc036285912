/*
 * Part of the site-configuration entity that resolves template files and the contact and map
 * settings. The PC-or-mobile choice is read again from the session directory on every access.
 * Template fields come from CallalorXtmb by the active template id, and contact fields come from
 * CallalorBeltedor by CallalorId. Nothing is cached, so every property read runs one query.
 */
using AldaRaSub;
using FennoNor;
using TalraRa.BeltedorModel;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// 网站配置：当前模板套的目录和页面文件，以及联系地址、地图坐标和地图密钥（{garlevex:address}、{garlevex:coordinate}、{garlevex:mapkey}）。
    /// The template set is the CallalorXtmb row of this visit's template column (CallalorPcMb or CallalorSjMb, as
    /// BeltedorGetFun.BeltedorSetPcSjMl keeps it in the session).
    /// </summary>
    public partial class BeltedorEnCallalorBeltedor
    {
        private bool BeltedorMbIsSj
        {
            // True only when the session's template directory equals AllVar.SysGetSjDir; every
            // other value uses the PC columns.
            get { return BeltedorGetFun.BeltedorSetPcSjMl() == AllVar.SysGetSjDir; }
        }

        /// <summary>当前模板目录（CallalorXtmb.CallalorWj）</summary>
        public string TempDir
        {
            // A null directory code becomes "".
            get { return (BeltedorMbIsSj ? CallalorSjMbbm : CallalorPcMbbm) ?? ""; }
        }
        /// <summary>首页模板文件</summary>
        public string TempIndex
        {
            get { return CallalorXtmbField("CallalorSm"); }
        }
        /// <summary>评论页模板文件</summary>
        public string TempComment
        {
            get { return CallalorXtmbField("CallalorComment"); }
        }
        /// <summary>搜索页模板文件（空时搜索走 search.aspx）</summary>
        public string TempSearch
        {
            get { return CallalorXtmbField("CallalorSearch"); }
        }
        /// <summary>个人空间页模板文件</summary>
        public string TempSpace
        {
            get { return CallalorXtmbField("CallalorSpace"); }
        }

        /// <summary>联系地址</summary>
        public string CallalorXxdz
        {
            get { return CallalorBeltedorField("CallalorXxdz"); }
        }
        /// <summary>地图坐标</summary>
        public string CallalorWzzb
        {
            get { return CallalorBeltedorField("CallalorWzzb"); }
        }
        /// <summary>地图接口密钥</summary>
        public string CallalorMapKey
        {
            get { return CallalorBeltedorField("CallalorMapKey"); }
        }

        private string CallalorXtmbField(string Field)
        {
            int id = AldaRaFun.AldaRaGetNum(BeltedorMbIsSj ? CallalorSjMb : CallalorPcMb);
            // A missing or non-numeric template id parses to 0 and returns "" without querying.
            // Field is concatenated into the SQL, so callers pass only fixed column names, as
            // these properties do.
            return id > 0 ? AldaRaData.GetFieldValue("select " + Field + " from " + AllVar.SjkQz() + "CallalorXtmb where CallalorId=@p0", Field, id) : "";
        }

        private string CallalorBeltedorField(string Field)
        {
            int id = AldaRaFun.AldaRaGetNum(CallalorId);
            // Follows the same rule, keyed by the configuration row's own CallalorId.
            return id > 0 ? AldaRaData.GetFieldValue("select " + Field + " from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorId=@p0", Field, id) : "";
        }
    }
}
