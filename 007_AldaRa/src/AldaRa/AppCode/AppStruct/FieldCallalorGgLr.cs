/*
 * Holds one advertisement entry from the CallalorGglr table, whose name is prefixed by
 * AllVar.SjkQz(), as string properties, and setFieldCallalorGgLr loads it by numeric id. The
 * method first resets every property to an empty string and normalises the id to integer text. It
 * then runs a single select and copies the columns of the first row, if there is one. An id with
 * no row leaves every property empty, the same result an empty row would give.
 */
using System;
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
	///<summary>________广告录入_单字段数据结构</summary>
	public struct FieldCallalorGgLr
	{
		/// <summary>编号</summary>
		public string CallalorId{get;set;}
		/// <summary>广告类型</summary>
		public string CallalorLb{get;set;}
		/// <summary>广告位置</summary>
		public string CallalorWz{get;set;}
		/// <summary>广告名称</summary>
		public string CallalorMc{get;set;}
		/// <summary>广告文件</summary>
		public string CallalorWj{get;set;}
		/// <summary>广告文件二</summary>
		public string CallalorWjTwo{get;set;}
		/// <summary>广告说明</summary>
		public string CallalorSm{get;set;}
		/// <summary>广告备注</summary>
		public string CallalorPl{get;set;}
		/// <summary>唯一编号</summary>
		public string CallalorWyh{get;set;}
		/// <summary>广告等级</summary>
		public string CallalorLx{get;set;}
		/// <summary>发布时间</summary>
		public string CallalorFbt{get;set;}
		/// <summary>链接名称</summary>
		public string CallalorLjmc{get;set;}
		/// <summary>广告文件三</summary>
		public string CallalorWjThr{get;set;}
		/// <summary>广告文件四</summary>
		public string CallalorWjFor{get;set;}
		/// <summary>选中字段一</summary>
		public string CallalorXzOne{get;set;}
		/// <summary>选中字段二</summary>
		public string CallalorXzTwo{get;set;}
		/// <summary>选中字段三</summary>
		public string CallalorXzThr{get;set;}
		/// <summary>视频存放地址</summary>
		public string CallalorSp{get;set;}

		///<summary>
		///--------------------------------------------------
		///初始化自身数据
		///--------------------------------------------------
		///</summary>
		///<param name="id">编号</param>
		///<remarks></remarks>
		public void setFieldCallalorGgLr(string id = "0")
		{
			/// <summary>编号</summary>
			CallalorId = "";
			/// <summary>广告类型</summary>
			CallalorLb = "";
			/// <summary>广告位置</summary>
			CallalorWz = "";
			/// <summary>广告名称</summary>
			CallalorMc = "";
			/// <summary>广告文件</summary>
			CallalorWj = "";
			/// <summary>广告文件二</summary>
			CallalorWjTwo = "";
			/// <summary>广告说明</summary>
			CallalorSm = "";
			/// <summary>广告备注</summary>
			CallalorPl = "";
			/// <summary>唯一编号</summary>
			CallalorWyh = "";
			/// <summary>广告等级</summary>
			CallalorLx = "";
			/// <summary>发布时间</summary>
			CallalorFbt = "";
			/// <summary>链接名称</summary>
			CallalorLjmc = "";
			/// <summary>广告文件三</summary>
			CallalorWjThr = "";
			/// <summary>广告文件四</summary>
			CallalorWjFor = "";
			/// <summary>选中字段一</summary>
			CallalorXzOne = "";
			/// <summary>选中字段二</summary>
			CallalorXzTwo = "";
			/// <summary>选中字段三</summary>
			CallalorXzThr = "";
			/// <summary>视频存放地址</summary>
			CallalorSp = "";

			// The id is replaced by the int from AldaRaGetNum written back as text, so the SQL
			// below receives only digits and an optional minus sign; for example "12" stays "12".
			id = AldaRaSub.AldaRaFun.AldaRaGetNum(id).ToString();
			// CallalorId is the only filter, and the default argument "0" looks up id 0.
			String Sql = "select * from " + AllVar.SjkQz() + "CallalorGglr where CallalorId=" + id;
			using(DataTable dTable=AldaRaData.GetDataTable(Sql))
			{
				if(dTable.Rows.Count>0)
				{
					DataRow dr = dTable.Rows[0];
					// CallalorId is not read back from the row and stays "", so callers cannot
					// take the record id from this struct.
					CallalorLb = AldaRaFun.AldaRaObjectToString(dr["CallalorLb"]);
					// Each cell goes through AldaRaObjectToString because the properties are
					// strings. A column name absent from the table makes the DataRow indexer throw
					// ArgumentException after the earlier fields are already set.
					CallalorWz = AldaRaFun.AldaRaObjectToString(dr["CallalorWz"]);
					CallalorMc = AldaRaFun.AldaRaObjectToString(dr["CallalorMc"]);
					CallalorWj = AldaRaFun.AldaRaObjectToString(dr["CallalorWj"]);
					CallalorWjTwo = AldaRaFun.AldaRaObjectToString(dr["CallalorWjTwo"]);
					CallalorSm = AldaRaFun.AldaRaObjectToString(dr["CallalorSm"]);
					CallalorPl = AldaRaFun.AldaRaObjectToString(dr["CallalorPl"]);
					CallalorWyh = AldaRaFun.AldaRaObjectToString(dr["CallalorWyh"]);
					CallalorLx = AldaRaFun.AldaRaObjectToString(dr["CallalorLx"]);
					// CallalorFbt is kept as the text form of the stored value and is not parsed
					// as a date here.
					CallalorFbt = AldaRaFun.AldaRaObjectToString(dr["CallalorFbt"]);
					CallalorLjmc = AldaRaFun.AldaRaObjectToString(dr["CallalorLjmc"]);
					CallalorWjThr = AldaRaFun.AldaRaObjectToString(dr["CallalorWjThr"]);
					CallalorWjFor = AldaRaFun.AldaRaObjectToString(dr["CallalorWjFor"]);
					CallalorXzOne = AldaRaFun.AldaRaObjectToString(dr["CallalorXzOne"]);
					CallalorXzTwo = AldaRaFun.AldaRaObjectToString(dr["CallalorXzTwo"]);
					CallalorXzThr = AldaRaFun.AldaRaObjectToString(dr["CallalorXzThr"]);
					// CallalorSp is the last column copied; a column added to the table is loaded
					// only if it gets both a property and a line here.
					CallalorSp = AldaRaFun.AldaRaObjectToString(dr["CallalorSp"]);
				}
			}
		}
	}
}
