/*
 * Checks a posted captcha against the one kept in session and sends the user back with a message
 * when they differ.
 */
using System;
using AldaRaSub;

namespace TalraRa.BeltedorModel
{
    /// <summary>验证码检查（图片由 yzm.aspx 生成，验证码存在会话 CallalorYzm）</summary>
    public static class HdhVerifiCode
    {
        /// <summary>提交的 CallalorYzm 与会话中的不同（不分大小写）时提示并返回</summary>
        public static void DoVerifiUserOk()
        {
            string code = AldaRaFun.FunGetSesVal("CallalorYzm");
            // An empty session value always fails, so a post with no stored code is rejected even
            // when the answer is empty.
            if (code.Length == 0 || !code.Equals(AldaRaFun.AldaRaRequest("CallalorYzm", 0), StringComparison.OrdinalIgnoreCase))
            {
                AldaRaFun.FunHistoryBack("验证码错误！");
            }
        }
    }
}
