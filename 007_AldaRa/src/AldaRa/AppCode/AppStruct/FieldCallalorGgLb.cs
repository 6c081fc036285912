using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using AldaRaSub;
using TalraRa;
using FennoNor;

namespace AldaRa.AppCode.AppStruct
{
	///<summary>________广告列表_单字段数据结构</summary>
	public struct FieldCallalorGgLb
	{
		/// <summary>编号</summary>
		public string CallalorId{get;set;}
		/// <summary>广告类型</summary>
		public string CallalorDlb{get;set;}
		/// <summary>广告简称</summary>
		public string CallalorDh{get;set;}
		/// <summary>广告名称</summary>
		public string CallalorMc{get;set;}
		/// <summary>广告备注</summary>
		public string CallalorPl{get;set;}
		/// <summary>唯一编号</summary>
		public string CallalorWyh{get;set;}
		/// <summary>是否支持图片多的广告，1为是，0为否</summary>
		public string CallalorSl{get;set;}
		/// <summary>列表是否显示广告类型，1否，空是</summary>
		public string CallalorLx{get;set;}
		/// <summary>广告是开启上传，0为开启，1为停用</summary>
		public string CallalorYnSc{get;set;}
	}
}
