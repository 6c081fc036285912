/*
 * Holds one shopping-cart line from the CallalorGwc table, and setFieldCallalorGwc loads the line
 * for a given member account and product id. It clears every property, normalises the product id
 * to integer text and doubles quotes in the account. It then copies the first matching row with
 * ToString().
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
	///<summary>________购物车_单字段数据结构</summary>
	public struct FieldHyCallalorGwc
	{
		/// <summary>会员账号</summary>
		public string _CallalorYh{get;set;}
		/// <summary>产品编号</summary>
		public string _CallalorCp{get;set;}
		/// <summary>商品单价</summary>
		public string _CallalorDj{get;set;}
		/// <summary>商品简称</summary>
		public string _CallalorDw{get;set;}
		/// <summary>商品货号</summary>
		public string _CallalorSphh{get;set;}
		/// <summary>商品数量</summary>
		public string _CallalorSl{get;set;}
		/// <summary>商品规格</summary>
		public string _CallalorGgmc{get;set;}
		/// <summary>加入时间</summary>
		public string _CallalorSj{get;set;}
		
		///<summary>
		///--------------------------------------------------
		///初始化自身数据
		///--------------------------------------------------
		///</summary>
		///<param name="varCallalorCp">指定栏目D的产品</param>
		///<param name="varCallalorYh">指定账户</param>
		///<remarks></remarks>
		public void setFieldCallalorGwc(string varCallalorCp,string varCallalorYh)
		{
			/// <summary>会员账号</summary>
			_CallalorYh = "";
			/// <summary>产品编号</summary>
			_CallalorCp = "";
			/// <summary>商品单价</summary>
			_CallalorDj = "";
			/// <summary>商品简称</summary>
			_CallalorDw = "";
			/// <summary>商品货号</summary>
			_CallalorSphh = "";
			/// <summary>商品数量</summary>
			_CallalorSl = "";
			/// <summary>商品规格</summary>
			_CallalorGgmc = "";
			/// <summary>加入时间</summary>
			_CallalorSj = "";
			
			//----------安全过滤----------
			int IntVarCallalorCp = AldaRaSub.AldaRaFun.AldaRaGetNum(varCallalorCp);
			// The product id is rewritten from the int that AldaRaGetNum returns, so only integer
			// text is placed into the SQL below.
			varCallalorCp = IntVarCallalorCp.ToString();
			
			// A null account becomes an empty string, which matches only rows whose CallalorYh is
			// empty; the row must match both the account and the product id.
			String Sql = "select * from " + AllVar.SjkQz() + "CallalorGwc where CallalorYh='"+(varCallalorYh ?? "").Replace("'", "''") +"' and CallalorCp="+varCallalorCp;
			using(DataTable dTable=AldaRaData.GetDataTable(Sql))
			{
				if(dTable.Rows.Count>0)
				{
					// Only the first row for the account and product pair is used. With no row
					// every property stays empty, and a DBNull cell also becomes "".
					DataRow dr = dTable.Rows[0];
					
					/// <summary>会员账号</summary>
					_CallalorYh = dr["CallalorYh"].ToString();
					/// <summary>产品编号</summary>
					_CallalorCp = dr["CallalorCp"].ToString();
					/// <summary>商品单价</summary>
					_CallalorDj = dr["CallalorDj"].ToString();
					/// <summary>商品简称</summary>
					_CallalorDw = dr["CallalorDw"].ToString();
					/// <summary>商品货号</summary>
					_CallalorSphh = dr["CallalorSphh"].ToString();
					/// <summary>商品数量</summary>
					_CallalorSl = dr["CallalorSl"].ToString();
					/// <summary>商品规格</summary>
					_CallalorGgmc = dr["CallalorGgmc"].ToString();
					/// <summary>加入时间</summary>
					_CallalorSj = dr["CallalorSj"].ToString();
				}
			}
		}
	}
}
