/*
 * Builds the HTML for an admin page that manages member cards for the account in AllVar.WxUser,
 * choosing a screen from the request value HdhLx. Branch "1" edits that account's card settings
 * row in CallalorKhsz. Branch "2" issues numbered cards into CallalorKhsj. Branch "3" lists,
 * filters, pages and changes the state of those cards. Branch "4" keeps an ordered list of
 * description items in CallalorWzLb, with rich-text content in CallalorWzLr. Each write either
 * ends in an AldaRaFun.FunTsxx call with a return link, or emits a form whose hidden HdhLx/HdhDo
 * fields send the next post back into the same branch.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using TalraRa;
using FennoNor;
using AldaRaSub;
using AldaRa.AppCode.AppSys;

namespace AldaRa.AppCode
{
	public partial class HdhAdminMem
	{
		/// <summary>
		/// Returns the page body as one string, and every query is limited to AllVar.WxUser.
		/// CallalorKenbest is only echoed back in hidden fields named AllVar.HdhVarZblm so later
		/// posts keep it. CallalorType is added to every return link and hidden field so the same
		/// page reopens.
		/// </summary>
		public string hykglzx(string CallalorKenbest, string CallalorType)
		{
			// xz is read only in the default preview branch, for its CallalorLogo fallback, after
			// SetValue("y") has been called here.
			GetBeltedor xz = new GetBeltedor();
			xz.SetValue("y");

			// Paging state is used only by the card list in branch "3". That branch sets the page
			// size again and reads PageNow from the request.
			int CallalorPageSize = 20;
			int CallalorPageNow = 0;
            // These are assigned only inside the branch list that uses them, so none has a value
            // before the switch.
            int CallalorRsCount, CallalorPageCount;
            int CallalorNum;
			StringBuilder sbHtml=new StringBuilder();
			string CallalorLx = AldaRaFun.AldaRaRequest("HdhLx"); ;
			string CallalorDo = AldaRaFun.AldaRaRequest("HdhDo");
            string CallalorId, CallalorHyk, CallalorMc, CallalorJksj, CallalorSj, CallalorLr;
            // The card settings fields keep these initial values when the account has no
            // CallalorKhsz row yet. The form in branch "1" then shows them as defaults.
            string CallalorMc1 = "", CallalorQz = "", CallalorBy = "", CallalorXfhg = "", CallalorXfmm = "123456";
			string CallalorSql = "";
			// Holds one CSS class per side-menu link in branch "3", where it is rebuilt so the
			// selected entry is xan_red. Branch "4" reads only its first entry and later reuses
			// the variable for an item id.
			string CallalorZcss = "xan_blue,xan_blue,xan_blue,xan_blue,xan_blue,xan_blue";
            string CallalorTxt1, CallalorTxt2, CallalorLb;
			// Base return link: the AdminHref value stored in the session plus CallalorType.
			// Branches "3" and "4" append their HdhLx to it, and the link builders append HdhDo
			// and ids.
			string CallalorLsll = AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorType; ;
			//关键词
			string CallalorGjc = AldaRaFun.AldaRaRequest("CallalorGjc"); ;
			// General scratch variables that each branch reuses with its own meaning: a card id, a
			// status label, a padded number, an image path, and so on. They are not tied to any
			// one field.
			string CallalorDone = "n", CallalorDtwo = "n", CallalorDthr = "", CallalorDfou = "", CallalorDfiv = "", CallalorDsix = "", CallalorDsvn = "", CallalorDnie = "";

            BeltedorSetXm xmxm = new BeltedorSetXm();

            BeltedorAllCw xmcw = new BeltedorAllCw();

			// HdhLx picks the screen; any unlisted value, including an empty one, falls to the
			// card preview.
			switch (CallalorLx)
			{
				case "1":
					// A count query runs first, so the five-column read below happens only when
					// the account already has a settings row.
					CallalorSql = "select count(CallalorWxUser) from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorKhsz where CallalorWxUser='" + AllVar.WxUser + "'";
					if (AldaRaData.CountCmd(CallalorSql) > 0)
					{
						CallalorSql = "select CallalorMc,CallalorQz,CallalorBy,CallalorXfhg,CallalorXfmm from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorKhsz where CallalorWxUser='" + AllVar.WxUser + "'";
						using (DataTable dt = AldaRaData.GetDataTable(CallalorSql))
						{
							// Only the first row is read, so the code treats the settings as at
							// most one row per CallalorWxUser.
							if (dt.Rows.Count > 0)
							{
								CallalorMc1 = dt.Rows[0][0].ToString();
								CallalorQz = dt.Rows[0][1].ToString();
								CallalorBy = dt.Rows[0][2].ToString();
								CallalorXfhg = dt.Rows[0][3].ToString();
								CallalorXfmm = dt.Rows[0][4].ToString();
							}
						}
					}
					// "szok" arrives only from the hidden HdhDo field of the form built below.
					// Without it the branch shows the form instead of saving.
					if (CallalorDo == "szok")
					{
						// Text values are cut to 20, 4, 20 and 20 characters, matching the limits
						// shown beside the form fields. CallalorXfhg goes through AldaRaGetNum, so
						// it is placed in the SQL unquoted as a number.
						CallalorMc1 = AldaRaFun.AldaRaRequestSubStr("CallalorMc", 20);
						CallalorQz = AldaRaFun.AldaRaRequestSubStr("CallalorQz", 4);
						CallalorBy = AldaRaFun.AldaRaRequestSubStr("CallalorBy", 20);
						CallalorXfhg = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorXfhg")).ToString();
						CallalorXfmm = AldaRaFun.AldaRaRequestSubStr("CallalorXfmm", 20);
						CallalorSql = "select count(CallalorWxUser) from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorKhsz where CallalorWxUser='" + AllVar.WxUser + "'";
						// The row is checked again at save time to choose between update and
						// insert, so each account keeps a single settings row.
						if (AldaRaData.CountCmd(CallalorSql) > 0)
						{
							CallalorSql = "update" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorKhsz set CallalorMc='" + SqlStr(CallalorMc1) + "',CallalorQz='" + SqlStr(CallalorQz) + "',CallalorBy='" + SqlStr(CallalorBy) + "',CallalorXfhg=" + CallalorXfhg + ",CallalorXfmm='" + SqlStr(CallalorXfmm) + "' where CallalorWxUser='" + AllVar.WxUser + "'";
						}
						else
						{
							CallalorSql = "insert into" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorKhsz(CallalorMc,CallalorQz,CallalorBy,CallalorXfhg,CallalorXfmm,CallalorWxUser) values('" + SqlStr(CallalorMc1) + "','" + SqlStr(CallalorQz) + "','" + SqlStr(CallalorBy) + "'," + CallalorXfhg + ",'" + SqlStr(CallalorXfmm) + "','" + AllVar.WxUser + "')";
						}
						AldaRaData.ExecuteCmd(CallalorSql);
						// After saving, the return link carries HdhLx=1, so the settings screen
						// opens again with the stored values.
						AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, CallalorLsll + "&HdhLx=" + CallalorLx);
					}
					else
					{
						// The settings form posts back with HdhLx=1 and HdhDo=szok, both set in
						// the hidden fields near its end.
						sbHtml.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
						sbHtml.Append("<form action=\"?action=ok\" method=\"post\">");
						sbHtml.Append("<tr class='bjsls'><td width=\"10\"></td>\n");
						sbHtml.Append("<td width=\"130\"><b class='white'>项目</b></td>\n");
						sbHtml.Append("<td><b class='white'>参数值</b></td>\n");
						sbHtml.Append("<td width=\"20\"></td></tr>\n");
						sbHtml.Append("<tr><td></td>\n<td>会员卡名称：</td>\n");
						sbHtml.Append("<td>" + HdhStruct.BtnSubList("CallalorMc", CallalorMc1, "text", "", "") + "<i>限10个字符</i></td>\n<td></td></tr>\n");
						sbHtml.Append("<tr><td></td>\n<td>卡号前缀：</td>\n");
						sbHtml.Append("<td>" + HdhStruct.BtnSubList("CallalorQz", CallalorQz, "text", "", "") + "<i>限4个字符</i></td>\n<td></td></tr>\n");
						sbHtml.Append("<tr><td></td>\n<td>口号标语：</td>\n");
						sbHtml.Append("<td>" + HdhStruct.BtnSubList("CallalorBy", CallalorBy, "text", "", "") + "<i>限20个字符</i></td>\n<td></td></tr>\n");
						sbHtml.Append("<tr><td></td>\n<td>消费兑换积分比例：</td>\n");
						sbHtml.Append("<td>" + HdhStruct.BtnSubList("CallalorXfhg", CallalorXfhg, "text", "", "") + "元兑换1个积分</td>\n<td></td></tr>\n");
						sbHtml.Append("<tr><td></td>\n<td>兑换管理密码：</td>\n");
						sbHtml.Append("<td>" + HdhStruct.BtnSubList("CallalorXfmm", CallalorXfmm, "text", "", "") + "<i>限20个字符</i></td>\n<td></td></tr>\n");
						sbHtml.Append("<tr><td></td>\n");
						sbHtml.Append("<td colspan=\"2\">" + HdhStruct.BtnSubList("", "设置会员卡参数", "submit", "an", "") + "</td>\n<td></td></tr>\n");
						// The hidden fields carry the routing values. Leaving any out would send
						// the post to a different branch or page.
						sbHtml.Append(HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest) + HdhStruct.BtnSubHide("CallalorType", CallalorType));
						sbHtml.Append(HdhStruct.BtnSubHide("HdhLx", CallalorLx) + HdhStruct.BtnSubHide("HdhDo", "szok"));
						sbHtml.Append("</form>");
						sbHtml.Append("</table>\n");
					}
					break;
				// Card issuing needs the settings row for its prefix. Without a row, or with an
				// empty prefix, FunTsxx is called with a link to the settings screen.
				case "2":
					CallalorSql = "select count(CallalorWxUser) from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorKhsz where CallalorWxUser='" + AllVar.WxUser + "'";
					if (AldaRaData.CountCmd(CallalorSql) > 0)
					{
						CallalorSql = "select CallalorQz from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorKhsz where CallalorWxUser='" + AllVar.WxUser + "'";
						CallalorQz = AldaRaData.GetFieldValue(CallalorSql, "CallalorQz");
                        // The prefix must have at least one character. The shown code does not
                        // return after this call, so the lines below still run with the empty
                        // prefix.
                        if (CallalorQz.Length < 1)
                            AldaRaFun.FunTsxx("请设置卡号前缀，至少一个字母", CallalorLsll + "&HdhLx=1");
					}
					else
						AldaRaFun.FunTsxx("请设置会员卡参数", CallalorLsll);

					// CallalorDthr is the digit count of a card number: the fixed total length
					// minus the prefix length. For example, a length of 10 and the prefix "AB"
					// leave 8 digits.
					CallalorDthr = (AllVar.HdhCardLong - CallalorQz.Length).ToString();
					// Default batch size, used when the posted quantity is zero.
					CallalorDnie = "500";
					CallalorSql = "select count(CallalorWxUser) from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorKhsj where CallalorWxUser='" + AllVar.WxUser + "'";
					// With no cards yet, the next number is 1 padded to the digit count, e.g.
					// "00000001". The last-issued label is shown as text instead of a number.
					if (AldaRaData.CountCmd(CallalorSql) == 0)
					{
						CallalorDfou = "1";
						CallalorDfou = CallalorDfou.PadLeft(AldaRaFun.AldaRaGetNum(CallalorDthr), '0');
						CallalorDfiv = "还没有发过卡";
					}
					else
					{
						// The newest card is the one with the highest CallalorId. Its number has
						// the prefix removed with Replace, which strips every occurrence of the
						// prefix, not only the leading one. The rest is parsed as a number.
						CallalorSql = "select top 1 CallalorKh from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorKhsj where CallalorWxUser='" + AllVar.WxUser + "' order by CallalorId desc";
						CallalorDfou = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(CallalorSql, "CallalorKh").Replace(CallalorQz, "")).ToString();
						CallalorDfiv = CallalorDfou;
						// Worked through: last card "AB00000041" gives 41. CallalorDfiv (last
						// issued) becomes "00000041" and CallalorDfou (next to issue) becomes
						// "00000042" after padding below.
						CallalorDfou = (AldaRaFun.AldaRaGetNum(CallalorDfou.Replace(CallalorQz, "")) + 1).ToString();
						CallalorDfiv = AldaRaFun.AldaRaGetNum(CallalorDfiv.Replace(CallalorQz, "")).ToString();
						CallalorDfiv = CallalorDfiv.PadLeft(AllVar.HdhCardLong - CallalorQz.Length, '0');
						CallalorDfou = CallalorDfou.PadLeft(AllVar.HdhCardLong - CallalorQz.Length, '0');
					}
					if (CallalorDo == "szok")
					{
						// The quantity comes from the CallalorSl field. A zero result, from an
						// empty or zero entry, keeps the default of 500.
						CallalorDsvn = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSl")).ToString();
						if (CallalorDsvn != "0")
						{
							CallalorDnie = CallalorDsvn;
						}
						// Inserts CallalorDnie cards in a row, each marked CallalorYn='y'. The
						// counter is kept as an unpadded number and padded again on each pass.
						// Starting at "00000042", the first insert is AB00000042 and the counter
						// then becomes "43", which is padded to 00000043 on the next pass.
						for (int i = 1; i <= AldaRaFun.AldaRaGetNum(CallalorDnie); i++)
						{
							CallalorDsix = CallalorQz + CallalorDfou.PadLeft(AllVar.HdhCardLong - CallalorQz.Length, '0');
							CallalorSql = "insert into" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorKhsj(CallalorKh,CallalorWxUser,CallalorYn) values('" + SqlStr(CallalorDsix) + "','" + AllVar.WxUser + "','y')";
							AldaRaData.ExecuteCmd(CallalorSql);
							CallalorDfou = (AldaRaFun.AldaRaGetNum(CallalorDfou) + 1).ToString();
						}
						// The success message gets its placeholder AllVar.HdhReplacelabel replaced
						// by the number of cards issued.
						AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Cgzjhyk.Replace(AllVar.HdhReplacelabel, CallalorDnie), CallalorLsll + "&HdhLx=" + CallalorLx);
					}
					else
					{
						sbHtml.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
						sbHtml.Append("<form action=\"?action=ok\" method=\"post\">");
						sbHtml.Append("<tr class='bjsls'><td width=\"10\"></td>\n");
						sbHtml.Append("<td width=\"130\"><b class='white'>项目</b></td>\n");
						sbHtml.Append("<td><b class='white'>参数值</b></td>\n");
						sbHtml.Append("<td width=\"20\"></td></tr>\n");
						sbHtml.Append("<tr><td></td>\n<td>卡号前置：</td>\n");
						// Read-only rows show the prefix, the next number to issue and the last
						// one issued. Only the quantity is an input.
						sbHtml.Append("<td>" + CallalorQz + "</td>\n<td></td></tr>\n");
						sbHtml.Append("<tr><td></td>\n<td>起始卡号：</td>\n");
						sbHtml.Append("<td>" + CallalorQz + CallalorDfou + "</td>\n<td></td></tr>\n");
						sbHtml.Append("<tr><td></td>\n<td>发卡张数：</td>\n");
						sbHtml.Append("<td>" + HdhStruct.BtnSubList("CallalorSl", CallalorDnie, "text", "", "") + "<b>张</b></td>\n<td></td></tr>\n");
						sbHtml.Append("<tr><td></td>\n<td>最近发卡：</td>\n");
						sbHtml.Append("<td>" + CallalorQz + CallalorDfiv + "</td>\n<td></td></tr>\n");
						// The submit button posts HdhDo=szok, which runs the issuing loop above
						// with the entered quantity.
						sbHtml.Append("<td colspan=\"2\">" + HdhStruct.BtnSubList("", "我要发卡", "submit", "an", "") + "</td>\n<td></td></tr>\n");
						sbHtml.Append(HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest) + HdhStruct.BtnSubHide("CallalorType", CallalorType));
						sbHtml.Append(HdhStruct.BtnSubHide("HdhLx", CallalorLx) + HdhStruct.BtnSubHide("HdhDo", "szok"));
						sbHtml.Append("</form>");
						sbHtml.Append("</table>\n");
					}
					break;
                // Card management: a left menu of filters plus a search box, and on the right
                // either an action or the paged card list.
                case "3":
                    // Adds HdhLx to the base link, so every menu and row link below returns to
                    // this branch.
                    CallalorLsll += "&HdhLx=" + CallalorLx;
                    // Rebuilds the six-entry class list, marking red the entry whose index equals
                    // the numeric HdhDo. For HdhDo=2 the list becomes
                    // "xan_blue,xan_blue,xan_red,xan_blue,xan_blue,xan_blue".
                    for (int i = 0; i <= CallalorZcss.Split(',').Length - 1; i++)
                    {
                        if (i == AldaRaFun.AldaRaGetNum(CallalorDo))
                        {
                            if (i == 0)
                            {
                                CallalorDthr = "xan_red";
                            }
                            else
                            {
                                CallalorDthr += ",xan_red";
                            }
                        }
                        else
                        {
                            if (i == 0)
                            {
                                CallalorDthr = "xan_blue";
                            }
                            else
                            {
                                CallalorDthr += ",xan_blue";
                            }
                        }
                    }
                    CallalorZcss = CallalorDthr;

					sbHtml.Append("<table border=\"0\" width=\"100%\"><tr><td width=100 valign=\"top\">");
                    // Each menu link takes the label at the same index of AllVar.HdhWhykCd and the
                    // class at the same index of CallalorZcss, split on AllVar.VarFglDh. Both must
                    // have at least six parts. Links 1–4 set HdhDo to the filter number.
                    sbHtml.Append(HdhStruct.FunAnBackHrefCss(AllVar.HdhWhykCd.Split(AllVar.VarFglDh)[0], CallalorLsll, CallalorZcss.Split(AllVar.VarFglDh)[0], "auto", ""));
                    sbHtml.Append(HdhStruct.FunAnBackHrefCss(AllVar.HdhWhykCd.Split(AllVar.VarFglDh)[1], CallalorLsll + "&HdhDo=1", CallalorZcss.Split(AllVar.VarFglDh)[1], "auto", ""));
                    sbHtml.Append(HdhStruct.FunAnBackHrefCss(AllVar.HdhWhykCd.Split(AllVar.VarFglDh)[2], CallalorLsll + "&HdhDo=2", CallalorZcss.Split(AllVar.VarFglDh)[2], "auto", ""));
                    sbHtml.Append(HdhStruct.FunAnBackHrefCss(AllVar.HdhWhykCd.Split(AllVar.VarFglDh)[3], CallalorLsll + "&HdhDo=3", CallalorZcss.Split(AllVar.VarFglDh)[3], "auto", ""));
                    sbHtml.Append(HdhStruct.FunAnBackHrefCss(AllVar.HdhWhykCd.Split(AllVar.VarFglDh)[4], CallalorLsll + "&HdhDo=4", CallalorZcss.Split(AllVar.VarFglDh)[4], "auto", ""));
                    // The sixth link asks for confirmation and sends HdhDo=5, which deletes the
                    // account's cards whose CallalorYh is 'n' (see case "5" below).
                    sbHtml.Append(HdhStruct.FunAnBackHrefCssTsxx(AllVar.HdhWhykCd.Split(AllVar.VarFglDh)[5], CallalorLsll + "&HdhDo=5", CallalorZcss.Split(AllVar.VarFglDh)[5], BeltedorSetTs.Tsxx_Qcsywyjl));
                    // The search form posts CallalorGjc with no HdhDo, so it lands in the default
                    // list and that value filters the rows.
                    sbHtml.Append("<form action=\"?action=ok\" method=\"post\"><b>卡号或用户名：</b><br>");
                    sbHtml.Append(HdhStruct.BtnSubList("CallalorGjc", CallalorGjc, "text", "\" style=\"width:90%;",""));
                    sbHtml.Append(HdhStruct.BtnSubList("", BeltedorSetAn.An_Tj, "submit", "\" style=\"width:90%;",""));
                    sbHtml.Append(HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest) + HdhStruct.BtnSubHide("CallalorType", CallalorType));
                    sbHtml.Append(HdhStruct.BtnSubHide("HdhLx", CallalorLx) + "</form>");
                    sbHtml.Append("</td><td valign=\"top\">");
					
                    // HdhDo here is either an action ("zt", "zc", "5") or a list filter ("1"–"4"
                    // or empty), which the default case handles.
                    switch (CallalorDo)
					{
						// "xg" emits nothing in the right-hand cell; only the closing tags after
						// the switch follow.
						case "xg":
							break;
						
						// Sets CallalorYn for one card to the posted CallalorZt. The row links
						// send "n" to disable a card and "y" to enable it. The id passes through
						// AldaRaGetNum before it goes into the SQL.
						case "zt":
							CallalorDone = AldaRaFun.AldaRaRequest("CallalorZt"); ;
							CallalorDtwo = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString() ;
							CallalorSql = "update " + AllVar.SjkQz() + "CallalorKhsj Set CallalorYn='" + SqlStr(CallalorDone) + "' Where CallalorId=" + CallalorDtwo + " and CallalorWxUser='" + AllVar.WxUser + "'";
							AldaRaData.ExecuteCmd(CallalorSql);
							AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, CallalorLsll);
							break;
						
						// Sets CallalorYh to 'n' for one card. The list filters "3" and "4" split
						// cards on that value, and the row link for this action appears only while
						// it is not already 'n'.
						case "zc":
							CallalorDone = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
							CallalorSql = "update " + AllVar.SjkQz() + "CallalorKhsj Set CallalorYh='n' Where CallalorId=" + CallalorDone + " and CallalorWxUser='" + AllVar.WxUser + "'";
							AldaRaData.ExecuteCmd(CallalorSql);
							AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, CallalorLsll);
							break;

						// Removes every card of this account whose CallalorYh is 'n', i.e. cards
						// put into that state by "zc".
						case "5":
							AldaRaData.ExecuteCmd("delete from " + AllVar.SjkQz() + "CallalorKhsj where CallalorYh='n' and CallalorWxUser='" + AllVar.WxUser + "'");
							AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, CallalorLsll);
							break;

						// The list view. It stores the current link with HdhDo in the session so
						// the pager and later returns keep the same filter.
						default:
							HttpContext.Current.Session[AllVar.PageHref] = CallalorLsll + "&HdhDo=" + CallalorDo;
							CallalorPageSize = 20;
							CallalorPageNow = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow"));
							// A missing or zero PageNow means the first page.
							if (CallalorPageNow == 0)
							{
								CallalorPageNow = 1;
							}
							// The base WHERE clause; AllVar.DVarSpace separates it from the table
							// name it is appended to. The numbered filters add a condition on
							// CallalorYn (1, 2) or CallalorYh (3, 4).
							CallalorTxt1 = AllVar.DVarSpace + "where CallalorWxUser='" + AllVar.WxUser + "'";
							switch (CallalorDo)
							{
								case "1":
									CallalorTxt1 = CallalorTxt1 + " and CallalorYn='y'";
									break;
								case "2":
									CallalorTxt1 = CallalorTxt1 + " and CallalorYn='n'";
									break;
								case "3":
									CallalorTxt1 = CallalorTxt1 + " and CallalorYh='n'";
									break;
								case "4":
									CallalorTxt1 = CallalorTxt1 + " and CallalorYh<>'n'";
									break;
							}
							// A keyword matches part of the card number or of CallalorYh. It is
							// also added to the stored page link so paging keeps the search.
							if (!string.IsNullOrEmpty(CallalorGjc))
							{
								CallalorTxt1 += " and ( CallalorKh like '%" + SqlStr(CallalorGjc) + "%' Or CallalorYh like '%" + SqlStr(CallalorGjc) + "%')";
                                HttpContext.Current.Session[AllVar.PageHref] = HttpContext.Current.Session[AllVar.PageHref] + "&CallalorGjc=" + CallalorGjc;
							}
							CallalorSql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorKhsj" + CallalorTxt1;
							CallalorRsCount = AldaRaData.CountCmd(CallalorSql);
							// Integer page count. For 45 rows with 20 per page: (45-1)/20+1 = 3.
							// For 0 rows: (-1)/20 truncates to 0, giving 1.
							CallalorPageCount = (CallalorRsCount - 1) / CallalorPageSize + 1;
							// Clamps a requested page past the end to the last page.
							if (CallalorPageNow > CallalorPageCount)
							{
								CallalorPageNow = CallalorPageCount;
							}
							// Page 1 takes the first CallalorPageSize rows. Later pages exclude
							// the ids of the first (PageNow-1)*PageSize rows in the same
							// CallalorJksj order, so page 3 skips 40 rows. Both queries must keep
							// the same ordering and filter for pages not to overlap.
							if (CallalorPageNow < 2)
							{
                                // The subquery fetches CallalorXm from CallalorHysj for the member
                                // whose CallalorYh matches the card's, and returns it as the
                                // holder column.
                                CallalorSql = "select top " + CallalorPageSize +
                                                    " CallalorId,CallalorKh,CallalorJksj,CallalorKksj,CallalorYh,CallalorYn,(select CallalorXm from " + AllVar.SjkQz() + "CallalorHysj Where CallalorYh=" + AllVar.SjkQz() + "CallalorKhsj.CallalorYh) as CallalorXm from " + AllVar.SjkQz() +
                                                    "CallalorKhsj" + CallalorTxt1 + " order by  CallalorJksj Asc";
							}
							else
							{
                                CallalorSql = "select top " + CallalorPageSize + " CallalorId,CallalorKh,CallalorJksj,CallalorKksj,CallalorYh,CallalorYn,(select CallalorXm from " + AllVar.SjkQz() + "CallalorHysj Where CallalorYh=" + AllVar.SjkQz() + "CallalorKhsj.CallalorYh) as CallalorXm from " + AllVar.SjkQz() +
													"CallalorKhsj" + CallalorTxt1 + " And CallalorId Not In(select top " + ((CallalorPageNow - 1) * CallalorPageSize) + " CallalorId from " + AllVar.SjkQz() + "CallalorKhsj " + CallalorTxt1 +
													" order by  CallalorJksj Asc) order by  CallalorJksj Asc";
							}
							sbHtml.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
							sbHtml.Append("<form action=\"?action=ok\" method=\"post\">");
							sbHtml.Append("<tr class='bjsls'><td width=\"10\"></td>\n");
							sbHtml.Append("<td width=\"200\"><b class='white'>卡号</b></td>\n");
							sbHtml.Append("<td width=\"80\"><b class='white'>是否领取</b></td>\n");
                            sbHtml.Append("<td width=\"80\"><b class='white'>领取人</b></td>\n");
                            sbHtml.Append("<td width=\"120\"><b class='white'>建卡时间</b></td>\n");
                            sbHtml.Append("<td width=\"120\"><b class='white'>领卡时间</b></td>\n");
							sbHtml.Append("<td width=\"80\"><b class='white'>状态</b></td>\n");
							sbHtml.Append("<td><b class='white'>卡号管理</b></td>\n");
							sbHtml.Append("<td width=\"20\"></td></tr>\n");
							using (DataTable dt = AldaRaData.GetDataTable(CallalorSql))
							{
								foreach (DataRow dr in dt.Rows)
								{
                                    CallalorDone = dr["CallalorId"].ToString();
                                    CallalorSj = dr["CallalorKh"].ToString(); ;
                                    CallalorDtwo = dr["CallalorJksj"].ToString(); ;
                                    CallalorDthr = dr["CallalorKksj"].ToString(); ;
                                    CallalorDfou = dr["CallalorYh"].ToString(); ;
                                    CallalorDfiv = dr["CallalorYn"].ToString();
                                    CallalorDsix = dr["CallalorXm"].ToString();

									// A card counts as claimed when a holder name was found. Cards
									// with CallalorYn other than 'y' are shown in red as invalid.
									if (string.IsNullOrEmpty(CallalorDsix))
									{
										CallalorDsvn = "未领取";
									}
									else
									{
										CallalorDsvn = "已领取";
									}
									if (CallalorDfiv == "y")
									{
										CallalorDnie = "正常卡";
									}
									else
									{
										CallalorDnie = "<span class=\"red\">无效卡</span>";
									}
									sbHtml.Append("<tr><td width=\"10\"></td>\n");
                                    sbHtml.Append("<td>" + CallalorSj + "(" + CallalorDsix + ")</td>\n");
									sbHtml.Append("<td>" + CallalorDsvn + "</td>\n");
                                    sbHtml.Append("<td>" + CallalorDsix + "</td>\n");
                                    sbHtml.Append("<td>" + CallalorDtwo + "</td>\n");
									sbHtml.Append("<td>" + CallalorDthr + "</td>\n");
									sbHtml.Append("<td>" + CallalorDnie + "</td>\n");
									sbHtml.Append("<td>");
									// Each row offers the "zc" action while CallalorYh is not 'n'.
									// It also offers a disable or enable toggle that depends on
									// CallalorYn, and each action asks for confirmation.
									if (CallalorDfou != "n")
                                        sbHtml.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Zc, CallalorLsll + "&HdhDo=zc&CallalorId=" + CallalorDone, "anblue", BeltedorSetTs.Tsxx_Qdzcwwyq));
									if (CallalorDfiv == "y")
                                        sbHtml.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sd, CallalorLsll + "&HdhDo=zt&CallalorZt=n&CallalorId=" + CallalorDone, "anblue", BeltedorSetTs.Tsxx_Gbcgn));
									else
                                        sbHtml.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Qiy, CallalorLsll + "&HdhDo=zt&CallalorZt=y&CallalorId=" + CallalorDone, "anonered", BeltedorSetTs.Tsxx_Kqcgn));
									sbHtml.Append("</td>\n");
									sbHtml.Append("<td></td></tr>\n");
								}
							}
							sbHtml.Append("</table>\n");
							// The pager is built from the total count and the page link stored in
							// the session above.
							sbHtml.Append(BeltedorGetFun.FunGetPage(CallalorRsCount, CallalorPageSize, CallalorPageNow, AldaRaFun.FunGetSesVal(AllVar.PageHref)));
							break;
					}
					sbHtml.Append("</td></tr>\n</table>\n");
					break;
				case "4":
					// CallalorLb stays "0" for the whole branch. It is written and matched as
					// CallalorDlb in CallalorWzLr, and stored as CallalorDlb for new items.
					CallalorLb = "0";

					CallalorLsll += "&HdhLx=" + CallalorLx;
					sbHtml.Append("<table border=\"0\" width=\"100%\"><tr><td width=110 valign=\"top\" align=\"left\">");
                    // The first menu link has no HdhDo and opens the item list editor. The links
                    // below open each item's content with HdhDo=zlr.
                    sbHtml.Append(HdhStruct.FunAnBackHrefCss("使用说明项目", CallalorLsll, CallalorZcss.Split(AllVar.VarFglDh)[0], "auto", ""));

                    // Items belong to this screen when CallalorHy='y' and CallalorDh equals
                    // AllVar.HdhMemberWkSm. They are listed in CallalorPl order, the same order
                    // the up/down actions swap.
                    CallalorSql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorHy='y' And CallalorDh='" + AllVar.HdhMemberWkSm + "' Order by CallalorPl Asc";
					using (DataTable dt = AldaRaData.GetDataTable(CallalorSql))
					{
						foreach (DataRow dr in dt.Rows)
						{
							 CallalorId = dr[0].ToString();
                             CallalorHyk = dr[1].ToString(); ;
                             sbHtml.Append(HdhStruct.FunAnBackHrefCss(CallalorHyk, CallalorLsll + "&HdhDo=zlr&CallalorZlb=" + CallalorId, CallalorZcss.Split(AllVar.VarFglDh)[0], "auto", ""));
						}
					}
					sbHtml.Append("</td><td valign=\"top\">");
					switch (CallalorDo)
					{
						// Saves the content posted by the "zlr" form. CallalorZcss now holds the
						// numeric item id from CallalorZlb. The name and keyword are cut to 50
						// characters and the summary to 150. The editor HTML comes from the hidden
						// CallalorLr field.
						case "zok":
							CallalorZcss = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb")).ToString();
                            CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                            CallalorMc = AldaRaFun.AldaRaRequestSubStr("CallalorMc", 50);
                            CallalorDone = AldaRaFun.AldaRaRequestSubStr("CallalorGjc", 50);
							CallalorDtwo = AldaRaFun.AldaRaRequestSubStr("CallalorZy", 150);
                            CallalorHyk = AldaRaFun.AldaRaRequest("CallalorSj");
                            CallalorJksj = AldaRaFun.AldaRaRequest("CallalorLr");
							// Relative paths written by the editor as "net/../../" are shortened
							// to "../" before storing.
							CallalorJksj = CallalorJksj.Replace("net/../../", "../");
							CallalorSj = CallalorMc;
							// One content row per item id and CallalorDlb pair: an existing row is
							// updated, otherwise one is inserted as enabled.
							CallalorSql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + CallalorZcss + AllVar.DVarSpace + "And CallalorDlb=" + CallalorLb;
							if (AldaRaData.CountCmd(CallalorSql) > 0)
							{
								CallalorSql = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorMc='" + SqlStr(CallalorMc) + "',CallalorGjc='" + SqlStr(CallalorDone) + "',CallalorZy='" + SqlStr(CallalorDtwo) + "',CallalorLr='" + SqlStr(CallalorJksj) + "',CallalorSj='" + SqlStr(CallalorHyk) + "' where CallalorLb=" + CallalorZcss + AllVar.DVarSpace + "And CallalorDlb=" + CallalorLb;
							}
							else
							{
								CallalorSql = "insert into " + AllVar.SjkQz() + "CallalorWzLr(CallalorLb,CallalorDlb,CallalorMc,CallalorGjc,CallalorZy,CallalorLr,CallalorSj,CallalorYn) values(" + CallalorZcss + "," + CallalorLb + ",'" + SqlStr(CallalorMc) + "','" + SqlStr(CallalorDone) + "','" + SqlStr(CallalorDtwo) + "','" + SqlStr(CallalorJksj) + "','" + SqlStr(CallalorHyk) + "','y')";
							}
							AldaRaData.ExecuteCmd(CallalorSql);
							// Any CallalorSctp rows for this user are copied into CallalorScLr
							// under this item. The copy keeps the full name and a name cut to 28
							// characters (a 40-character name keeps its first 28). The staged rows
							// are then deleted, so they attach only once.
							CallalorSql = "select count(CallalorWj) from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'" ;
							if (AldaRaData.CountCmd(CallalorSql) > 0)
							{
								CallalorSql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
								using (DataTable dt = AldaRaData.GetDataTable(CallalorSql))
								{
									foreach (DataRow dr in dt.Rows)
									{
                                        CallalorDtwo = dr["CallalorWj"].ToString();
										CallalorSql = "insert into " + AllVar.SjkQz() + "CallalorScLr(CallalorLb,CallalorBm,CallalorMc,CallalorWj,CallalorBh) values(" + CallalorZcss + ",'" + SqlStr(CallalorSj) + "','" + SqlStr(CallalorMc.Trim().Substring(0, Math.Min(28, CallalorMc.Trim().Length))) + "','" + CallalorDtwo + "'," + AldaRaFun.AldaRaGetNum(CallalorId) + ")";
										AldaRaData.ExecuteCmd(CallalorSql);
									}
								}
								CallalorSql = "delete from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
								AldaRaData.ExecuteCmd(CallalorSql);
							}
							// Returns to the editor of the same item so the saved content is shown
							// again.
							AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, CallalorLsll + "&HdhDo=zlr&CallalorZlb=" + CallalorZcss);
							break;
						
						// Opens the content editor for the item in CallalorZlb. A non-zero id must
						// exist in CallalorWzLb, otherwise FunHistoryBack is called with an error.
						case "zlr":
							CallalorZcss = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb")).ToString();
							if (CallalorZcss != "0")
							{
								CallalorSql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorZcss;
								if (AldaRaData.CountCmd(CallalorSql) == 0)
                                    AldaRaFun.FunHistoryBack(xmcw.Error_Jlbcz);
							}

							// With no content row yet, the form starts empty with CallalorId "0".
							// The heading is the item name, taken from CallalorWzlm when the id is
							// 0.
							CallalorSql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + CallalorZcss + " And CallalorDlb=" + CallalorLb;
							if (AldaRaData.CountCmd(CallalorSql) == 0)
							{
								CallalorId = "0";
								if (CallalorZcss == "0")
								{
									CallalorSql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorLb;
									CallalorMc = AldaRaData.GetFieldValue(CallalorSql, "CallalorMc");
								}
								else
								{
									CallalorSql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorZcss;
									CallalorMc = AldaRaData.GetFieldValue(CallalorSql, "CallalorMc");
								}
								CallalorGjc = "";
								CallalorDtwo = "";
								CallalorHyk = "";
								CallalorJksj = DateTime.Now.ToString();
							}
							else
							{
								// Columns are read by position: id, name, keyword, summary, then
								// CallalorLr into CallalorHyk (the editor body) and CallalorSj
								// into CallalorJksj.
								CallalorSql = "select CallalorId,CallalorMc,CallalorGjc,CallalorZy,CallalorLr,CallalorSj from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + CallalorZcss + " And CallalorDlb=" + CallalorLb;
								using (DataTable dt = AldaRaData.GetDataTable(CallalorSql))
								{
                                    CallalorId = dt.Rows[0][0].ToString();
                                    CallalorMc = dt.Rows[0][1].ToString(); 
                                    CallalorGjc = dt.Rows[0][2].ToString();
                                    CallalorDtwo = dt.Rows[0][3].ToString(); ;
                                    CallalorHyk = dt.Rows[0][4].ToString(); 
                                    CallalorJksj = dt.Rows[0][5].ToString();
								}
							}
							sbHtml.Append("<table class=\"lb\" cellspacing=\"0\">\n");
							// On submit, addlr copies the editor's HTML into the hidden CallalorLr
							// input. Without it the "zok" save would receive no content.
							sbHtml.Append("<form action=\"?action=ok\" method=\"post\" onsubmit='addlr()'>\n");
							sbHtml.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>当前管理模块：</b></td><td align=\"left\">" + CallalorMc + "</td><td width=\"10\"></td></tr>\n");
							sbHtml.Append(HdhStruct.BtnSubHide("CallalorMc", CallalorMc));
							sbHtml.Append(HdhStruct.BtnSubHide("CallalorGjc", CallalorGjc));
							sbHtml.Append(HdhStruct.BtnSubHide("CallalorZy", CallalorDtwo));
							// The posted CallalorSj is always the time the form was rendered, not
							// the stored value read above.
							sbHtml.Append(HdhStruct.BtnSubHide("CallalorSj", DateTime.Now.ToString()));
							sbHtml.Append("<tr><td width=\"10\"></td><td colspan=\"2\">\n");
                            sbHtml.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"ueditor.config.js\"></script>\n");//配置
                            sbHtml.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"ueditor.all.min.js\"> </script>\n");//实现代码
                            sbHtml.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"lang/zh-cn/zh-cn.js\"></script>\n");//语言包
                            // The stored HTML is placed inside a text/plain script element that
                            // the editor takes as its starting content.
                            sbHtml.Append("<script id=\"editor\" type=\"text/plain\" style=\"width:100%;height:500px;\">" + CallalorHyk + "</script>\n");
							sbHtml.Append("<input name=\"CallalorLr\" type=\"hidden\" id=\"CallalorLr\" />\n");
							sbHtml.Append("<script type=\"text/javascript\">\n");
							sbHtml.Append(" var ue = UE.getEditor('editor');");
							sbHtml.Append(" function addlr() {");
                            sbHtml.Append(" document.getElementById(\"CallalorLr\").value = UE.getEditor('editor').getContent();");
							sbHtml.Append("  return 1;");
							sbHtml.Append(" }");
							sbHtml.Append("</script>\n");
                            sbHtml.Append("</td><td width=\"10\"></td></tr>\n");
                            sbHtml.Append("<tr><td width=\"10\"></td><td colspan=\"2\">\n");
							sbHtml.Append(HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "anonered", ""));
							sbHtml.Append(HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest));
							sbHtml.Append(HdhStruct.BtnSubHide("CallalorType", CallalorType));
							sbHtml.Append(HdhStruct.BtnSubHide("HdhLx", CallalorLx));
							// The form posts back as "zok" with the content row id and the item id
							// so the save targets the same row.
							sbHtml.Append(HdhStruct.BtnSubHide("HdhDo", "zok"));
							sbHtml.Append(HdhStruct.BtnSubHide("CallalorId", CallalorId));
							sbHtml.Append(HdhStruct.BtnSubHide("CallalorZlb", CallalorZcss));
							sbHtml.Append("</td><td width=\"10\"></td></tr>\n");
							sbHtml.Append("</form>\n");
							sbHtml.Append("</table>\n");
							break;
						
						// Deleting an item also deletes its content rows, matched by CallalorLb.
						// The raw id goes through websafe.OutFeiFa before it is converted to a
						// number.
						case "del":
							CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                            websafe.OutFeiFa(CallalorId);
							CallalorNum = AldaRaFun.AldaRaGetNum(CallalorId);
							CallalorSql = "delete from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorNum;
							AldaRaData.ExecuteCmd(CallalorSql);
							CallalorSql = "delete from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + CallalorNum;
							AldaRaData.ExecuteCmd(CallalorSql);
							AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, CallalorLsll);
							break;
						// Moves an item up by swapping its CallalorPl with the nearest smaller
						// CallalorPl among the same listed items. If the item has 5 and its
						// neighbour 3, they become 3 and 5. With no smaller neighbour nothing
						// changes. CallalorId is reused for the item's own order value and
						// CallalorMc for the neighbour's id.
						case "upp":
							CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                            websafe.OutFeiFa(CallalorId);
							CallalorNum = AldaRaFun.AldaRaGetNum(CallalorId);
							CallalorSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorNum;
							if (AldaRaData.CountCmd(CallalorSql) == 0)
                                AldaRaFun.FunHistoryBack(xmcw.Error_Czcw);
							CallalorSql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorNum;
							CallalorId = AldaRaData.GetFieldValue(CallalorSql, "CallalorPl");
							CallalorSql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorPl<" + CallalorId + " and CallalorHy='y' and CallalorDh='" + AllVar.HdhMemberWkSm + "' order by CallalorPl desc";
							CallalorMc = AldaRaData.GetFieldValue(CallalorSql, "CallalorId");
							if (CallalorMc.Trim().Length > 0)
							{
								CallalorHyk = AldaRaData.GetFieldValue(CallalorSql, "CallalorPl");
								CallalorSql = "update " + AllVar.SjkQz() + "CallalorWzLb Set CallalorPl=" + CallalorHyk + " Where CallalorId=" + CallalorNum;
								AldaRaData.ExecuteCmd(CallalorSql);
								CallalorSql = "update " + AllVar.SjkQz() + "CallalorWzLb Set CallalorPl=" + CallalorId + " Where CallalorId=" + CallalorMc;
								AldaRaData.ExecuteCmd(CallalorSql);
							}
							AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, CallalorLsll);
							break;
						// Mirror of "upp": swaps with the nearest larger CallalorPl. The neighbour
						// query is run again inside the block, with the same result as the check
						// before it.
						case "dnn":
							CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                            websafe.OutFeiFa(CallalorId);
							CallalorNum = AldaRaFun.AldaRaGetNum(CallalorId);
							CallalorSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorNum;
							if (AldaRaData.CountCmd(CallalorSql) == 0)
                                AldaRaFun.FunHistoryBack(xmcw.Error_Czcw);
							CallalorSql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorNum;
							CallalorId = AldaRaData.GetFieldValue(CallalorSql, "CallalorPl");
							CallalorSql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorPl>" + CallalorId + " and CallalorHy='y' and CallalorDh='" + AllVar.HdhMemberWkSm + "' order by CallalorPl Asc";
							CallalorMc = AldaRaData.GetFieldValue(CallalorSql, "CallalorId");
							if (CallalorMc.Trim().Length > 0)
							{
								CallalorSql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorPl>" + CallalorId + " and CallalorHy='y' and CallalorDh='" + AllVar.HdhMemberWkSm + "' order by CallalorPl Asc";
								CallalorMc = AldaRaData.GetFieldValue(CallalorSql, "CallalorId");
								CallalorHyk = AldaRaData.GetFieldValue(CallalorSql, "CallalorPl");
								CallalorSql = "update " + AllVar.SjkQz() + "CallalorWzLb Set CallalorPl=" + CallalorHyk + " Where CallalorId=" + CallalorNum;
								AldaRaData.ExecuteCmd(CallalorSql);
								CallalorSql = "update " + AllVar.SjkQz() + "CallalorWzLb Set CallalorPl=" + CallalorId + " Where CallalorId=" + CallalorMc;
								AldaRaData.ExecuteCmd(CallalorSql);
							}
							AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, CallalorLsll);
							break;
						
						// Adds or renames an item. CallalorId is reused for the posted name and
						// CallalorMc for the posted CallalorDh. A positive posted id updates that
						// row; otherwise a new row is inserted.
						case "add":
							CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                            websafe.OutFeiFa(CallalorId);
							CallalorNum = AldaRaFun.AldaRaGetNum(CallalorId);
							CallalorId = AldaRaFun.AldaRaRequest("CallalorMc");
							CallalorMc = AldaRaFun.AldaRaRequest("CallalorDh");
							if (CallalorNum > 0)
							{
								// CallalorLb is "0" throughout this branch, so an empty CallalorDh
								// always triggers the SubEmptyBack check.
								if (CallalorLb == "0")
									HdhGetSub.SubEmptyBack(CallalorMc, "调用代号不能为空！");
								HdhGetSub.SubEmptyBack(CallalorId, "模块名称不能为空！");
								CallalorSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorNum;
								if (AldaRaData.CountCmd(CallalorSql) == 0)
                                    AldaRaFun.FunHistoryBack(xmcw.Error_Czcw);
								CallalorSql = "update " + AllVar.SjkQz() + "CallalorWzLb Set CallalorMc='" + SqlStr(CallalorId) + "',CallalorDh='" + SqlStr(CallalorMc) + "',CallalorDlb=0,CallalorHy='y' where CallalorId=" + CallalorNum;
							}
							else
							{
								if (CallalorLb == "0")
									HdhGetSub.SubEmptyBack(CallalorMc, "调用代号不能为空！");
								HdhGetSub.SubEmptyBack(CallalorId, "页面标题不能为空！");
								// A new item goes after the current highest CallalorPl among
								// listed items: with a maximum of 7 it gets 8.
								CallalorSql = "select top 1 CallalorPl from " + AllVar.SjkQz() + "CallalorWzLb Where CallalorPl>=0 and CallalorHy='y' and CallalorDh='" + AllVar.HdhMemberWkSm + "' order by CallalorPl Desc";
								CallalorLr = Convert.ToString(AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(CallalorSql, "CallalorPl")) + 1);
								if (CallalorLr.Trim().Length.Equals(0))
								{
									CallalorLr = "0";
								}

								CallalorSql = "insert into " + AllVar.SjkQz() + "CallalorWzLb (CallalorMc,CallalorPl,CallalorDlb,CallalorDh,CallalorHy) values('" + SqlStr(CallalorId) + "'," + CallalorLr + "," + CallalorLb + ",'" + SqlStr(CallalorMc) + "','y')";
							}
							AldaRaData.ExecuteCmd(CallalorSql);
							AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, CallalorLsll);
							break;

						// Default view: a blank add form with CallalorId 0, then one form per
						// existing item. Each item form can rename it and has confirm links to
						// delete it or move it up or down.
						default:
							CallalorTxt2 = "说明名称";
							sbHtml.Append("<table class=\"lb\" cellspacing=\"0\">\n");
							sbHtml.Append("<form action=\"?action=ok\" method=\"post\">\n");
							sbHtml.Append("<tr>\n");
							sbHtml.Append("<td width=\"10\"></td><td width=\"100\"><b>" + CallalorTxt2 + "：</a></td>\n");
							sbHtml.Append("<td width=\"180\">" + HdhStruct.BtnSubList("CallalorMc", "", "text", "", "") + "</td><td>\n");
							sbHtml.Append(HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "anonered", ""));
							sbHtml.Append(HdhStruct.BtnSubHide("CallalorDh", AllVar.HdhMemberWkSm));
							sbHtml.Append(HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest));
							sbHtml.Append(HdhStruct.BtnSubHide("CallalorType", CallalorType));
							sbHtml.Append(HdhStruct.BtnSubHide("HdhLx", CallalorLx));
							sbHtml.Append(HdhStruct.BtnSubHide("HdhDo", "add"));
							sbHtml.Append(HdhStruct.BtnSubHide("CallalorId", "0"));
							sbHtml.Append("</td></tr>\n");
							sbHtml.Append("</form>\n");
							CallalorSql = "select CallalorId,CallalorMc,CallalorDh from " + AllVar.SjkQz() + "CallalorWzLb where CallalorHy='y' And CallalorDh='" + AllVar.HdhMemberWkSm + "' Order by CallalorPl Asc";
							using (DataTable dt = AldaRaData.GetDataTable(CallalorSql))
							{
								foreach (DataRow dr in dt.Rows)
								{
									CallalorId = dr[0].ToString();
									CallalorMc = dr[1].ToString();
									sbHtml.Append("<form action=\"?action=ok\" method=\"post\">\n");
									sbHtml.Append("<tr>\n");
									sbHtml.Append("<td width=\"10\"></td><td width=\"100\"><b>" + CallalorTxt2 + "：</a></td>\n");
									sbHtml.Append("<td width=\"180\">" + HdhStruct.BtnSubList("CallalorMc", CallalorMc, "text", "", "") + "</td><td>\n");
									sbHtml.Append(HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "anonered", ""));
									sbHtml.Append(HdhStruct.BtnSubHide("CallalorDh", AllVar.HdhMemberWkSm));
									sbHtml.Append(HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest));
									sbHtml.Append(HdhStruct.BtnSubHide("CallalorType", CallalorType));
									sbHtml.Append(HdhStruct.BtnSubHide("HdhLx", CallalorLx));
									sbHtml.Append(HdhStruct.BtnSubHide("HdhDo", "add"));
									sbHtml.Append(HdhStruct.BtnSubHide("CallalorId", CallalorId));
									// These links are built from the session AdminHref and repeat
									// the same CallalorType and HdhLx that CallalorLsll carries.
									sbHtml.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorType + "&HdhLx=" + CallalorLx + "&HdhDo=del&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Qdsccjl));
									sbHtml.Append(HdhStruct.FunAnBackHrefCssTsxx("∧", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorType + "&HdhLx=" + CallalorLx + "&HdhDo=upp&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Xqyyw));
									sbHtml.Append(HdhStruct.FunAnBackHrefCssTsxx("∨", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorType + "&HdhLx=" + CallalorLx + "&HdhDo=dnn&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Xhyyw));
									sbHtml.Append("</td></tr>\n");
									sbHtml.Append("</form>\n");
								}
							}
							sbHtml.Append("</table>\n");
							break;
					}
                    // Closes the inner list table and the outer two-column layout opened at the
                    // start of the branch.
                    sbHtml.Append(" </table>");
                    sbHtml.Append("</td></tr></table>");
					break;
				// Clears the card image or background. Only HdhDo "tp" or "bj" reach the column
				// name, giving Callalortp or Callalorbj. The stored 'n' is shorter than five
				// characters, so the preview falls back to its defaults.
				case "qcbt":
					if (CallalorDo == "tp" || CallalorDo == "bj")
					{
						CallalorSql = "update " + AllVar.SjkQz() + "CallalorKhsz set Callalor" + CallalorDo + "='n' Where CallalorWxUser='" + AllVar.WxUser + "'";
						AldaRaData.ExecuteCmd(CallalorSql);
					}
					AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, CallalorLsll);
					break;
				// Preview of the card, using the stored settings, logo and background.
				default:
		            CallalorSql = "select count(CallalorWxUser) from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorKhsz where CallalorWxUser='" + AllVar.WxUser + "'";
		            if (AldaRaData.CountCmd(CallalorSql) > 0)
		            {
		                // Columns 5 and 6 hold the logo and background paths. Any value shorter
		                // than five characters counts as unset: the logo falls back to
		                // xz.CallalorLogo and the background to images/card_bj.png. Stored paths
		                // get "../" added in front.
		                CallalorSql = "select CallalorMc,CallalorQz,CallalorBy,CallalorXfhg,CallalorXfmm,CallalorTp,CallalorBj from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorKhsz where CallalorWxUser='" + AllVar.WxUser + "'";
		                using (DataTable dt = AldaRaData.GetDataTable(CallalorSql))
		                {
		                    if (dt.Rows.Count > 0)
		                    {
		                        CallalorMc1 = dt.Rows[0][0].ToString();
		                        CallalorQz = dt.Rows[0][1].ToString();
		                        CallalorBy = dt.Rows[0][2].ToString();
		                        CallalorXfhg = dt.Rows[0][3].ToString();
		                        CallalorXfmm = dt.Rows[0][4].ToString();
		                        CallalorDone = dt.Rows[0][5].ToString();
		                        if (CallalorDone.Length < 5)
		                            CallalorDone = xz.CallalorLogo;
		                        CallalorDone = "../" + CallalorDone;
		                        CallalorDtwo = dt.Rows[0][6].ToString();
		                        if (CallalorDtwo.Length < 5)
		                            CallalorDtwo = "images/card_bj.png";
		                        else
		                            CallalorDtwo = "../" + CallalorDtwo;
		                    }
		                }
		            }
		            else
		                AldaRaFun.FunTsxx("请设置会员卡参数", CallalorLsll + "&HdhLx=1");

		            sbHtml.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
		            sbHtml.Append("<form action=\"?action=ok\" method=\"post\">");
		            sbHtml.Append("<tr class='bjsls'><td width=\"10\"></td>\n");
		            sbHtml.Append("<td width=\"130\"><b class='white'>" + xmxm.Gnmk + "</b></td>\n");
		            // AllVar.HdhWhykSz is split on AllVar.VarFglDh and entries 0 and 5–8 are read,
		            // so it needs at least nine parts.
		            sbHtml.Append("<td><b class='white'>" + AllVar.HdhWhykSz.Split(AllVar.VarFglDh)[0] + "</b></td>\n");
		            sbHtml.Append("<td width=\"20\"></td></tr>\n");
		            sbHtml.Append("<tr><td width=\"10\"></td>\n");
		            sbHtml.Append("<td width=\"130\">");
		            // The upload links open the "sck" page with lx=hyktp or lx=hykbj. The clear
		            // links return here with HdhLx=qcbt and ask for confirmation first.
		            sbHtml.Append(HdhStruct.FunAnBackHrefCss(AllVar.HdhWhykSz.Split(AllVar.VarFglDh)[5], "?" + AllVar.HdhVarZblm + "=sck&get=ok&lx=hyktp", "xan_blue", "auto", ""));
		            sbHtml.Append(HdhStruct.FunAnBackHrefCssTsxx(AllVar.HdhWhykSz.Split(AllVar.VarFglDh)[6], AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorType + "&HdhLx=qcbt&HdhDo=tp", "xan_blue", BeltedorSetTs.Tsxx_Qdqcbjhtpsc));
		            sbHtml.Append(HdhStruct.FunAnBackHrefCss(AllVar.HdhWhykSz.Split(AllVar.VarFglDh)[7], "?" + AllVar.HdhVarZblm + "=sck&get=ok&lx=hykbj", "xan_blue", "auto", ""));
		            sbHtml.Append(HdhStruct.FunAnBackHrefCssTsxx(AllVar.HdhWhykSz.Split(AllVar.VarFglDh)[8], AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorType + "&HdhLx=qcbt&HdhDo=bj", "xan_blue", BeltedorSetTs.Tsxx_Qdqcbjhtpsc));
		            sbHtml.Append("</td>\n<td>");
		            // The preview places the logo and name over the background, with sample text
		            // where the card number would be, and the slogan underneath.
		            sbHtml.Append("<div class='cardcenter' >");
		            sbHtml.Append("<div class='card'>");
		            sbHtml.Append("<img src='" + CallalorDtwo + "' class='cardbg' />");
		            sbHtml.Append("<img id='cardlogo' class='logo' src='" + CallalorDone + "'>");
		            sbHtml.Append("<h1 style='color:#611D09'>" + CallalorMc1 + "</h1>");
		            sbHtml.Append("<strong class='pdo verify' style='color:#4D52FF'>");
		            sbHtml.Append("<span id='cdnb' >");
		            sbHtml.Append("<em>会员卡号</em>");
		            sbHtml.Append("此处显示会员卡的卡号");
		            sbHtml.Append("</span>");
		            sbHtml.Append("</strong>");
		            sbHtml.Append("</div>");
		            sbHtml.Append("<b >" + CallalorBy + "</b>");
		            sbHtml.Append("</div>");
		            sbHtml.Append("</td>\n<td width=\"20\"></td></tr>\n");
		            sbHtml.Append("</table>\n");
					break;
			}
			return sbHtml.ToString();
		}

		/// <summary>
		/// Doubles every single quote so a text value stays inside a quoted SQL literal: it's
		/// becomes it''s. A null value is returned unchanged as null.
		/// </summary>
		private static string SqlStr(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}
	}
}
