/*
 * Holds one column or category record of the CallalorWzlm table as string properties, and
 * setFieldCallalorWzlm prepares it either for a new record or for an existing one. It first sets
 * defaults: CallalorId is taken from the argument text, CallalorLb and CallalorPl are set to "0",
 * CallalorZlmbl to "2" and the rest to "". Only when AldaRaGetNum of the argument is above 0 does
 * it query the table by that id and overwrite every property from the first row. Cells are copied
 * with DataRow ToString().
 */
using System.Data;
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
	///<summary>________文章栏目_单字段数据结构</summary>
	public struct FieldCallalorWzlm
	{
		/// <summary>栏目编号</summary>
		public string CallalorId{get;set;}
		/// <summary>上级栏目</summary>
		public string CallalorLb{get;set;}
		/// <summary>栏目名称</summary>
		public string CallalorMc{get;set;}
		/// <summary>栏目描述</summary>
		public string CallalorMs{get;set;}
		/// <summary>栏目配图</summary>
		public string CallalorPl{get;set;}
		/// <summary>栏目停用</summary>
		public string CallalorYn{get;set;}
		/// <summary>栏目时间</summary>
		public string CallalorSj{get;set;}
		/// <summary>微信界面</summary>
		public string CallalorWx{get;set;}
		/// <summary>电脑模板</summary>
		public string CallalorPcMb{get;set;}
		/// <summary>手机模板</summary>
		public string CallalorSjMb{get;set;}
		/// <summary>电脑路径</summary>
		public string CallalorPcLr{get;set;}
		/// <summary>手机路径</summary>
		public string CallalorSjLr{get;set;}
		/// <summary>推广资源</summary>
		public string CallalorTgYn{get;set;}
		/// <summary>内容模板</summary>
		public string CallalorPcZMb{get;set;}
		/// <summary>手机模板</summary>
		public string CallalorSjZMb{get;set;}
		/// <summary>评论开启</summary>
		public string CallalorPlYn{get;set;}
		/// <summary>SEO标题</summary>
		public string CallalorSeoBt{get;set;}
		/// <summary>SEO关键词</summary>
		public string CallalorSeoGjc{get;set;}
		/// <summary>SEO描述</summary>
		public string CallalorSeoMs{get;set;}
		/// <summary>菜单名称</summary>
		public string CallalorMlm{get;set;}
		/// <summary>菜单链接</summary>
		public string CallalorUrl{get;set;}
		/// <summary>菜单功能</summary>
		public string CallalorHtml{get;set;}
		/// <summary>链接一</summary>
		public string CallalorLmtOne{get;set;}
		/// <summary>链接二</summary>
		public string CallalorLmtTwo{get;set;}
		/// <summary>轮播标题</summary>
		public string CallalorLmtBnt{get;set;}
		/// <summary>发布时间</summary>
		public string CallalorFbt{get;set;}
		/// <summary>类型说明</summary>
		public string CallalorLmms{get;set;}
		/// <summary>小程序</summary>
		public string CallalorXcxYn{get;set;}
		/// <summary>我的</summary>
		public string CallalorCj{get;set;}
		/// <summary>折扣比例</summary>
		public string CallalorZlmbl{get;set;}
		
		///<summary>
		///--------------------------------------------------
		///初始化自身数据
		///--------------------------------------------------
		///</summary>
		///<remarks></remarks>
		public void setFieldCallalorWzlm(string CallalorAllCs="0")
		{
			// Sql is declared without a value because it is only built and run inside the id above
			// 0 branch, so a new record makes no database call.
			string Sql;
			
			
			/// <summary>栏目编号</summary>
			CallalorId = CallalorAllCs;
			/// <summary>上级栏目</summary>
			CallalorLb = "0";
			/// <summary>栏目名称</summary>
			CallalorMc = "";
			/// <summary>栏目描述</summary>
			CallalorMs = "";
			/// <summary>栏目配图</summary>
			CallalorPl = "0";
			/// <summary>栏目停用</summary>
			CallalorYn = "";
			/// <summary>栏目时间</summary>
			CallalorSj = "";
			/// <summary>微信界面</summary>
			CallalorWx = "";
			/// <summary>电脑模板</summary>
			CallalorPcMb = "";
			/// <summary>手机模板</summary>
			CallalorSjMb = "";
			/// <summary>电脑路径</summary>
			CallalorPcLr = "";
			/// <summary>手机路径</summary>
			CallalorSjLr = "";
			/// <summary>推广资源</summary>
			CallalorTgYn = "";
			/// <summary>内容模板</summary>
			CallalorPcZMb = "";
			/// <summary>手机模板</summary>
			CallalorSjZMb = "";
			/// <summary>评论开启</summary>
			CallalorPlYn = "";
			/// <summary>SEO标题</summary>
			CallalorSeoBt = "";
			/// <summary>SEO关键词</summary>
			CallalorSeoGjc = "";
			/// <summary>SEO描述</summary>
			CallalorSeoMs = "";
			/// <summary>菜单名称</summary>
			CallalorMlm = "";
			/// <summary>菜单链接</summary>
			CallalorUrl = "";
			/// <summary>菜单功能</summary>
			CallalorHtml = "";
			/// <summary>链接一</summary>
			CallalorLmtOne = "";
			/// <summary>链接二</summary>
			CallalorLmtTwo = "";
			/// <summary>轮播标题</summary>
			CallalorLmtBnt = "";
			/// <summary>发布时间</summary>
			CallalorFbt = "";
			/// <summary>类型说明</summary>
			CallalorLmms = "";
			/// <summary>小程序</summary>
			CallalorXcxYn = "";
			/// <summary>我的</summary>
			CallalorCj = "";
			// CallalorZlmbl starts at "2", while CallalorLb and CallalorPl start at "0" and the
			// rest at ""; these are the values a form receives for a new record.
			CallalorZlmbl = "2";

			//----------如果栏目编号不是0，则是修改操作----------
			if(AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorAllCs)>0)
			{
				// AldaRaGetNum runs again on the same text and its int is written into the SQL, so
				// only the int form reaches the statement, never the raw argument text.
				Sql = "select * from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorAllCs).ToString();
				
				// The table is disposed at the end of the using block; the strings copied out of
				// it remain valid afterwards.
				using(DataTable dTable = AldaRaData.GetDataTable(Sql))
				{
					// If the id is above 0 but no row exists, the defaults stay and CallalorId
					// keeps the raw parameter text.
					if(dTable.Rows.Count>0)
					{
						// Each cell is copied with ToString(), so a DBNull becomes "". A date or
						// number column, if present, becomes its text in the current culture.
						// CallalorId is replaced by the stored id, and the raw argument text no
						// longer shows. Every default is overwritten: a null CallalorZlmbl in the
						// row gives "", not the default "2".
						DataRow dr = dTable.Rows[0];
						
						/// <summary>栏目编号</summary>
						CallalorId = dr["CallalorId"].ToString();
						/// <summary>上级栏目</summary>
						CallalorLb = dr["CallalorLb"].ToString();
						/// <summary>栏目名称</summary>
						CallalorMc = dr["CallalorMc"].ToString();
						/// <summary>栏目描述</summary>
						CallalorMs = dr["CallalorMs"].ToString();
						/// <summary>栏目配图</summary>
						CallalorPl = dr["CallalorPl"].ToString();
						/// <summary>栏目停用</summary>
						CallalorYn = dr["CallalorYn"].ToString();
						/// <summary>栏目时间</summary>
						CallalorSj = dr["CallalorSj"].ToString();
						/// <summary>微信界面</summary>
						CallalorWx = dr["CallalorWx"].ToString();
						/// <summary>电脑模板</summary>
						CallalorPcMb = dr["CallalorPcMb"].ToString();
						/// <summary>手机模板</summary>
						CallalorSjMb = dr["CallalorSjMb"].ToString();
						/// <summary>电脑路径</summary>
						CallalorPcLr = dr["CallalorPcLr"].ToString();
						/// <summary>手机路径</summary>
						CallalorSjLr = dr["CallalorSjLr"].ToString();
						/// <summary>推广资源</summary>
						CallalorTgYn = dr["CallalorTgYn"].ToString();
						/// <summary>内容模板</summary>
						CallalorPcZMb = dr["CallalorPcZMb"].ToString();
						/// <summary>手机模板</summary>
						CallalorSjZMb = dr["CallalorSjZMb"].ToString();
						/// <summary>评论开启</summary>
						CallalorPlYn = dr["CallalorPlYn"].ToString();
						/// <summary>SEO标题</summary>
						CallalorSeoBt = dr["CallalorSeoBt"].ToString();
						/// <summary>SEO关键词</summary>
						CallalorSeoGjc = dr["CallalorSeoGjc"].ToString();
						/// <summary>SEO描述</summary>
						CallalorSeoMs = dr["CallalorSeoMs"].ToString();
						/// <summary>菜单名称</summary>
						CallalorMlm = dr["CallalorMlm"].ToString();
						/// <summary>菜单链接</summary>
						CallalorUrl = dr["CallalorUrl"].ToString();
						/// <summary>菜单功能</summary>
						CallalorHtml = dr["CallalorHtml"].ToString();
						/// <summary>链接一</summary>
						CallalorLmtOne = dr["CallalorLmtOne"].ToString();
						/// <summary>链接二</summary>
						CallalorLmtTwo = dr["CallalorLmtTwo"].ToString();
						/// <summary>轮播标题</summary>
						CallalorLmtBnt = dr["CallalorLmtBnt"].ToString();
						/// <summary>发布时间</summary>
						CallalorFbt = dr["CallalorFbt"].ToString();
						/// <summary>类型说明</summary>
						CallalorLmms = dr["CallalorLmms"].ToString();
						/// <summary>小程序</summary>
						CallalorXcxYn = dr["CallalorXcxYn"].ToString();
						/// <summary>我的</summary>
						CallalorCj = dr["CallalorCj"].ToString();
						/// <summary>折扣比例</summary>
						CallalorZlmbl = dr["CallalorZlmbl"].ToString();
					}
				}
			}
		}
	}
}
