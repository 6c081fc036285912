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
	///<summary>________会员数据_单字段数据结构</summary>
	public struct FieldHyCallalorHysj
	{
		/// <summary>会员编号</summary>
		public string _CallalorId{get;set;}
		/// <summary>会员账号</summary>
		public string _CallalorYh{get;set;}
		/// <summary>会员昵称</summary>
		public string _CallalorUser{get;set;}
		/// <summary>会员密码</summary>
		public string _CallalorMm{get;set;}
		/// <summary>会员身份</summary>
		public string _CallalorTp{get;set;}
		/// <summary>电子邮件</summary>
		public string _CallalorDzyj{get;set;}
		/// <summary>证件姓名</summary>
		public string _CallalorXm{get;set;}
		/// <summary>认证性别</summary>
		public string _CallalorXb{get;set;}
		/// <summary>手机号码</summary>
		public string _CallalorSj{get;set;}
		/// <summary>办公电话</summary>
		public string _CallalorDh{get;set;}
		/// <summary>公司名称</summary>
		public string _CallalorGsm{get;set;}
		/// <summary>国家地区</summary>
		public string _CallalorQy{get;set;}
		/// <summary>通讯地址</summary>
		public string _CallalorLxdz{get;set;}
		/// <summary>邮政编码</summary>
		public string _CallalorYzbm{get;set;}
		/// <summary>证件号码</summary>
		public string _CallalorSfz{get;set;}
		/// <summary>实名认证</summary>
		public string _CallalorSmrz{get;set;}
		/// <summary>证件出生</summary>
		public string _CallalorCsrq{get;set;}
		/// <summary>头像地址</summary>
		public string _CallalorLogo{get;set;}
		/// <summary>会员状态</summary>
		public string _CallalorHyzb{get;set;}
		/// <summary>总积分</summary>
		public string _CallalorZhjf{get;set;}
		/// <summary>账户余额</summary>
		public string _CallalorZhje{get;set;}
		/// <summary>注册时间</summary>
		public string _CallalorJcsj{get;set;}
		/// <summary>注册IP地址</summary>
		public string _CallalorJcip{get;set;}
		/// <summary>最后登录</summary>
		public string _CallalorDlsj{get;set;}
		/// <summary>登录次数</summary>
		public string _CallalorDlcs{get;set;}
		/// <summary>登录IP地址</summary>
		public string _CallalorDlip{get;set;}
		/// <summary>是否停用</summary>
		public string _CallalorYn{get;set;}
		/// <summary>微信端标记</summary>
		public string _CallalorWxh{get;set;}
		/// <summary>微信端账户</summary>
		public string _CallalorWxUser{get;set;}
		/// <summary>个性签名</summary>
		public string _CallalorQdsj{get;set;}
		/// <summary>第三方帐户</summary>
		public string _CallalorDsfId{get;set;}
		/// <summary>第三方平台</summary>
		public string _CallalorHyLb{get;set;}
		/// <summary>公司类别</summary>
		public string _CallalorLocXY{get;set;}
		/// <summary>入职时间</summary>
		public string _CallalorMz{get;set;}
		/// <summary>所属部门</summary>
		public string _CallalorJgdz{get;set;}
		/// <summary>推广提现</summary>
		public string _CallalorTgYn{get;set;}
		/// <summary>推广码数</summary>
		public string _CallalorTgSl{get;set;}
		
		///<summary>
		///--------------------------------------------------
		///初始化自身数据
		///--------------------------------------------------
		///</summary>
		///<param name="HyCallalorYh">为空时自动获取用户值，为第三方登录时设置，如微信登录</param>
		///<remarks></remarks>
		public void setFieldCallalorHysj(string HyCallalorYh = "",string HyCallalorYhZd="CallalorYh")
		{
			//----------自动获取用户值----------
			if(HyCallalorYh.Trim().Length==0)
			{
				// With no account passed in, the member is looked up by the account kept in the
				// session.
				HyCallalorYh = AldaRaFun.FunGetSesVal(AllVar.SesMem);
			}
			
			/// <summary>会员编号</summary>
			_CallalorId = "";
			/// <summary>会员账号</summary>
			_CallalorYh = "";
			/// <summary>会员昵称</summary>
			_CallalorUser = "";
			/// <summary>会员密码</summary>
			_CallalorMm = "";
			/// <summary>会员身份</summary>
			_CallalorTp = "";
			/// <summary>电子邮件</summary>
			_CallalorDzyj = "";
			/// <summary>证件姓名</summary>
			_CallalorXm = "";
			/// <summary>认证性别</summary>
			_CallalorXb = "";
			/// <summary>手机号码</summary>
			_CallalorSj = "";
			/// <summary>办公电话</summary>
			_CallalorDh = "";
			/// <summary>公司名称</summary>
			_CallalorGsm = "";
			/// <summary>国家地区</summary>
			_CallalorQy = "";
			/// <summary>通讯地址</summary>
			_CallalorLxdz = "";
			/// <summary>邮政编码</summary>
			_CallalorYzbm = "";
			/// <summary>证件号码</summary>
			_CallalorSfz = "";
			/// <summary>实名认证</summary>
			_CallalorSmrz = "";
			/// <summary>证件出生</summary>
			_CallalorCsrq = "";
			/// <summary>头像地址</summary>
			_CallalorLogo = "";
			/// <summary>会员状态</summary>
			_CallalorHyzb = "";
			/// <summary>总积分</summary>
			_CallalorZhjf = "";
			/// <summary>账户余额</summary>
			_CallalorZhje = "";
			/// <summary>注册时间</summary>
			_CallalorJcsj = "";
			/// <summary>注册IP地址</summary>
			_CallalorJcip = "";
			/// <summary>最后登录</summary>
			_CallalorDlsj = "";
			/// <summary>登录次数</summary>
			_CallalorDlcs = "";
			/// <summary>登录IP地址</summary>
			_CallalorDlip = "";
			/// <summary>是否停用</summary>
			_CallalorYn = "";
			/// <summary>微信端标记</summary>
			_CallalorWxh = "";
			/// <summary>微信端账户</summary>
			_CallalorWxUser = "";
			/// <summary>个性签名</summary>
			_CallalorQdsj = "";
			/// <summary>第三方帐户</summary>
			_CallalorDsfId = "";
			/// <summary>第三方平台</summary>
			_CallalorHyLb = "";
			/// <summary>公司类别</summary>
			_CallalorLocXY = "";
			/// <summary>入职时间</summary>
			_CallalorMz = "";
			/// <summary>所属部门</summary>
			_CallalorJgdz = "";
			// These two defaults stay in place when no member row is found; otherwise they are
			// overwritten by the lookups below.
			_CallalorTgYn = "n";
			_CallalorTgSl = "0";

			// HyCallalorYhZd is placed into the SQL as a column name without quoting, so callers
			// must pass a real column name; only the value has its quotes doubled.
			String Sql = "select * from " + AllVar.SjkQz() + "CallalorHysj where "+HyCallalorYhZd+"='" + (HyCallalorYh ?? "").Replace("'", "''") + "'";
			using(DataTable dTable=AldaRaData.GetDataTable(Sql))
			{
				if(dTable.Rows.Count>0)
				{
					// Only the first row is read; the other fields use ToString() directly, so a
					// database NULL becomes "".
					DataRow dr = dTable.Rows[0];
					
					/// <summary>会员编号</summary>
					_CallalorId = dr["CallalorId"].ToString();
					/// <summary>会员账号</summary>
					_CallalorYh = dr["CallalorYh"].ToString();
					/// <summary>会员昵称</summary>
					_CallalorUser = dr["CallalorUser"].ToString();
					/// <summary>会员密码</summary>
					_CallalorMm = dr["CallalorMm"].ToString();
					/// <summary>会员身份</summary>
					_CallalorTp = dr["CallalorTp"].ToString();
					/// <summary>电子邮件</summary>
					_CallalorDzyj = dr["CallalorDzyj"].ToString();
					/// <summary>证件姓名</summary>
					_CallalorXm = dr["CallalorXm"].ToString();
					/// <summary>认证性别</summary>
					_CallalorXb = dr["CallalorXb"].ToString();
					/// <summary>手机号码</summary>
					_CallalorSj = dr["CallalorSj"].ToString();
					/// <summary>办公电话</summary>
					_CallalorDh = dr["CallalorDh"].ToString();
					/// <summary>公司名称</summary>
					_CallalorGsm = dr["CallalorGsm"].ToString();
					/// <summary>国家地区</summary>
					_CallalorQy = dr["CallalorQy"].ToString();
					/// <summary>通讯地址</summary>
					_CallalorLxdz = dr["CallalorLxdz"].ToString();
					/// <summary>邮政编码</summary>
					_CallalorYzbm = dr["CallalorYzbm"].ToString();
					/// <summary>证件号码</summary>
					_CallalorSfz = dr["CallalorSfz"].ToString();
					/// <summary>实名认证</summary>
					_CallalorSmrz = dr["CallalorSmrz"].ToString();
					/// <summary>证件出生</summary>
					_CallalorCsrq = dr["CallalorCsrq"].ToString();
					/// <summary>头像地址</summary>
					_CallalorLogo = dr["CallalorLogo"].ToString();
					/// <summary>会员状态</summary>
					_CallalorHyzb = dr["CallalorHyzb"].ToString();
					/// <summary>总积分</summary>
					_CallalorZhjf = dr["CallalorZhjf"].ToString();
					/// <summary>账户余额</summary>
					_CallalorZhje = dr["CallalorZhje"].ToString();
					/// <summary>注册时间</summary>
					_CallalorJcsj = dr["CallalorJcsj"].ToString();
					/// <summary>注册IP地址</summary>
					_CallalorJcip = dr["CallalorJcip"].ToString();
					/// <summary>最后登录</summary>
					_CallalorDlsj = dr["CallalorDlsj"].ToString();
					/// <summary>登录次数</summary>
					_CallalorDlcs = dr["CallalorDlcs"].ToString();
					/// <summary>登录IP地址</summary>
					_CallalorDlip = dr["CallalorDlip"].ToString();
					/// <summary>是否停用</summary>
					_CallalorYn = dr["CallalorYn"].ToString();
					/// <summary>微信端标记</summary>
					_CallalorWxh = dr["CallalorWxh"].ToString();
					/// <summary>微信端账户</summary>
					_CallalorWxUser = dr["CallalorWxUser"].ToString();
					/// <summary>个性签名</summary>
					_CallalorQdsj = dr["CallalorQdsj"].ToString();
					/// <summary>第三方帐户</summary>
					_CallalorDsfId = dr["CallalorDsfId"].ToString();
					/// <summary>第三方平台</summary>
					_CallalorHyLb = dr["CallalorHyLb"].ToString();
					/// <summary>公司类别</summary>
					_CallalorLocXY = dr["CallalorLocXY"].ToString();
					/// <summary>入职时间</summary>
					_CallalorMz = dr["CallalorMz"].ToString();
					/// <summary>所属部门</summary>
					_CallalorJgdz = dr["CallalorJgdz"].ToString();

                    // _CallalorHyLb goes in as a parameter; an empty or non-numeric value finds no row.
                    Sql = "select CallalorSz from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=@p0";
					_CallalorTgYn = AldaRaData.GetFieldValue(Sql, "CallalorSz", _CallalorHyLb);
                    // The promotion count is chosen by member status inside the settings group
                    // whose CallalorDh is 'donforhyzb'; this subquery uses the table name
                    // Synedex_CallalorXtsz instead of the SjkQz() prefix.
                    Sql = "select CallalorSz from " + AllVar.SjkQz() + "CallalorXtsz where CallalorDjz=@p0 and CallalorLb=(select CallalorId from Synedex_CallalorXtsz where CallalorDh='donforhyzb')"; 
					_CallalorTgSl = AldaRaData.GetFieldValue(Sql, "CallalorSz", _CallalorHyzb);
				}
			}
		}
	}
}
