/*
 * Static lookup tables shared across the program. They map payment status codes to display text,
 * module names to a "table,id column" pair, and article field labels to a "column,SQL type" pair,
 * and callers split those values on the comma.
 */
using TalraRa.BeltedorEnum;
using System.Collections.Generic;


namespace TalraRa.HdhPublic
{
    public   class HdhDictionary
    {

        /// <summary>
        /// Keys are the single-letter status codes "n", "y" and "f".
        /// </summary>
        public static Dictionary<string, string> HdhDdglIsFk = new Dictionary<string, string>() { { "n", "等待付款"}, {   "y","付款成功" },{   "f","付款确认" } };



        /// <summary>
        /// Keys come from the module enum's ToString, so renaming an enum member changes the key
        /// that callers look up.
        /// </summary>
        public static Dictionary<string, string> HdhShmkBdzd = new Dictionary<string, string>() { { BeltedorOaEnum.beltedorShmk.客户管理.ToString(), "CallalorKhxx,CallalorKhid"},
        {BeltedorOaEnum.beltedorShmk.客户合同.ToString(),"CallalorKhht,CallalorHtid"},
         {BeltedorOaEnum.beltedorShmk.客户售后.ToString(),"CallalorKhsh,CallalorShid"},
             {BeltedorOaEnum.beltedorShmk.客户签单.ToString(),"CallalorKhqd,CallalorQdid"},
              {BeltedorOaEnum.beltedorShmk.财务收支.ToString(),"CallalorCwsz,CallalorCwid"}


        };




        /// <summary>
        /// Each value names the target column and its SQL type, split on the comma.
        /// </summary>
        public static Dictionary<string, string> HdhReplaceFieldValue = new Dictionary<string, string>() { { "文章标题", "CallalorMc,nvarchar"},
        {"文章作者","CallalorZz,nvarchar"},
        {"文章来源","CallalorLy,nvarchar"},
        { "文章关键词","CallalorGjc,nvarchar"},
        { "文章摘要","CallalorZy,nvarchar"},
             {  "文章详情","CallalorLr,ntext"}


        };


    }//hdhdictionary

}
