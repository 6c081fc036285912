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
	///<summary>________微活动管理分布表_单字段数据结构</summary>
	public struct FieldCallalorHdfb
	{
		/// <summary>ID编号，自动增加</summary>
		public int AmId{get;set;}
		/// <summary>活动名称</summary>
		public string AmName{get;set;}
		/// <summary>激励界面背景图</summary>
		public string AmBack{get;set;}
		/// <summary>背景音乐</summary>
		public string AmMusic{get;set;}
		/// <summary>获奖信息</summary>
		public string AmPrizes{get;set;}
		/// <summary>活动截止时间</summary>
		public string AmStr{get;set;}
		/// <summary>游戏次数</summary>
		public string AmEnd{get;set;}
		/// <summary>抽奖卡背景图</summary>
		public string AmOutline{get;set;}
		/// <summary>详情Demo</summary>
		public string AmDemo{get;set;}
		/// <summary>优惠券兑换码</summary>
		public string AmCode{get;set;}
		/// <summary>抽奖设置</summary>
		public string AmMost{get;set;}
		/// <summary>玩游戏需要输入的信息</summary>
		public string AmSigns{get;set;}
		/// <summary>活动须知</summary>
		public string AmOverman{get;set;}
		/// <summary>活动备注</summary>
		public string AmOverYn{get;set;}
		/// <summary>活动状态</summary>
		public string AmState{get;set;}
		/// <summary>预约幸运卡背景</summary>
		public string AmYn{get;set;}
		/// <summary>电子票券</summary>
		public string AmTicket{get;set;}
		/// <summary>电子二维码</summary>
		public string AmEwm{get;set;}
		/// <summary>有效期</summary>
		public string AmIvalid{get;set;}
		/// <summary>图文内容</summary>
		public string AmMainPic{get;set;}
		/// <summary>微信上的图</summary>
		public string AmWechatPic{get;set;}
		/// <summary>电子票券(签入)</summary>
		public string AmInTicket{get;set;}
		/// <summary>电子二维码(签入)</summary>
		public string AmInEwm{get;set;}
		/// <summary>签入时间(签入)</summary>
		public string AmInTime{get;set;}
		/// <summary>电子票券(签出)</summary>
		public string AmOutTicket{get;set;}
		/// <summary>电子二维码(签出)</summary>
		public string AmOutEwm{get;set;}
		/// <summary>签出时间(签出)</summary>
		public string AmOutTime{get;set;}
		/// <summary>奖品管理(签出)</summary>
		public string AmLottery{get;set;}
		/// <summary>签到地址(签入)</summary>
		public string AmAddr{get;set;}
		/// <summary>签到坐标(签入)</summary>
		public string AmLoc{get;set;}
		/// <summary>签到地址(签出)</summary>
		public string AmMoney{get;set;}
		/// <summary>签出坐标(签出)</summary>
		public string AmSignOver{get;set;}
		/// <summary>签到地图类型(签出)</summary>
		public string AmType{get;set;}
		/// <summary>礼物兑换开关(签出)</summary>
		public string AmGiftYn{get;set;}
		/// <summary>礼物兑换图片(签出)</summary>
		public string AmGiftEwm{get;set;}
		/// <summary>礼物兑换折扣券(签出)</summary>
		public string AmGiftTicket{get;set;}
		/// <summary>签到图片设置(签入)</summary>
		public string AmStrIsSignUp{get;set;}
		/// <summary>签到折扣设置(签入)</summary>
		public string AmStrIsSignIn{get;set;}
		/// <summary>签退图片设置(签出)</summary>
		public string AmIsSignIn{get;set;}
		/// <summary>签退折扣设置(签出)</summary>
		public string AmIsSignOut{get;set;}
		/// <summary>核销券图片(核销券)</summary>
		public string AmIsLottery{get;set;}
		/// <summary>路线图URL</summary>
		public string AmQqMapUrl{get;set;}
		/// <summary>列表展示</summary>
		public string AmIsList{get;set;}
		/// <summary>签到坐标</summary>
		public string AmSignInLoc{get;set;}
		/// <summary>签到范围</summary>
		public string AmSignInLimit{get;set;}
		/// <summary>签到地址</summary>
		public string AmSignInAddr{get;set;}
		/// <summary>签退坐标</summary>
		public string AmSignOutLoc{get;set;}
		/// <summary>签退范围</summary>
		public string AmSignOutLimit{get;set;}
		/// <summary>签退地址</summary>
		public string AmSignOutAddr{get;set;}
		/// <summary>签到内容</summary>
		public string AmSignField{get;set;}
	}
}
