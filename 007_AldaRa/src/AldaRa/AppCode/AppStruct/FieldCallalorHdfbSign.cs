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
	///<summary>________微活动管理奖品表_单字段数据结构</summary>
	public struct FieldCallalorHdfbSign
	{
		/// <summary>ID编号 ，自动增加</summary>
		public int AsId{get;set;}
		/// <summary>微信唯一编号</summary>
		public string WechatId{get;set;}
		/// <summary>微信名</summary>
		public string AsName{get;set;}
		/// <summary>微信头像</summary>
		public string AsHead{get;set;}
		/// <summary>手机号码  微信绑定号码</summary>
		public string AsMobile{get;set;}
		/// <summary>奖品ID</summary>
		public string AsPrize{get;set;}
		/// <summary>中奖领取时间</summary>
		public string AsGetTime{get;set;}
		/// <summary>兑换时间</summary>
		public string AsAccTime{get;set;}
		/// <summary>签到标记  1是挂在CMS前台的 2是挂在微信后台的 n是挂在彩蛋的 区分给谁玩</summary>
		public string AsOverYn{get;set;}
		/// <summary>备注</summary>
		public string AsSignOver{get;set;}
		/// <summary>签入时间</summary>
		public string AmSignIn{get;set;}
		/// <summary>签入坐标</summary>
		public string AmSignInLoc{get;set;}
		/// <summary>签出时间</summary>
		public string AmSignOut{get;set;}
		/// <summary>签出坐标</summary>
		public string AmSignOutLoc{get;set;}
		/// <summary>签到时间</summary>
		public string AmSignTime{get;set;}
		/// <summary>签到坐标</summary>
		public string AmSignLoc{get;set;}
		/// <summary>订单号(AmMainPic 传参数OrderCodeMainPic)(AmLottery 传参数 OrderCode)(AmMoney 传参数 Amount)(AmGiftTicket 传参数 PrizeUrl)</summary>
		public string OrderId{get;set;}
		/// <summary>默认签到开关</summary>
		public string AmGiftTime{get;set;}
		/// <summary>食宿接送报名流程(AmGiftLoc 传参数 GetPrizeModel)</summary>
		public string AmGiftLoc{get;set;}
		/// <summary>特殊答谢单位领取设置(AmSginInDistance 传参数 thank_prizes)</summary>
		public string AmSginInDistance{get;set;}
		/// <summary>上传头像(AmSginOutDistance 传参数　pic)</summary>
		public string AmSginOutDistance{get;set;}
		/// <summary>公司(AsCompany 传参数 Company)</summary>
		public string AsCompany{get;set;}
		/// <summary>证件照(AsCertificate 传参数 Certificate)</summary>
		public string AsCertificate{get;set;}
	}
}
