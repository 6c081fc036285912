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
        private bool TempIsSj
        {
            get { return BeltedorGetFun.BeltedorSetPcSjMl() == AllVar.SysGetSjDir; }
        }

        /// <summary>当前模板目录（CallalorXtmb.CallalorWj）</summary>
        public string TempDir
        {
            get { return (TempIsSj ? CallalorSjMbbm : CallalorPcMbbm) ?? ""; }
        }
        /// <summary>首页模板文件</summary>
        public string TempIndex
        {
            get { return TempFile("CallalorSm"); }
        }
        /// <summary>评论页模板文件</summary>
        public string TempComment
        {
            get { return TempFile("CallalorComment"); }
        }
        /// <summary>搜索页模板文件（空时搜索走 search.aspx）</summary>
        public string TempSearch
        {
            get { return TempFile("CallalorSearch"); }
        }
        /// <summary>个人空间页模板文件</summary>
        public string TempSpace
        {
            get { return TempFile("CallalorSpace"); }
        }

        /// <summary>联系地址</summary>
        public string CallalorXxdz
        {
            get { return SiteField("CallalorXxdz"); }
        }
        /// <summary>地图坐标</summary>
        public string CallalorWzzb
        {
            get { return SiteField("CallalorWzzb"); }
        }
        /// <summary>地图接口密钥</summary>
        public string CallalorMapKey
        {
            get { return SiteField("CallalorMapKey"); }
        }

        private string TempFile(string Field)
        {
            int id = AldaRaFun.AldaRaGetNum(TempIsSj ? CallalorSjMb : CallalorPcMb);
            return id > 0 ? AldaRaData.GetFieldValue("select " + Field + " from " + AllVar.SjkQz() + "CallalorXtmb where CallalorId=@p0", Field, id) : "";
        }

        private string SiteField(string Field)
        {
            int id = AldaRaFun.AldaRaGetNum(CallalorId);
            return id > 0 ? AldaRaData.GetFieldValue("select " + Field + " from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorId=@p0", Field, id) : "";
        }
    }
}
