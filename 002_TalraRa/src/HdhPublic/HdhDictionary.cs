using TalraRa.HdhEnum;
using System.Collections.Generic;


namespace TalraRa.HdhPublic
{
    public   class HdhDictionary
    {

        public static Dictionary<string, string> HdhDdglIsFk = new Dictionary<string, string>() { { "n", "等待付款"}, {   "y","付款成功" },{   "f","付款确认" } };



        public static Dictionary<string, string> HdhShmkBdzd = new Dictionary<string, string>() { { HdhOaEnum.hdhShmk.客户管理.ToString(), "CallalorKhxx,CallalorKhid"},
        {HdhOaEnum.hdhShmk.客户合同.ToString(),"CallalorKhht,CallalorHtid"},
         {HdhOaEnum.hdhShmk.客户售后.ToString(),"CallalorKhsh,CallalorShid"},
             {HdhOaEnum.hdhShmk.客户签单.ToString(),"CallalorKhqd,CallalorQdid"},
              {HdhOaEnum.hdhShmk.财务收支.ToString(),"CallalorCwsz,CallalorCwid"}


        };




        public static Dictionary<string, string> HdhReplaceFieldValue = new Dictionary<string, string>() { { "文章标题", "CallalorMc,nvarchar"},
        {"文章作者","CallalorZz,nvarchar"},
        {"文章来源","CallalorLy,nvarchar"},
        { "文章关键词","CallalorGjc,nvarchar"},
        { "文章摘要","CallalorZy,nvarchar"},
             {  "文章详情","CallalorLr,ntext"}


        };


    }//hdhdictionary

}
