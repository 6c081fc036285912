/*
 * Builds the admin page for big-screen draw events as an HTML string, using the HdhStruct layout
 * helpers. Its base link is made from AllVar.BeltedorHtglwj and the CallalorDalvobex value passed
 * in. The draw type comes from the BeltedorLx request value. The only type handled is 微信扫码抽奖,
 * whose page comes from BeltedorActiveSignDraw.SignDrawList.
 */
using System;
using AldaRa.AppCode.AppSys;
using TalraRa;
using AldaRaSub;

namespace AldaRa.AppCode.BeltedorAdmin
{
    /// <summary>
    /// 微活动
    /// </summary>
    public class BeltedorActive
    {
        /// <summary>
        /// Without a positive BeltedorLx, the method shows a menu with one link per draw type. With
        /// one, it opens the page for that type.
        /// </summary>
        public string BeltedorBigScreenLuckyDraw(string CallalorDalvobex)
        {
            string funout = "";
            string href = AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=" + CallalorDalvobex;

            //类型
            String BeltedorLx = AldaRaFun.AldaRaRequest("BeltedorLx");


            if (AldaRaFun.AldaRaGetNum(BeltedorLx) < 1)
            {
                funout = HdhStruct.AdminRightTop("大屏幕活动管理中心");
                funout += HdhStruct.AdminRightL();
                // The menu has one link per BeltedorDrawType member, with the member's name as the
                // text. For example, a member with value 1 links to href + "&BeltedorLx=1". A
                // member with a value below 1 would lead back to this menu.
                foreach (int melx in Enum.GetValues(typeof(BeltedorEnumMenu.BeltedorDrawType)))
                {
                    funout += HdhStruct.FunAnBackHref(Enum.GetName(typeof(BeltedorEnumMenu.BeltedorDrawType), melx), href + "&BeltedorLx=" + melx.ToString(), "auto");
                }
                funout += HdhStruct.AdminRightR();
                funout += HdhStruct.AdminRightFot();
            }
            else
            {
                int BeltedorLx_Num = AldaRaFun.AldaRaGetNum(BeltedorLx);

                // Any other positive type produces an empty string.
                if(BeltedorLx_Num== (int)BeltedorEnumMenu.BeltedorDrawType.微信扫码抽奖)
                {
                    BeltedorActiveSignDraw mActiveSignDraw = new BeltedorActiveSignDraw();
                    // The type is added to the link handed to SignDrawList, so links that page
                    // builds keep the selected type.
                    href = href + "&BeltedorLx=" + BeltedorLx;
                    funout += mActiveSignDraw.SignDrawList(CallalorDalvobex, href);

                }
            }

            return funout;
        }
    }
}
