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
	///<summary>________产品录入_单字段数据结构</summary>
	public struct FieldCallalorScLr
	{
		/// <summary>编号</summary>
		public string CallalorId{get;set;}
		/// <summary>类别</summary>
		public string CallalorLb{get;set;}
		/// <summary>简称</summary>
		public string CallalorBm{get;set;}
		/// <summary>名称</summary>
		public string CallalorMc{get;set;}
		/// <summary>文件</summary>
		public string CallalorWj{get;set;}
		/// <summary>时间</summary>
		public string CallalorSj{get;set;}
		/// <summary>唯一号</summary>
		public string CallalorWyh{get;set;}
		/// <summary>货号</summary>
		public string CallalorBh{get;set;}
		/// <summary>总计</summary>
		public string CallalorZj{get;set;}
	}
}
