/*
 * Holds three public static lookup tables, built when the class is first used, that map a short
 * key to either display text or two names joined by a comma in one string.
 */
using System.Collections.Generic;

namespace TalraRa.HdhPublic
{
    /// <summary>
    /// 文章字典样式
    /// </summary>
    public class HdhDictionary
    {


        /// <summary>
        /// 添加支付状态
        /// </summary>
        public static Dictionary<string, string> HdhDdglIsFk = new Dictionary<string, string>()
        {
            { "n", "等待付款" },
            { "y", "付款成功" },
            { "f", "付款确认" },
        };


        /// <summary>
        /// Keys are the ToString names of hdhShmk enum members, so renaming a member changes its
        /// key; each value holds two names separated by a comma.
        /// </summary>
        public static Dictionary<string, string> HdhShmkBdzd = new Dictionary<string, string>()
        {
            { TalraRa.HdhEnum.HdhOaEnum.hdhShmk.客户管理.ToString(), "CallalorKhxx,CallalorKhid" },
            { TalraRa.HdhEnum.HdhOaEnum.hdhShmk.客户合同.ToString(), "CallalorKhht,CallalorHtid" },
            { TalraRa.HdhEnum.HdhOaEnum.hdhShmk.客户售后.ToString(), "CallalorKhsh,CallalorShid" },
            { TalraRa.HdhEnum.HdhOaEnum.hdhShmk.客户签单.ToString(), "CallalorKhqd,CallalorQdid" },
            { TalraRa.HdhEnum.HdhOaEnum.hdhShmk.财务收支.ToString(), "CallalorCwsz,CallalorCwid" },
        };

        /// <summary>
        /// Each value is a name and a type joined by a comma; the last entry uses ntext and all the
        /// others nvarchar.
        /// </summary>
        public static Dictionary<string, string> HdhReplaceFieldValue = new Dictionary<string, string>()
        {
            { "文章标题", "CallalorMc,nvarchar" },
            { "文章作者", "CallalorZz,nvarchar" },
            { "文章来源", "CallalorLy,nvarchar" },
            { "文章关键词", "CallalorGjc,nvarchar" },
            { "文章摘要", "CallalorZy,nvarchar" },
            { "文章详情", "CallalorLr,ntext" },
        };
    }
}
