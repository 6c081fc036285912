/*
 * Builds the HTML for the email template admin page and carries out its actions, all in one static
 * method. The CallalorType request value picks a branch. "del" removes one template row by id.
 * "aok" inserts or updates a template from posted fields. "add" renders the edit form, and any
 * other value renders a paged list filtered by module. Every branch shares the same header of
 * module tabs built from the BeltedorHyhdmk enum and the same footer, and _Body collects the
 * markup that is returned. The branches reach each other through the browser: the edit form posts
 * back as aok, and the list's links lead to add and del.
 */
using System;
using System.Linq;
using System.Data;
using System.Web;
using TalraRa.PrivaNix;
using TalraRa.BeltedorEnum;
using System.Data.SqlClient;
using Newtonsoft.Json;
using AldaRaSub;
using FennoNor;
using TalraRa.BeltedorHan;

namespace TalraRa.BeltedorModel
{
    /// <summary>
    /// Holds only the static page builder and keeps no state of its own.
    /// </summary>
    public class BeltedorEmailMb
    {
        /// <summary>
        /// Reads most inputs from the request rather than from its parameters. Hegr supplies
        /// CallalorDalvobex, which is copied into prompt targets and hidden fields so each round
        /// trip comes back here. Gh is only passed on to the BeltedorStruct and BeltedorGetFun
        /// helpers.
        /// </summary>
        public static string BeltedorEmailMbMain(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // HEDfmk is reused as a scratch record: each branch overwrites its properties, and the
            // list branch refills them for every row.
            BeltedorEnCallalorEmailMb HEDfmk = new BeltedorEnCallalorEmailMb();//实例化对象
            string _Temp = "?CallalorDalvobex=" + Hegr.CallalorDalvobex;  //防止重复提交
            // _Type is the raw CallalorId text and is not passed through AldaRaGetNum; only the
            // add branch uses it.
            string _Type = AldaRaFun.AldaRaRequest("CallalorId", 0);
            // The round trip through AldaRaGetNum yields a numeric string, and "0" is what the
            // code treats as no module filter. This value drives both the tab highlight and the
            // list's where clause.
            string _CallalorLb = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLb", 0)));
            string _Body = "";
            string _Sql = "";
            string _Class = "";
            string _Action = AldaRaFun.AldaRaRequest("CallalorType", 0);
            string HrefTwo = AldaRaFun.AldaRaGetSesVal(AllVar.AdminHref);
            _Body += BeltedorStruct.AdminRightTop("邮件模板管理中心", "");
            _Body += BeltedorStruct.AdminRightL();
            _Body += BeltedorStruct.FunAnBackHref(Gh, "新增邮件模板", HrefTwo + "&CallalorType=add", "auto");
            string _att = "an";
            // The all-templates tab is marked anred only when no filter is set; the loop below
            // marks only a module tab whose enum value equals _CallalorLb.
            if (_CallalorLb.Equals("0"))
            {
                _att = "anred";
            }
            else
            {
                _att = "an";
            }
            _Body += BeltedorStruct.FunAnBackHrefCss(Gh, "所有邮件", HrefTwo, _att, "auto", "");
            // Adds one tab per BeltedorHyhdmk value, labelled with the enum name and linking back
            // with CallalorLb set to the number. For example, a value of 3 links to
            // HrefTwo&CallalorLb=3.
            foreach (int _Lsh in Enum.GetValues(typeof(BeltedorMainEnum.BeltedorHyhdmk)))
            {
                if (_CallalorLb.Equals(_Lsh.ToString()))
                {
                    _att = "anred";
                }
                else
                {
                    _att = "an";
                }
                _Body += BeltedorStruct.FunAnBackHrefCss(Gh, Enum.GetName(typeof(BeltedorMainEnum.BeltedorHyhdmk), _Lsh), HrefTwo + "&CallalorLb=" + _Lsh.ToString(), _att, "auto", "");
            }

            _Body += BeltedorStruct.AdminRightR();
            // _aTwo is the same session link as HrefTwo and serves as the base for the row links
            // and the pager.
            string _aTwo = HrefTwo;
            if (_Action.Equals("del"))
            {
                // The id is numeric because of the AldaRaGetNum round trip, and it is placed
                // directly into the delete statement.
                HEDfmk.CallalorId = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId", 0)));
                _Sql = "delete from " + AllVar.SjkQz() + "CallalorEmailMb where CallalorId=" + HEDfmk.CallalorId;
                AldaRaData.ExecuteCmd(_Sql);
                AldaRaFun.AldaRaPromptBox("删除成功！", _Temp);
            }
            else if (_Action.Equals("aok"))
            {
                HEDfmk.CallalorId = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId", 0)));
                HEDfmk.CallalorMc = AldaRaFun.AldaRaRequest("CallalorMc", 0).Trim();
                HEDfmk.CallalorMK = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorMK", 0))).Trim();
                // A module that comes out as 0 is refused through AldaRaErrorToBack before any
                // statement is built.
                if (HEDfmk.CallalorMK.Equals("0"))
                {
                    AldaRaFun.AldaRaErrorToBack("所属模块必须选择！");
                }
                HEDfmk.CallalorLr = AldaRaFun.AldaRaRequest("CallalorLr", 0);
                HEDfmk.CallalorMrYn = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorMrYn", 0)));
                // When the saved template is marked default (1), every template of the same module
                // is first set to 2. The insert or update below then writes 1 for this one,
                // leaving a single default per module. Running the reset after the save would
                // clear the new default as well.
                if (AldaRaFun.AldaRaGetNum(HEDfmk.CallalorMrYn) == 1)
                {
                    _Sql = "update " + AllVar.SjkQz() + "CallalorEmailMb set  CallalorMrYn=2 where CallalorMk=" + HEDfmk.CallalorMK;
                    AldaRaData.ExecuteCmd(_Sql);
                }
                HEDfmk.CallalorQyYn = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorQyYn", 0)));
                // An id of 0 means the form was opened without an id, so a new row is inserted;
                // any other id updates that row.
                if (HEDfmk.CallalorId.Equals("0"))
                {
                    // Text fields have their single quotes doubled for the SQL literal, while the
                    // numeric fields come from AldaRaGetNum and are written unquoted. CallalorSj
                    // is not written by either statement.
                    _Sql = "insert into " + AllVar.SjkQz() + "CallalorEmailMb(CallalorMK,CallalorMc,CallalorLr,CallalorMrYn,CallalorQyYn) values(" + HEDfmk.CallalorMK + ",'" + HEDfmk.CallalorMc.Replace("'", "''") + "','" + HEDfmk.CallalorLr.Replace("'", "''") + "'," + HEDfmk.CallalorMrYn + "," + HEDfmk.CallalorQyYn + ")";
                }
                else
                {
                    _Sql = "update " + AllVar.SjkQz() + "CallalorEmailMb set  CallalorMc='" + HEDfmk.CallalorMc.Replace("'", "''") + "',CallalorMK=" + HEDfmk.CallalorMK + ",CallalorLr='" + HEDfmk.CallalorLr.Replace("'", "''") + "',CallalorMrYn=" + HEDfmk.CallalorMrYn + ",CallalorQyYn=" + HEDfmk.CallalorQyYn + " where CallalorId=" + HEDfmk.CallalorId;
                }

                AldaRaData.ExecuteCmd(_Sql);
                AldaRaFun.AldaRaPromptBox("操作成功！", _Temp);
            }
            else if (_Action.Equals("add"))
            {
                HEDfmk.CallalorId = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId", 0)));
                // The inputs below are filled from HEDfmk's properties after these two
                // BeltedorSetValue calls. One call receives the numeric id and the other the raw
                // request id, each with "0".
                HEDfmk.BeltedorSetValue(HEDfmk.CallalorId, "0");
                // _Lableta is a clickable span that opens the label help page in a dialog in the
                // parent frame. It appears next to the module select and again next to the submit
                // button.
                string _Lableta = "<span class='anblue' onclick=\"window.parent.frames.OpenIframeNo('模板标签','900','500','BeltedorAdmin.aspx?CallalorDalvobex=label','modelLable')\">查看可用标签</span>";
                HEDfmk.BeltedorSetValue(_Type, "0");
                _Body += "<form action=\"?action=ok\" method=\"post\" onsubmit=\"checkreginfo(this);\" >\n";
                _Body += "<table border=0 cellpadding=5 cellspacing=0>\n";
                //所属模块
                _Body += "<tr><td valign=top align=right><b>所属邮件：</b></td>\n";
                _Body += "<td>";
                _Body += "<select name=\"CallalorMK\" size=\"1\">";
                _Body += "<option value=''>请选择</option>";
                // Options list every BeltedorHyhdmk value, and the one equal to the record's
                // module is preselected. If none matches, the browser shows the first option, the
                // empty placeholder.
                foreach (int _Lsh in Enum.GetValues(typeof(BeltedorMainEnum.BeltedorHyhdmk)))
                {
                    if (_Lsh == AldaRaFun.AldaRaGetNum(HEDfmk.CallalorMK))
                    {
                        _Body += "<option value='" + _Lsh.ToString() + "' selected>" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorHyhdmk), _Lsh) + "</option>";

                    }
                    else
                    {
                        _Body += "<option value='" + _Lsh.ToString() + "'>" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorHyhdmk), _Lsh) + "</option>";
                    }
                }

                _Body += "</select>";
                _Body += _Lableta;
                _Body += "</td>\n";
                _Body += "</tr>\n";

                _Body += "<tr><td width=150 valign=top align=right><b>邮件模块名称：</b></td>\n";
                // Stored text is HTML-encoded before it goes into the value attribute and the
                // textarea, so quotes and tags in a template do not break the form markup.
                _Body += "<td><input required type=\"text\" class=\"srk\" name=\"CallalorMc\" value='" + HttpUtility.HtmlEncode(HEDfmk.CallalorMc) + "' >（模板内容中的栏目编号必须为明确的ID号）</td>\n";
                _Body += "<tr>\n";
                _Body += "<td valign=top align=right><b>邮件模板详情：</b></td><td>\n";
                _Body += "<textarea required name=\"CallalorLr\" class=\"dhsrk270\" style='width:600px;height:300px;' >" + HttpUtility.HtmlEncode(HEDfmk.CallalorLr) + "</textarea>\n";
                _Body += "</td></tr>\n";
                _Body += "</tr>\n";
                //默认模块
                _Body += "<tr><td valign=top align=right><b>是否默认：</b></td>\n";
                _Body += "<td>";
                _Body += "<select required name=\"CallalorMrYn\" size=\"1\">";
                // Both yes/no selects are built from the YesNo enum the same way, with the stored
                // number choosing the selected option. These are the numbers the save branch
                // compares with 1.
                foreach (int _Lsh in Enum.GetValues(typeof(BeltedorMainEnum.YesNo)))
                {
                    if (_Lsh == AldaRaFun.AldaRaGetNum(HEDfmk.CallalorMrYn))
                    {
                        _Body += "<option value='" + _Lsh.ToString() + "' selected>" + Enum.GetName(typeof(BeltedorMainEnum.YesNo), _Lsh) + "</option>";
                    }
                    else
                    {
                        _Body += "<option value='" + _Lsh.ToString() + "'>" + Enum.GetName(typeof(BeltedorMainEnum.YesNo), _Lsh) + "</option>";
                    }
                }
                _Body += "</select>";
                _Body += "</td>\n";
                _Body += "</tr>\n";

                _Body += "<tr><td valign=top align=right><b>是否启用：</b></td>\n<td>";
                _Body += "<select required name=\"CallalorQyYn\" size=\"1\">";
                foreach (int _Lsh in Enum.GetValues(typeof(BeltedorMainEnum.YesNo)))
                {
                    if (_Lsh == AldaRaFun.AldaRaGetNum(HEDfmk.CallalorQyYn))
                    {
                        _Body += "<option value='" + _Lsh.ToString() + "' selected>" + Enum.GetName(typeof(BeltedorMainEnum.YesNo), _Lsh) + "</option>";
                    }
                    else
                    {
                        _Body += "<option value='" + _Lsh.ToString() + "'>" + Enum.GetName(typeof(BeltedorMainEnum.YesNo), _Lsh) + "</option>";
                    }
                }
                _Body += "</select>";
                _Body += "</td>\n</tr>\n";

                //提交
                _Body += "<tr><td></td><td>\n";
                _Body += "<input type=\"submit\" value=\"提交\" class=\"antjk\" >\n" + _Lableta;
                _Body += "</td></tr>\n";
                // These hidden fields send back CallalorDalvobex, the id being edited and
                // CallalorType=aok. The post therefore lands in the save branch and updates the
                // same row, or inserts a new one when the id is 0.
                _Body += BeltedorStruct.BtnSubHide("CallalorDalvobex", Hegr.CallalorDalvobex, "");
                _Body += BeltedorStruct.BtnSubHide("CallalorId", HEDfmk.CallalorId, "");
                _Body += BeltedorStruct.BtnSubHide("CallalorType", "aok", "");
                _Body += "<tr><td></td><td>\n";
                // Static help text listing the member placeholder tags, such as {aldara:memberxm}
                // for the name and {aldara:memberid} for the ID.
                _Body += "\r\n<                    b>会员后台推送标签：</b><br>\r\n                    {aldara:memberxm} 姓名<br>\r\n                    {aldara:memberid} ID号<br>\r\n                    {aldara:memberzh} 帐号<br>\r\n                    {aldara:membertx} 头像<br>\r\n                    {aldara:membersr} 生日<br>\r\n                    {aldara:memberzj} 证件<br>\r\n<                    b>只限新闻列表标签</b><br>\r\n                    ";
                _Body += "</td></tr>\n";

                //结束
                _Body += "</table></form>\n";
            }
            else
            {
                if (!_CallalorLb.Equals("0"))
                {
                    // _Class is shared by the count, the page query and its subquery, so all three
                    // apply the same module filter.
                    _Class = " where CallalorMk=" + _CallalorLb;
                }
                int Tr = 20;//一页显示多少
                int _PageNow = 0;

                // A missing or zero page number becomes page 1.
                _PageNow = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow", 0));
                if (_PageNow == 0)
                {
                    _PageNow = 1;
                }

                _Sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorEmailMb " + _Class;
                int _Record = AldaRaData.CountCmd(_Sql);
                // Ceiling division with at least one page. For example, 45 records give 44/20+1 =
                // 3 pages and 40 records give 2. With 0 records the result is -1/20+1 = 1, because
                // integer division truncates toward zero, so the clamp below never drops _PageNow
                // under 1.
                int _Pagecount = (_Record - 1) / Tr + 1;
                if (_PageNow > _Pagecount)
                {
                    _PageNow = _Pagecount;
                }
                // Page 1 needs no offset. Later pages use NOT IN to exclude the ids returned by a
                // subquery whose top clause comes from the same helper in mode 2. Both queries
                // sort by CallalorSj Desc, and that shared order is what makes the excluded ids
                // the ones already shown on earlier pages.
                _Sql = "select " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(Tr, _PageNow, BeltedorMainEnum.BeltedorDataType.MSSQL, 1) + " CallalorId,CallalorMc,CallalorMK,CallalorSj,CallalorMrYn,CallalorQyYn from " + AllVar.SjkQz() + "CallalorEmailMb a";
                if (_PageNow < 2)
                {
                    _Sql += _Class + " order by  CallalorSj Desc";
                }
                else
                {
                    // With no filter the exclusion opens its own where clause; with a filter it is
                    // joined by And, e.g. " where CallalorMk=3 And a.CallalorId Not In(...)".
                    _Sql += (_Class.Length == 0 ? " where" : _Class + " And") + " a.CallalorId Not In(select " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(Tr, _PageNow, BeltedorMainEnum.BeltedorDataType.MSSQL, 2) + " CallalorId from " + AllVar.SjkQz() + "CallalorEmailMb " + _Class + " order by  CallalorSj Desc) order by  CallalorSj Desc";
                }
                _Body += "<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n";
                // _Zl counts the rendered rows and numbers the checkboxes CallalorDoRecord1, 2 and
                // so on. It is also handed to the select-all scripts and to CallalorCount, so it
                // must match the rows on this page.
                int _Zl = 0;
                _Body += "<table class='lb' width='100%' cellspacing=0 cellpadding=5 >\n";
                _Body += "<tr class='bt'>\n";
                _Body += "<td width=10></td>\n";
                _Body += "<td width=300>模板名称</td>\n";
                _Body += "<td width=150>所属模块</td>\n";
                _Body += "<td width=150>增加时间</td>\n";
                _Body += "<td width=100>是否启用</td>\n";
                _Body += "<td width=100>是否默认</td>\n";
                _Body += "<td>操作</td>\n";
                _Body += "<tr>\n";

                using (DataTable _Dt = AldaRaData.GetDataTable(_Sql))
                {
                    foreach (DataRow row in _Dt.Rows)
                    {
                        HEDfmk.CallalorId = AldaRaFun.AldaRaObjectToString(row["CallalorId"]);
                        HEDfmk.CallalorMc = AldaRaFun.AldaRaObjectToString(row["CallalorMc"]);
                        HEDfmk.CallalorMK = AldaRaFun.AldaRaObjectToString(row["CallalorMk"]);
                        HEDfmk.CallalorSj = AldaRaFun.AldaRaObjectToString(row["CallalorSj"]);
                        // The flags are normalized to numbers so Enum.GetName can map them. A
                        // value with no YesNo name yields null, which concatenates as an empty
                        // cell.
                        HEDfmk.CallalorMrYn = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(row["CallalorMrYn"])).ToString();
                        HEDfmk.CallalorQyYn = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(row["CallalorQyYn"])).ToString();

                        _Zl++;
                        _Body += "<tr >\n";
                        _Body += "<td><input type=checkbox name='CallalorDoRecord" + _Zl.ToString() + "' value='" + HEDfmk.CallalorId + "' style='Border:0px;'></td>\n";
                        _Body += "<td>\n" + HttpUtility.HtmlEncode(HEDfmk.CallalorMc) + "</td>\n";
                        _Body += "<td>\n" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorHyhdmk), AldaRaFun.AldaRaGetNum(HEDfmk.CallalorMK)) + "</td>\n";
                        _Body += "<td>\n" + HEDfmk.CallalorSj + "</td>\n";
                        _Body += "<td>\n" + Enum.GetName(typeof(BeltedorMainEnum.YesNo), AldaRaFun.AldaRaGetNum(HEDfmk.CallalorQyYn)) + "</td>\n";
                        _Body += "<td>\n" + Enum.GetName(typeof(BeltedorMainEnum.YesNo), AldaRaFun.AldaRaGetNum(HEDfmk.CallalorMrYn)) + "</td>\n";
                        _Body += "<td width=100>\n";
                        // View and edit both open the add branch with the row id. Delete links to
                        // the del branch, with the checkclick confirmation injected through the
                        // class argument.
                        _Body += BeltedorStruct.FunAnBackHrefCss(Gh, "查看", _aTwo + "&CallalorType=add&CallalorId=" + HEDfmk.CallalorId, "anblue", "auto", "");
                        _Body += BeltedorStruct.FunAnBackHrefCss(Gh, "修改", _aTwo + "&CallalorType=add&CallalorId=" + HEDfmk.CallalorId, "anblue", "auto", "");
                        _Body += BeltedorStruct.FunAnBackHrefCss(Gh, "删除", _aTwo + "&CallalorType=del&CallalorId=" + HEDfmk.CallalorId, "anblue\" onclick=\"checkclick('确认删除邮件模板？');", "auto", "");
                        _Body += "</td>\n";
                        _Body += "<tr>\n";
                    }
                    _Dt.Clear();
                    _Dt.Dispose();
                }
                _Body += "</table>\n";

                _Body += "<div class='CallalorNoBorder'>\n";
                _Body += "<input type=button value='" + BeltedorAllAn.An_Qbxz + "' onClick='CallalorCheckDoAll(" + _Zl.ToString() + ")' class=\"antjk\"><input type=button value='" + BeltedorAllAn.An_Qbbx + "' onClick='UnCallalorCheckDoAll(" + _Zl.ToString() + ")' class=\"antjk\"><input type=button value='" + BeltedorAllAn.An_Xzzh + "' onClick='CallalorSwitchAll(" + _Zl.ToString() + ")' class=\"antjk\">\n";
                _Body += "<input type=hidden name=CallalorCount value='" + _Zl.ToString() + "'><b style='color:#ff0000;'>" + BeltedorAllTs.Tsxx_Xzndcz + "</b>\n";
                _Body += "<input type=radio name=DoChoice value='delerecord' style='Border:0px;'>" + BeltedorAllAn.An_Sc;
                _Body += "<input type=hidden name=CallalorType value='donfordoallchoice'>\n";
                _Body += "<input type=hidden name=CallalorDalvobex value='" + Hegr.CallalorDalvobex + "'>\n";
                _Body += "<input type=submit value='" + BeltedorAllAn.An_Tj + "' class=\"antjk\" onclick=\"checkclick('" + BeltedorAllTs.Tsxx_Qdczcl + "');\">\n";
                _Body += "</div>\n";
                _Body += "</form>\n";
                // The pager receives the total count, the page size and the current page, using
                // _aTwo as the link base.
                _Body += BeltedorGetFun.FunGetPage(Gh, _Record, Tr, _PageNow, _aTwo);

            }

            // The footer is appended on every branch, including del and aok, before the markup is
            // returned.
            _Body += BeltedorStruct.AdminRightFot("divelse", "38px");
            return _Body;
        }
    }
}
