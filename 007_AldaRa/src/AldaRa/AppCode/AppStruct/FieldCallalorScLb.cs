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
	///<summary>________产品列表_单字段数据结构</summary>
	public struct FieldCallalorScLb
	{
		/// <summary>编号</summary>
		public string CallalorId{get;set;}
		/// <summary>产品名称</summary>
		public string CallalorMc{get;set;}
		/// <summary>产品备注</summary>
		public string CallalorPl{get;set;}
		/// <summary>产品唯一</summary>
		public string CallalorWyh{get;set;}
	}
}
