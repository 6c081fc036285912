/*
 * Holds one settings row of the CallalorBeltedor table, whose name is prefixed by AllVar.SjkQz(),
 * as string properties plus the int CallalorHcsj, and _setCallalorBeltedorValue fills it. The
 * method selects rows whose CallalorWxUser column equals its argument (default "y"). It resets
 * every property to a default and then copies the columns of the first returned row through
 * AldaRaFun helpers. Because this is a struct, a new instance has null strings and 0 until the
 * method runs. The method changes only the instance it is called on, so calling it on a copy, such
 * as a value read from a property or a list, leaves the stored value as it was.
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
	///<summary>________公司基本信息_单字段数据结构</summary>
	public struct FieldCallalorBeltedor
	{
		/// <summary>编号</summary>
		public string CallalorId{get;set;}
		/// <summary>网站标题</summary>
		public string CallalorGs{get;set;}
		/// <summary>页面标题</summary>
		public string CallalorBt{get;set;}
		/// <summary>关键词</summary>
		public string CallalorGjc{get;set;}
		/// <summary>网站描述</summary>
		public string CallalorMs{get;set;}
		/// <summary>鉴定码</summary>
		public string CallalorJym{get;set;}
		/// <summary>PC端LOGO</summary>
		public string CallalorLogo{get;set;}
		/// <summary>PC端Demo</summary>
		public string CallalorDemo{get;set;}
		/// <summary>手机端LOGO</summary>
		public string CallalorSjLogo{get;set;}
		/// <summary>手机端Demo</summary>
		public string CallalorSjMb{get;set;}
		/// <summary>文章设置</summary>
		public string CallalorWxAbout{get;set;}
		/// <summary>会签设置</summary>
		public string CallalorWxUser{get;set;}
		/// <summary>PC端模板</summary>
		public string CallalorPcMb{get;set;}
		/// <summary>手机端模板</summary>
		public string CallalorSsMl{get;set;}
		/// <summary>背景音乐</summary>
		public string CallalorMusic{get;set;}
		/// <summary>QQ代码</summary>
		public string CallalorMainSite{get;set;}
		/// <summary>邮箱地址</summary>
		public string CallalorPcJt{get;set;}
		/// <summary>签到积分</summary>
		public string CallalorQdjf{get;set;}
		/// <summary>加群说明</summary>
		public string CallalorSjHyTbj{get;set;}
		/// <summary>群二维码</summary>
		public string CallalorSjHybjt{get;set;}
		/// <summary>默认缩略图</summary>
		public string CallalorMgc{get;set;}
		/// <summary>电子发票</summary>
		public string CallalorFjzs{get;set;}
		/// <summary>授权书</summary>
		public string Warrant{get;set;}
		/// <summary>用户名</summary>
		public string EmailAddr{get;set;}
		/// <summary>邮箱帐号</summary>
		public string EmailUser{get;set;}
		/// <summary>邮箱密码</summary>
		public string EmailPwd{get;set;}
		/// <summary>SMTP服务器</summary>
		public string EmailSmtp{get;set;}
		/// <summary>发件人地址</summary>
		public string EmailSender{get;set;}
		/// <summary>密码</summary>
		public string EmailReceive{get;set;}
		/// <summary>跳转模式</summary>
		public string CallalorJtml{get;set;}
		/// <summary>模板简称</summary>
		public string CallalorGlyJc{get;set;}
		/// <summary>模板代理</summary>
		public string CallalorGlyDl{get;set;}
		/// <summary>权限简称</summary>
		public string CallalorHyJc{get;set;}
		/// <summary>代理ID</summary>
		public string CallalorHyDl{get;set;}
		/// <summary>缓存模式</summary>
		public string CallalorHcml{get;set;}
		/// <summary>缓存时间</summary>
		public int CallalorHcsj{get;set;}
		
		///<summary>
		///--------------------------------------------------
		///初始化自身数据
		///--------------------------------------------------
		///</summary>
		///<remarks></remarks>
		public void _setCallalorBeltedorValue(string CallalorWxUser = "y")
		{
			// The query is built before the reset below; this.CallalorWxUser is cleared there, but
			// the parameter keeps its value, and quotes are doubled so a value such as O'Neil
			// stays inside the literal.
			String Sql = "select * from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='"+(CallalorWxUser ?? "").Replace("'", "''")+"'";
			/// <summary>编号</summary>
			CallalorId = "0";
			/// <summary>网站标题</summary>
			CallalorGs = "";
			/// <summary>页面标题</summary>
			CallalorBt = "";
			/// <summary>关键词</summary>
			CallalorGjc = "";
			/// <summary>网站描述</summary>
			CallalorMs = "";
			/// <summary>鉴定码</summary>
			CallalorJym = "";
			/// <summary>PC端LOGO</summary>
			CallalorLogo = "";
			/// <summary>PC端Demo</summary>
			CallalorDemo = "";
			/// <summary>手机端LOGO</summary>
			CallalorSjLogo = "";
			/// <summary>手机端Demo</summary>
			CallalorSjMb = "";
			/// <summary>文章设置</summary>
			CallalorWxAbout = "";
			/// <summary>会签设置</summary>
			this.CallalorWxUser = "";
			/// <summary>PC端模板</summary>
			CallalorPcMb = "";
			/// <summary>手机端模板</summary>
			CallalorSsMl = "";
			/// <summary>背景音乐</summary>
			CallalorMusic = "";
			/// <summary>QQ代码</summary>
			CallalorMainSite = "";
			/// <summary>邮箱地址</summary>
			CallalorPcJt = "";
			/// <summary>签到积分</summary>
			CallalorQdjf = "";
			/// <summary>加群说明</summary>
			CallalorSjHyTbj = "";
			/// <summary>群二维码</summary>
			CallalorSjHybjt = "";
			/// <summary>默认缩略图</summary>
			CallalorMgc = "";
			/// <summary>授权书</summary>
			Warrant = "";
			/// <summary>用户名</summary>
			EmailAddr = "";
			/// <summary>邮箱帐号</summary>
			EmailUser = "";
			/// <summary>邮箱密码</summary>
			EmailPwd = "";
			/// <summary>SMTP服务器</summary>
			EmailSmtp = "";
			/// <summary>发件人地址</summary>
			EmailSender = "";
			/// <summary>电子发票</summary>
			CallalorFjzs = "";
			/// <summary>密码</summary>
			EmailReceive = "";
			/// <summary>跳转模式</summary>
			CallalorJtml = "";
			/// <summary>模板简称</summary>
			CallalorGlyJc = "";
			/// <summary>模板代理</summary>
			CallalorGlyDl = "";
			/// <summary>权限简称</summary>
			CallalorHyJc = "";
			/// <summary>代理ID</summary>
			CallalorHyDl = "";
			/// <summary>缓存模式</summary>
			CallalorHcml = "";
			/// <summary>缓存时间</summary>
			CallalorHcsj = 0;

			// Only the first matching row is used; with no match the defaults stay, so CallalorId
			// is "0" and CallalorHcsj is 0.
			using(DataTable dTable=AldaRaData.GetDataTable(Sql))
			{
				// The DataTable is disposed when the using block ends; the strings and the int
				// already copied into the properties stay valid after that.
				if(dTable.Rows.Count>0)
				{
					// The query has no ORDER BY, so when several rows share the same
					// CallalorWxUser value, the database decides which one comes first.
					DataRow dr = dTable.Rows[0];
					// Every column name read below must be present in the select * result. A
					// column missing from the table makes the DataRow indexer throw
					// ArgumentException, and the struct is left partly filled: the fields assigned
					// before that point keep their new values.
					CallalorId = AldaRaFun.AldaRaObjectToString(dr["CallalorId"]);
					// The properties are string-typed, so AldaRaObjectToString turns each cell,
					// whatever its database type, into the text stored here.
					CallalorGs = AldaRaFun.AldaRaObjectToString(dr["CallalorGs"]);
					CallalorBt = AldaRaFun.AldaRaObjectToString(dr["CallalorBt"]);
					CallalorGjc = AldaRaFun.AldaRaObjectToString(dr["CallalorGjc"]);
					CallalorMs = AldaRaFun.AldaRaObjectToString(dr["CallalorMs"]);
					CallalorJym = AldaRaFun.AldaRaObjectToString(dr["CallalorJym"]);
					CallalorLogo = AldaRaFun.AldaRaObjectToString(dr["CallalorLogo"]);
					CallalorDemo = AldaRaFun.AldaRaObjectToString(dr["CallalorDemo"]);
					CallalorSjLogo = AldaRaFun.AldaRaObjectToString(dr["CallalorSjLogo"]);
					CallalorSjMb = AldaRaFun.AldaRaObjectToString(dr["CallalorSjMb"]);
					CallalorWxAbout = AldaRaFun.AldaRaObjectToString(dr["CallalorWxAbout"]);
					// The this. prefix is required: the method parameter is also named
					// CallalorWxUser and would otherwise take the assignment, leaving the property
					// as the empty string set above.
					this.CallalorWxUser = AldaRaFun.AldaRaObjectToString(dr["CallalorWxUser"]);
					CallalorPcMb = AldaRaFun.AldaRaObjectToString(dr["CallalorPcMb"]);
					CallalorSsMl = AldaRaFun.AldaRaObjectToString(dr["CallalorSsMl"]);
					CallalorMusic = AldaRaFun.AldaRaObjectToString(dr["CallalorMusic"]);
					CallalorMainSite = AldaRaFun.AldaRaObjectToString(dr["CallalorMainSite"]);
					CallalorPcJt = AldaRaFun.AldaRaObjectToString(dr["CallalorPcJt"]);
					CallalorQdjf = AldaRaFun.AldaRaObjectToString(dr["CallalorQdjf"]);
					CallalorSjHyTbj = AldaRaFun.AldaRaObjectToString(dr["CallalorSjHyTbj"]);
					CallalorSjHybjt = AldaRaFun.AldaRaObjectToString(dr["CallalorSjHybjt"]);
					CallalorMgc = AldaRaFun.AldaRaObjectToString(dr["CallalorMgc"]);
					// Warrant and the Email columns carry no Callalor prefix, and their names are
					// read exactly as written, matching the property names.
					Warrant = AldaRaFun.AldaRaObjectToString(dr["Warrant"]);
					EmailAddr = AldaRaFun.AldaRaObjectToString(dr["EmailAddr"]);
					EmailUser = AldaRaFun.AldaRaObjectToString(dr["EmailUser"]);
					EmailPwd = AldaRaFun.AldaRaObjectToString(dr["EmailPwd"]);
					EmailSmtp = AldaRaFun.AldaRaObjectToString(dr["EmailSmtp"]);
					EmailSender = AldaRaFun.AldaRaObjectToString(dr["EmailSender"]);
					// CallalorFjzs is read between the email columns rather than in declaration
					// order; each assignment is independent, so the order has no effect.
					CallalorFjzs = AldaRaFun.AldaRaObjectToString(dr["CallalorFjzs"]);
					EmailReceive = AldaRaFun.AldaRaObjectToString(dr["EmailReceive"]);
					CallalorJtml = AldaRaFun.AldaRaObjectToString(dr["CallalorJtml"]);
					CallalorGlyJc = AldaRaFun.AldaRaObjectToString(dr["CallalorGlyJc"]);
					CallalorGlyDl = AldaRaFun.AldaRaObjectToString(dr["CallalorGlyDl"]);
					CallalorHyJc = AldaRaFun.AldaRaObjectToString(dr["CallalorHyJc"]);
					CallalorHyDl = AldaRaFun.AldaRaObjectToString(dr["CallalorHyDl"]);
					CallalorHcml = AldaRaFun.AldaRaObjectToString(dr["CallalorHcml"]);
					// CallalorHcsj is the only numeric property: the cell is first turned into
					// text and AldaRaGetNum then gives the int, so a stored 30 becomes 30.
					CallalorHcsj = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(dr["CallalorHcsj"]));
				}
			}
		}
	}
}
