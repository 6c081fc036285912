/*
 * Builds the admin HTML for submitting site addresses to the Baidu and Bing URL submission
 * endpoints, and records which articles have already been submitted. BeltedorToBaidu and
 * BeltedorToBing each switch on Hegr.CallalorType. The default case renders a settings form, a
 * batch form and popup script. "modiok" saves the settings, "send" pushes batches of unmarked
 * articles, "sendindex" pushes the home address, and "sendlm" pushes category addresses. getSql
 * and getSqlOne build the SELECTs that both methods read as loc and id columns. After an accepted
 * batch, send writes a date into CallalorXzhYn or CallalorBingYn, and getSql only selects rows
 * where that column is still null.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using TalraRa;
using System.Web;
using System.Data;
using AldaRaSub;
using Newtonsoft.Json.Linq;
using FennoNor;
using TalraRa.BeltedorEnum;
using TalraRa.PrivaNix;

namespace PrideRen.Admin
{
    /// <summary>
    /// 百度/必应搜索推送类
    /// </summary>
    public class BeltedorAdminSeoSend
    {
        /// <summary>
        /// 推送到百度搜索
        /// </summary>
        /// <returns></returns>
        public static string BeltedorToBaidu(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // In send, sendindex and sendlm, den is filled twice: requestValue copies the posted
            // form fields, then setValue loads the settings row chosen by den.CallalorBl. The
            // endpoint parameters and the batch size are read from den after that, so the posted
            // CallalorBl decides which stored settings are used.
            BeltedorEnCallalorGnpz den = new BeltedorEnCallalorGnpz();
            StringBuilder strReturn = new StringBuilder();
            string strRequest = "";
            StringBuilder strAll = new StringBuilder();
            // num counts only batches whose reply had success above 0, not loop passes. Example:
            // with three passes where the second reply reports success 0, num ends at 2 and the
            // output labels the two accepted batches 1 and 2.
            int num = 0; //统计总共推送了几次
            // The 1000 is only a starting value. Inside the send loop it is replaced by
            // den.CallalorSzZro before any query, so the stored setting decides the batch size.
            int CallalorSzZro = 1000; //参数的初始设值
            // url holds the submission endpoint in the push cases. The default case reuses it to
            // hold the form markup before wrapping that markup in a table.
            string url = string.Empty; 
            // Any CallalorType other than the four named cases, including a null value, falls to
            // default and renders the settings page.
            switch (Hegr.CallalorType)
            {
                case "send"://设置网址推送
                    // Each pass takes the next batch of up to CallalorSzZro unmarked rows. Example:
                    // a batch size of 100 and 3 passes push at most 300 URLs. A count of 0 skips
                    // the loop and shows an empty result table.
                    int seaNum = AldaRaFun.AldaRaGetNum(Hegr.CallalorFour);//推送的总次数
                    // requestValue has to run first, because setValue is keyed on den.CallalorBl,
                    // which here comes from the posted hidden field (1 on this page's forms).
                    den.requestValue(); //获得表单提交的参数
                    den.setValue(den.CallalorBl);//获得配置信息保存到class类文件中	
                    // The push goes ahead only when CallalorBl is positive and both trimmed values
                    // are longer than four characters. Example: a CallalorWbOne of "abcd" has
                    // length 4, so the message goes to FunHistoryBack and no request is made.
                    if (den.CallalorBl > 0 && den.CallalorWbZro.Trim().Length > 4 && den.CallalorWbOne.Trim().Length > 4)
                    {
                        // A new batch is selected on each pass because the previous accepted batch
                        // is already marked. Example: 150 unmarked rows, a batch size of 100 and 3
                        // passes push 100, then 50, and the third pass reports that nothing is
                        // left.
                        for (int j = 0; j < seaNum; j++)
                        {
                            // The address carries CallalorWbZro as the site parameter and
                            // CallalorWbOne as the token parameter, and it is the same on every
                            // pass.
                            url = "http://data.zz.baidu.com/urls?site=" + den.CallalorWbZro + "&token=" + den.CallalorWbOne;
                            try
                            {
                                CallalorSzZro = den.CallalorSzZro;
                                // The zero check runs on every pass. A batch size of 0 with 3
                                // passes therefore repeats the message three times and sends
                                // nothing.
                                if (CallalorSzZro.Equals(0))
                                {
                                    strAll.Append("由于推送条数设置为0，因此未产生数据推送");
                                }
                                else
                                {
                                    // Passing CallalorXzhYn makes getSql select only rows whose
                                    // Baidu mark is still null, lowest CallalorId first, limited
                                    // to CallalorSzZro rows.
                                    DataTable dtData = AldaRaData.GetDataTable(getSql(CallalorSzZro, "CallalorXzhYn", Gh));
                                    if (dtData.Rows.Count > 0)
                                    {
                                        // locs and ids are both projected from the same row array
                                        // in the same order, so position i in each refers to the
                                        // same article.
                                        string[] locs = Array.ConvertAll<DataRow, string>(dtData.Rows.Cast<DataRow>().ToArray(), r => r["loc"].ToString());//取出url
                                        // The body is plain text with one address per line, joined
                                        // by CRLF. The result table later turns those same CRLFs
                                        // into <br> for display.
                                        strRequest = string.Join("\r\n", locs); //推送到百度的组合字符串
                                        string[] ids = Array.ConvertAll<DataRow, string>(dtData.Rows.Cast<DataRow>().ToArray(), r => r["id"].ToString());//取出id
                                        // strIds is a comma list such as "12,13,14". It goes
                                        // directly into the IN clause of the update that marks the
                                        // batch.
                                        string strIds = string.Join(",", ids); //已推送记录的id组合
                                        //HTTP Post请求
                                        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                                        //Post请求方式
                                        req.Method = "POST";
                                        byte[] postData = Encoding.UTF8.GetBytes(strRequest);//将推送内容转化为字节
                                        req.Host = "data.zz.baidu.com";
                                        req.ContentLength = 83;
                                        req.UserAgent = "curl/7.12.1";
                                        // ContentLength must equal the UTF-8 byte count, not the
                                        // character count. An address with a non-ASCII character
                                        // takes two or more bytes for each such character.
                                        req.ContentLength = postData.Length;//设置POST请求的长度是多少个字节 

                                        string result = string.Empty;
                                        // The request body has to be written and its stream
                                        // disposed before GetResponse is called, and the using
                                        // block does that disposal.
                                        using (System.IO.Stream stream = req.GetRequestStream())
                                        {
                                            stream.Write(postData, 0, postData.Length);
                                        }
                                        //接收返回的数据

                                        using (HttpWebResponse webResponse = (HttpWebResponse)req.GetResponse())
                                        using (System.IO.StreamReader sr
                                            = new System.IO.StreamReader(webResponse.GetResponseStream(), Encoding.UTF8))
                                        {
                                            result = sr.ReadToEnd();
                                            sr.Close();
                                        }
                                        JObject m_jobject = JObject.Parse(result);//解析Json字符串
                                        // The success field is converted with int.Parse. A reply
                                        // without that field, a non-numeric value, or an error
                                        // status (which makes GetResponse throw a WebException)
                                        // all end in the catch below, so the batch stays unmarked.
                                        if (int.Parse(m_jobject["success"].ToString()) > 0)
                                        {
                                            // Marking happens only after the reply reports success
                                            // above 0, and the column gets the date text from
                                            // HdhGetDateString. Rows left null are selected again,
                                            // so after a pass with success 0 the next pass resends
                                            // the same batch.
                                            AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorWzlr set CallalorXzhYn=" + HdhSqlAcsFun.HdhGetDateString(Gh) + " where CallalorId in (" + strIds + ")");
                                            num++;
                                            // Each accepted batch adds its pass number and its
                                            // address list. The CRLFs inside strRequest become
                                            // <br> when the table is built.
                                            strAll.Append(" 当前是第" + num.ToString() + "次提交，内容如下：<br>" + strRequest + "<br><br>");
                                        }
                                    }
                                    else
                                    {
                                        // When no unmarked rows remain, the message is added and
                                        // the loop keeps going. Every later pass queries again and
                                        // adds the same message.
                                        strAll.Append("没有新的资料可供推送了！");
                                    }

                                }
                            }
                            catch (System.Exception e)
                            {
                                // An exception from the query, the request, the reply or the
                                // update is written into the output, and the loop moves on to the
                                // next pass. If the update throws after an accepted reply, the
                                // batch stays unmarked and is selected again.
                                strRequest = e.ToString();
                                strAll.Append(strRequest);
                            }
                        }
                        // The back button's CallalorKenbest is escaped twice.
                        // JavaScriptStringEncode handles the JS string literal, and
                        // HtmlAttributeEncode is applied on top because that literal sits inside
                        // an onclick attribute, which the browser decodes before running the
                        // script.
                        strReturn.Append(@"<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>
                        <tr><td><b>推送内容:</b></td></tr>
                        <tr><td>" + strAll.ToString().Replace("\r\n", "<br>") + @"</td></tr>
                        <tr><td><input type='button' value='返回' style='position:fixed;top:10px;right:10px;' class='layui-btn layui-btn-danger' onclick=""location.href='hdhadmin.aspx?CallalorKenbest=" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Hegr.CallalorKenbest)) + @"'""></td></tr>
                        </table>");
                    }
                    else
                    {
                        // A failed guard leaves strReturn empty and passes the message to
                        // FunHistoryBack.
                        AldaRaFun.FunHistoryBack("参数错误或没有设置接口数据！");
                    }
                    break;
                // sendindex is opened by the home-page popup button. It pushes one address built
                // from the site settings in Gh, not from a database query.
                case "sendindex":
                    den.requestValue(); //获得表单提交的参数
                    den.setValue(den.CallalorBl);//获得配置信息保存到class类文件中	
                    if (den.CallalorBl > 0 && den.CallalorWbZro.Trim().Length > 4 && den.CallalorWbOne.Trim().Length > 4)
                    {
                        // The address is GhCallalorBeltedor.CallalorJym followed by CallalorSsMl,
                        // the same two parts getSql puts in front of every article address.
                        // Joining a one-element array returns that address unchanged.
                        string strIndex = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl;
                        string[] locs = { strIndex };//取出url
                        strRequest = string.Join("\r\n", locs); //推送到百度的组合字符串
                        // The endpoint has the same form as in the send case and is built from the
                        // row that setValue loaded.
                        url = "http://data.zz.baidu.com/urls?site=" + den.CallalorWbZro + "&token=" + den.CallalorWbOne;
                        try
                        {
                            //HTTP Post请求
                            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                            //Post请求方式
                            req.Method = "POST";
                            byte[] postData = Encoding.UTF8.GetBytes(strRequest);//将推送内容转化为字节
                            req.Host = "data.zz.baidu.com";
                            req.ContentLength = 83;
                            req.UserAgent = "curl/7.12.1";
                            req.ContentLength = postData.Length;//设置POST请求的长度是多少个字节 

                            string result = string.Empty;
                            using (System.IO.Stream stream = req.GetRequestStream())
                            {
                                stream.Write(postData, 0, postData.Length);
                            }
                            //接收返回的数据

                            using (HttpWebResponse webResponse = (HttpWebResponse)req.GetResponse())
                            using (System.IO.StreamReader sr
                                = new System.IO.StreamReader(webResponse.GetResponseStream(), Encoding.UTF8))
                            {
                                result = sr.ReadToEnd();
                                sr.Close();
                            }
                            JObject m_jobject = JObject.Parse(result);//解析Json字符串
                            // Only a success count above 0 adds text. A reply with success 0
                            // leaves strAll empty, and AldaRaOver then receives an empty string.
                            if (int.Parse(m_jobject["success"].ToString()) > 0)
                            {
                                strAll.Append("首页推送成功！" + result);
                            }
                        }
                        catch (System.Exception e)
                        {
                            // The exception text, for example from a missing success field, is
                            // what gets passed to AldaRaOver.
                            strAll.Append(e.ToString());
                        }
                        // The home page result goes through AldaRaOver, so strReturn stays
                        // empty for this case.
                        AldaRaFun.AldaRaOver(strAll.ToString());
                    }
                    else
                    {
                        AldaRaFun.AldaRaOver("推送配置异常！");
                    }
                    break;
                // sendlm pushes every category address that getSqlOne returns in one request. No
                // column is marked, so repeated clicks resend the same list.
                case "sendlm":
                    den.requestValue(); //获得表单提交的参数
                    // beltedorLx comes from the popup buttons as 1, 2 or 3. getSqlOne maps it to
                    // first-level channels, second-level columns, or third-level columns.
                    int Lx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("beltedorLx", 0));
                    den.setValue(den.CallalorBl);//获得配置信息保存到class类文件中	
                    if (den.CallalorBl > 0 && den.CallalorWbZro.Trim().Length > 4 && den.CallalorWbOne.Trim().Length > 4)
                    {
                        // getSqlOne has no row limit, so all matching categories go into a single
                        // request body.
                        string sql = getSqlOne(Lx, Gh);
                        url = "http://data.zz.baidu.com/urls?site=" + den.CallalorWbZro + "&token=" + den.CallalorWbOne;
                        try
                        {
                            // Only the loc column is read in this case; the id column is selected
                            // but not used.
                            DataTable dtLm = AldaRaData.GetDataTable(sql);
                            if (dtLm.Rows.Count > 0)
                            {
                                string[] locs = Array.ConvertAll<DataRow, string>(dtLm.Rows.Cast<DataRow>().ToArray(), r => r["loc"].ToString());//取出url
                                strRequest = string.Join("\r\n", locs); //推送到百度的组合字符串
                                //HTTP Post请求
                                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                                //Post请求方式
                                req.Method = "POST";
                                byte[] postData = Encoding.UTF8.GetBytes(strRequest);//将推送内容转化为字节
                                req.Host = "data.zz.baidu.com";
                                req.ContentLength = 83;
                                req.UserAgent = "curl/7.12.1";
                                req.ContentLength = postData.Length;//设置POST请求的长度是多少个字节 

                                string result = string.Empty;
                                using (System.IO.Stream stream = req.GetRequestStream())
                                {
                                    stream.Write(postData, 0, postData.Length);
                                }
                                //接收返回的数据

                                using (HttpWebResponse webResponse = (HttpWebResponse)req.GetResponse())
                                using (System.IO.StreamReader sr
                                    = new System.IO.StreamReader(webResponse.GetResponseStream(), Encoding.UTF8))
                                {
                                    result = sr.ReadToEnd();
                                    sr.Close();
                                }
                                JObject m_jobject = JObject.Parse(result);//解析Json字符串
                                // A success count above 0 adds the success heading. Any other
                                // number adds the failure heading. Both outcomes list the same
                                // addresses.
                                if (int.Parse(m_jobject["success"].ToString()) > 0)
                                {
                                    strReturn.Append(" 栏目推送到百度搜索成功!内容如下：<br>" + string.Join("<br>", locs) + "<br><br>");

                                }
                                else
                                {
                                    strReturn.Append(" 百度搜索推送失败!推送内容如下：<br>" + string.Join("<br>", locs) + "<br><br>");

                                }
                            }
                            else
                            {
                                strReturn.Append("没有新的资料可供推送了！");
                            }

                        }
                        catch (System.Exception e)
                        {
                            // An exception anywhere from the query to parsing the reply leaves
                            // only the exception text as the returned result.
                            strReturn.Append(e.ToString());
                        }
                    }
                    else
                    {
                        // Unlike send and sendindex, a failed guard here writes the message into
                        // the returned text, which then shows inside the popup frame.
                        strReturn.Append("百度搜索推送配置错误！");
                    }
                    break;
                // modiok is posted by the settings form. requestValue reads the new values,
                // including CallalorBl, which decides the row updateValue writes.
                case "modiok":
                    den.requestValue(); //获得表单提交的参数
                    den.CallalorWbOne = den.CallalorWbOne.Replace("http://", "").Replace("https//", "");
                    // An updateValue result of 0 is treated as failure. Any other value passes the
                    // message, together with the hdhadmin.aspx address carrying the same
                    // CallalorKenbest, to FunTsxx.
                    int Yccg = den.updateValue(den);
                    if (Yccg.Equals(0))
                    {
                        AldaRaFun.FunHistoryBack("接口配置失败！");
                    }
                    else
                    {
                        AldaRaFun.FunTsxx("接口配置成功！", "hdhadmin.aspx?CallalorKenbest=" + Hegr.CallalorKenbest);
                    }
                    break;
                default:
                    // Id is the largest CallalorId already marked in CallalorXzhYn and prefills
                    // the start id of the cancel box. Example: if articles 1 to 40 are marked, the
                    // box shows 40.
                    int Id = AldaRaData.CountCmd("select Max(CallalorId) from " + AllVar.SjkQz() + "CallalorWzlr where CallalorXzhYn is not Null");
                    // A CallalorBl of 1 selects the Baidu settings row.
                    den.CallalorBl = 1;
                    // No requestValue runs in this case, so den's fields come only from the stored
                    // row or, after an insert, from the values set just below.
                    den.setValue(den.CallalorBl);
                    // A CallalorBl of 0 after setValue is treated as no stored settings row, so one
                    // is inserted with CallalorBl 1.
                    if (den.CallalorBl.Equals(0))
                    {
                        // CallalorMc gets the enum member's name as text, from ToString on the
                        // BeltedorDygnpz value.
                        den.CallalorMc = BeltedorMainEnum.BeltedorDygnpz.百度推送接口.ToString();
                        den.CallalorBl = 1;
                        // insertValue stores den, so setValue finds the row on later visits. The
                        // form below shows den's current values either way.
                        den.insertValue(den); //处理数据				
                    }
                    // Two forms post back to hdhadmin.aspx. modi sends CallalorType modiok with
                    // the settings, and send sends CallalorType send with the pass count in
                    // CallalorFour. Both carry CallalorBl 1, so requestValue and setValue pick the
                    // Baidu settings row. Stored values are HtmlAttributeEncoded before they go
                    // into value attributes.
                    url = @"
                    <form action='hdhadmin.aspx' method='post' name='modi'>
                    <tr>
                    <td class='xhx'><b>百度站长平台网址:</b></td>
                    <td colspan='6'><a href='https://ziyuan.baidu.com/' target='_blank'>https://ziyuan.baidu.com/ 【进入百度站长】</a></td>
                    </tr>
                    <tr>
                    <td class='xhx' width='160' ><b>推送网址【无http前缀】:</b></td>
                    <td ><input type='text' name='CallalorWbZro' class='layui-input' value='" + HttpUtility.HtmlAttributeEncode(den.CallalorWbZro) + @"' placeholder='请输入当前网站的网址比如：www.mysite.example，无须带http类字符'></td>
                    <td class='xhx' width='160' ><b>单次推送记录条数:</b></td>
                    <td ><input type='text' name='CallalorSzZro' class='layui-input' value='" + den.CallalorSzZro.ToString() + @"' placeholder='单次推送记录的条数，比如：100'></td>
                    <td class='xhx' width='110'><b>百度准入钥匙:</b></td>
                    <td  width='240'><input type='text' name='CallalorWbOne' class='layui-input' value='" + HttpUtility.HtmlAttributeEncode(den.CallalorWbOne) + @"' placeholder='请输入百度的准入钥匙' alt='请输入百度的准入钥匙，在百度站长平台后台可以找到'></td>
                    <td width='100' ><input type='submit' value='修改提交' class='layui-btn layui-btn-normal'></td>
                    </tr>
                    <input type='hidden' name='CallalorKenbest' value='" + HttpUtility.HtmlAttributeEncode(Hegr.CallalorKenbest) + @"'>
                    <input type='hidden' name='CallalorType' value='modiok'>
                    <input type='hidden' name='CallalorBl' value='" + 1.ToString() + @"'>
                    </form>

                    <form action='hdhadmin.aspx' method='post' name='send'>
                    <tr>
                    <td class='xhx'><b>推送次数【" + den.CallalorSzZro.ToString() + @"条/次】:</b></td>
                    <td colspan='3'><input type='text' name='CallalorFour' class='layui-input' value='1' placeholder='请输入要重复推送的次数,每次1000条，默认1次'></td>
                    <td class='xhx'><input type='submit' value='推送到百度' class='layui-btn layui-btn-normal'></td>
                    <td><input type='text' name='Id' id='id' class='layui-input' value='" + Id.ToString() + @"' placeholder='输入要取消的开始ID,比如10,表示取消从10开始到结尾的推送！'></td>
                    <td><input type='button' value='取消推送' class='layui-btn layui-btn-normal' onclick=""CancelSendBaidu(" + 1.ToString() + @")""></td>
                    </tr>
                    <input type='hidden' name='CallalorKenbest' value='" + HttpUtility.HtmlAttributeEncode(Hegr.CallalorKenbest) + @"'>
                    <input type='hidden' name='CallalorType' value='send'>
                    <input type='hidden' name='CallalorBl' value='" + 1.ToString() + @"'>
                    </form>


                    <tr>
                    <td class='xhx' colspan='7'>
                    <input type='button' value='推送首页到百度' class='layui-btn layui-btn-normal hdhindex'>
                    <input type='button' value='推送一级频道到百度' class='layui-btn layui-btn-normal sendone'>
                    <input type='button' value='推送二级栏目到百度' class='layui-btn layui-btn-normal sendtwo'>
                    <input type='button' value='推送三级栏目到百度' class='layui-btn layui-btn-normal sendthr'>
                    </td>
                    </tr>


                    ";
                    // The markup rows are wrapped in a single table. The script appended next
                    // binds to the buttons and the id box inside that table.
                    strReturn.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>" + url + "</table>");
                    // CancelSendBaidu posts the start id and CallalorBl (1 here) to the CancelSend
                    // web method. The popup buttons reopen this page in a frame with CallalorType
                    // sendindex or sendlm and an beltedorLx level.
                    strReturn.Append(@"
<script>
function CancelSendBaidu(bl){
   var id=$('#id').val();
   if(id !=''){
   $.ajax({
     type:'post',
     url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/hdhcommondata.asmx/CancelSend',
     dataType:'json',
     contentType:'application/x-www-form-urlencoded;charset=utf-8',
     data:{
     id:id,
     bl:bl
     },
     success:function(obj){
       alert(obj.result);
      if(obj.status=='true'){
       $('#id').val('');
      }
     }
    })
    }else{
     alert('必须要输入开始置初ID的值');
     $('#id').focus();
    }
  }

                /* 推送首页 */
                $('.hdhindex').on('click', function (e) {
                    layer.open({
                        type: 2,
                        title: '推送首页到百度搜索',
                        closeBtn: 1,
                        area: ['800px', '400px'], //宽度 高度
                        shade: [0.5], //遮罩层
                        shadeClose: false, //点击遮罩层关闭
                        id: 'addpublicseas', //设定一个id，防止重复弹出
                        content: ['hdhadmin.aspx?CallalorKenbest=" + HttpUtility.JavaScriptStringEncode(Hegr.CallalorKenbest) + @"&CallalorType=sendindex&CallalorBl=" + 1.ToString() + @"', 'no'], //弹出窗口url
                        maxmin: true,
                        resize: false,
                        min: function (layero, index) {
                            $(layero).addClass('layer-min')
                        },
                        restore: function (layero, index) {
                            $(layero).removeClass('layer-min')
                            layer.restore(index)
                            layer.style(index, {
                                width: '800px',
                            });
                        },
                        cancel: function () {
                            $('#layer-more').css({
                                'display': 'none'
                            });
                        }
                    });
                })

                $('.sendone').on('click', function (e) {
                    layer.open({
                        type: 2,
                        title: '推送一级栏目到百度搜索',
                        closeBtn: 1,
                        area: ['800px', '400px'], //宽度 高度
                        shade: [0.5], //遮罩层
                        shadeClose: false, //点击遮罩层关闭
                        id: 'addpublicseas', //设定一个id，防止重复弹出
                        content: ['hdhadmin.aspx?CallalorKenbest=" + HttpUtility.JavaScriptStringEncode(Hegr.CallalorKenbest) + @"&CallalorType=sendlm&CallalorBl=" + 1.ToString() + @"&beltedorLx=1', 'no'], //弹出窗口url
                        maxmin: true,
                        resize: false,
                        min: function (layero, index) {
                            $(layero).addClass('layer-min')
                        },
                        restore: function (layero, index) {
                            $(layero).removeClass('layer-min')
                            layer.restore(index)
                            layer.style(index, {
                                width: '800px',
                            });
                        },
                        cancel: function () {
                            $('#layer-more').css({
                                'display': 'none'
                            });
                        }
                    });
                })
                $('.sendtwo').on('click', function (e) {
                    layer.open({
                        type: 2,
                        title: '推送二级栏目到百度搜索',
                        closeBtn: 1,
                        area: ['800px', '400px'], //宽度 高度
                        shade: [0.5], //遮罩层
                        shadeClose: false, //点击遮罩层关闭
                        id: 'addpublicseas', //设定一个id，防止重复弹出
                        content: ['hdhadmin.aspx?CallalorKenbest=" + HttpUtility.JavaScriptStringEncode(Hegr.CallalorKenbest) + @"&CallalorType=sendlm&CallalorBl=" + 1.ToString() + @"&beltedorLx=2', 'no'], //弹出窗口url
                        maxmin: true,
                        resize: false,
                        min: function (layero, index) {
                            $(layero).addClass('layer-min')
                        },
                        restore: function (layero, index) {
                            $(layero).removeClass('layer-min')
                            layer.restore(index)
                            layer.style(index, {
                                width: '800px',
                            });
                        },
                        cancel: function () {
                            $('#layer-more').css({
                                'display': 'none'
                            });
                        }
                    });
                })
                $('.sendthr').on('click', function (e) {
                    layer.open({
                        type: 2,
                        title: '推送三级栏目到百度搜索',
                        closeBtn: 1,
                        area: ['800px', '400px'], //宽度 高度
                        shade: [0.5], //遮罩层
                        shadeClose: false, //点击遮罩层关闭
                        id: 'addpublicseas', //设定一个id，防止重复弹出
                        content: ['hdhadmin.aspx?CallalorKenbest=" + HttpUtility.JavaScriptStringEncode(Hegr.CallalorKenbest) + @"&CallalorType=sendlm&CallalorBl=" + 1.ToString() + @"&beltedorLx=3', 'no'], //弹出窗口url
                        maxmin: true,
                        resize: false,
                        min: function (layero, index) {
                            $(layero).addClass('layer-min')
                        },
                        restore: function (layero, index) {
                            $(layero).removeClass('layer-min')
                            layer.restore(index)
                            layer.style(index, {
                                width: '800px',
                            });
                        },
                        cancel: function () {
                            $('#layer-more').css({
                                'display': 'none'
                            });
                        }
                    });
                })

</script>
");
                    // Only this case and send build page HTML into strReturn; the other cases
                    // report through AldaRaFun helpers or short messages.
                    break;
            }

            // Returns the collected HTML. Branches that reported through AldaRaFun helpers return
            // an empty string.
            return strReturn.ToString();
        }

        /// <summary>
        /// 推送到必应搜索
        /// </summary>
        /// <returns></returns>
        public static string BeltedorToBing(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // re is 1 once a reply body has been read and 0 in the catch. It is set on both paths
            // before each check, so a value from an earlier pass never decides a later batch.
            int re = 0; //用于返回必应返回的状态
            BeltedorEnCallalorGnpz den = new BeltedorEnCallalorGnpz();
            StringBuilder strReturn = new StringBuilder();
            string strRequest = "";
            StringBuilder strAll = new StringBuilder();
            int num = 0; //统计总共推送了几次
            // seaNum is read for every case, but only the send loop uses it as its pass count.
            int seaNum = AldaRaFun.AldaRaGetNum(Hegr.CallalorFour);//一次推送的总次数
            // The 100 is overwritten with den.CallalorSzZro inside the loop before any query.
            int CallalorSzZro = 100; //参数的初始设值
            // Result and Error are shared by all passes and reassigned on each request, so each
            // output entry shows only that pass's reply or exception.
            string Result = "";//返回的数据
            string Error = "";//错误的异常信息；
            string url = string.Empty;
            // Same dispatch as BeltedorToBaidu, using the settings row chosen by CallalorBl 2 and
            // the CallalorBingYn mark column.
            switch (Hegr.CallalorType)
            {
                case "send"://设置网址推送

                    den.requestValue(); //获得表单提交的参数
                    den.setValue(den.CallalorBl);//获得配置信息保存到class类文件中	

                    // Same guard as the Baidu method: CallalorBl must be positive and both trimmed
                    // values must be longer than four characters.
                    if (den.CallalorBl > 0 && den.CallalorWbZro.Trim().Length > 4 && den.CallalorWbOne.Trim().Length > 4)
                    {
                        for (int j = 0; j < seaNum; j++)
                        {
                            // Only CallalorWbOne goes into the address, as apikey. CallalorWbZro
                            // is sent in the JSON body as siteUrl instead.
                            url = "https://ssl.bing.com/webmaster/api.svc/json/SubmitUrlbatch?apikey=" + den.CallalorWbOne;
                            try
                            {
                                CallalorSzZro = den.CallalorSzZro;
                                if (CallalorSzZro.Equals(0))
                                {
                                    strAll.Append("由于推送条数设置为0，因此未产生数据推送");
                                }
                                else
                                {
                                    // CallalorBingYn is a separate mark column, so an article
                                    // already pushed to Baidu is still selected here until a Bing
                                    // request for it succeeds.
                                    DataTable dtData = AldaRaData.GetDataTable(getSql(CallalorSzZro, "CallalorBingYn", Gh));
                                    if (dtData.Rows.Count > 0)
                                    {
                                        string[] locs = Array.ConvertAll<DataRow, string>(dtData.Rows.Cast<DataRow>().ToArray(), r => r["loc"].ToString());//取出url
                                        // Json.NET serializes the anonymous type using its member
                                        // names, giving a body shaped like
                                        // {"siteUrl":"<CallalorWbZro>","urlList":["<loc1>","<loc2>"]}.
                                        var d1 = new { siteUrl = den.CallalorWbZro, urlList = locs };
                                        // strRequest is only used for the output; the JSON built
                                        // from d1 is what gets sent.
                                        strRequest = string.Join("\r\n", locs); //推送内容的组合字符串
                                        string[] ids = Array.ConvertAll<DataRow, string>(dtData.Rows.Cast<DataRow>().ToArray(), r => r["id"].ToString());//取出id
                                        string strIds = string.Join(",", ids); //已推送记录的id组合
                                                                               //HTTP Post请求
                                        try
                                        {

                                            HttpWebRequest httprequest = (HttpWebRequest)HttpWebRequest.Create(url);
                                            httprequest.Method = "post";
                                            httprequest.ContentType = "application/json;charset=utf-8";
                                            // ContentLength is taken from the UTF-8 byte array of
                                            // the serialized JSON, so it matches the bytes
                                            // written, not the character count.
                                            byte[] data = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(d1));
                                            httprequest.ContentLength = data.Length;
                                            // ServicePointManager.SecurityProtocol is
                                            // process-wide, so this assignment also affects later
                                            // connections from the same application. It takes
                                            // effect here because it is set before
                                            // GetRequestStream opens the connection.
                                            ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                                            Stream stream = httprequest.GetRequestStream();
                                            stream.Write(data, 0, data.Length);
                                            using (WebResponse wr = httprequest.GetResponse())
                                            {
                                                using (StreamReader stream2 = new StreamReader(wr.GetResponseStream()))
                                                {
                                                    // Any reply read without an exception counts as
                                                    // accepted, and the body is not parsed. An error
                                                    // status makes GetResponse throw a WebException,
                                                    // which lands in the catch with re set to 0.
                                                    Result = stream2.ReadToEnd().ToString();
                                                    Error = "";
                                                    re = 1;
                                                }
                                            }
                                            stream.Close();
                                        }
                                        catch (Exception et)
                                        {
                                            // On failure Result is cleared and Error holds the
                                            // exception text, so the output entry shows only the
                                            // error.
                                            Result = "";
                                            re = 0;
                                            Error = et.ToString();

                                        }
                                        // On a failed request the rows stay unmarked in
                                        // CallalorBingYn and are selected again on the next pass.
                                        if (re > 0)
                                        {
                                            // Marking with the date from HdhGetDateString happens
                                            // only when re is 1. Those rows then drop out of the
                                            // next getSql result, and unaccepted rows are selected
                                            // again on the next pass.
                                            AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorWzlr set CallalorBingYn=" + HdhSqlAcsFun.HdhGetDateString(Gh) + " where CallalorId in (" + strIds + ")");
                                            num++;
                                            // Each accepted entry shows the addresses and the raw
                                            // reply between separator lines.
                                            strAll.Append(" 当前是第" + num.ToString() + "次提交，内容如下：<br>" + strRequest + "<br>===========================================<br>" + Result + "<br>===========================================<br>");
                                        }
                                        else
                                        {
                                            // A failed request appends the exception text and
                                            // counts no pass, so num only numbers accepted
                                            // batches.
                                            strAll.Append(Error + "<br>===================<br>" + Result);
                                        }
                                    }
                                    else
                                    {
                                        strAll.Append("没有新的资料可供推送了！");
                                    }

                                }
                            }
                            catch (System.Exception e)
                            {
                                // Exceptions outside the inner request try, such as from the query
                                // or the update, are passed to AldaRaOver together with url and
                                // the last strRequest, instead of being appended to strAll.
                                AldaRaFun.AldaRaOver("推送有异常：<br>url=" + url + "<br>" + strRequest + "<br>" + e.ToString());
                            }
                        }

                        strReturn.Append(@"<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>
                        <tr><td><b>推送内容:</b></td></tr>
                        <tr><td>" + strAll.ToString().Replace("\r\n", "<br>") + @"</td></tr>
                        <tr><td><input type='button' value='返回' style='position:fixed;top:10px;right:10px;' class='layui-btn layui-btn-danger' onclick=""location.href='hdhadmin.aspx?CallalorKenbest=" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Hegr.CallalorKenbest)) + @"'""></td></tr>
                        </table>");
                    }
                    else
                    {
                        AldaRaFun.FunHistoryBack("参数错误或没有设置接口数据！");
                    }
                    break;
                case "sendindex":
                    den.requestValue(); //获得表单提交的参数
                    den.setValue(den.CallalorBl);//获得配置信息保存到class类文件中	
                    // The home address is built from the same two Gh parts as in the Baidu home
                    // push, before the guard, but it is used only when the guard passes.
                    string strIndex = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl;
                    if (den.CallalorBl > 0 && den.CallalorWbZro.Trim().Length > 4 && den.CallalorWbOne.Trim().Length > 4)
                    {

                        string[] locs = { strIndex };//取出url
                        var d1 = new { siteUrl = den.CallalorWbZro, urlList = locs };
                        strRequest = string.Join("\r\n", locs); //推送内容的组合字符串
                        url = "https://ssl.bing.com/webmaster/api.svc/json/SubmitUrlbatch?apikey=" + den.CallalorWbOne;
                        //HTTP Post请求
                        try
                        {

                            HttpWebRequest httprequest = (HttpWebRequest)HttpWebRequest.Create(url);
                            httprequest.Method = "post";
                            httprequest.ContentType = "application/json;charset=utf-8";
                            byte[] data = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(d1));
                            httprequest.ContentLength = data.Length;
                            ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                            Stream stream = httprequest.GetRequestStream();
                            stream.Write(data, 0, data.Length);
                            using (WebResponse wr = httprequest.GetResponse())
                            {
                                using (StreamReader stream2 = new StreamReader(wr.GetResponseStream()))
                                {
                                    Result = stream2.ReadToEnd().ToString();
                                    Error = "";
                                    re = 1;
                                }
                            }
                            stream.Close();
                        }
                        catch (Exception et)
                        {
                            // Here Result receives the exception text, so the table below prints
                            // either the reply body or the error under the same heading, whichever
                            // way re ends.
                            Result = et.ToString();
                            re = 0;
                            Error = et.ToString();

                        }
                        strReturn.Append(@"<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>
                        <tr><td><b>首页推送成功:</b>" + Result + @"</td></tr>
                        </table>");
                    }
                    else
                    {
                        AldaRaFun.FunHistoryBack("参数错误或没有设置接口数据！");
                    }
                    break;
                case "sendlm":

                    den.requestValue(); //获得表单提交的参数
                    den.setValue(den.CallalorBl);//获得配置信息保存到class类文件中	
                    if (den.CallalorBl > 0 && den.CallalorWbZro.Trim().Length > 4 && den.CallalorWbOne.Trim().Length > 4)
                    {
                        // Lx is read inside the guard here. beltedorLx comes from the popup button
                        // as 1, 2 or 3.
                        int Lx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("beltedorLx", 0));
                        DataTable dtLm = AldaRaData.GetDataTable(getSqlOne(Lx, Gh));
                        // With no rows nothing is appended, so the popup receives an empty string.
                        if (dtLm.Rows.Count > 0)
                        {
                            string[] locs = Array.ConvertAll<DataRow, string>(dtLm.Rows.Cast<DataRow>().ToArray(), r => r["loc"].ToString());//取出url
                            strRequest = string.Join("\r\n", locs); //推送内容的组合字符串
                            //HTTP Post
                            url = "https://ssl.bing.com/webmaster/api.svc/json/SubmitUrlbatch?apikey=" + den.CallalorWbOne;
                            var d1 = new { siteUrl = den.CallalorWbZro, urlList = locs };
                            try
                            {

                                HttpWebRequest httprequest = (HttpWebRequest)HttpWebRequest.Create(url);
                                httprequest.Method = "post";
                                httprequest.ContentType = "application/json;charset=utf-8";
                                byte[] data = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(d1));
                                httprequest.ContentLength = data.Length;
                                ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                                Stream stream = httprequest.GetRequestStream();
                                stream.Write(data, 0, data.Length);
                                using (WebResponse wr = httprequest.GetResponse())
                                {
                                    using (StreamReader stream2 = new StreamReader(wr.GetResponseStream()))
                                    {
                                        Result = stream2.ReadToEnd().ToString();
                                        Error = "";
                                        re = 1;
                                    }
                                }

                                stream.Close();
                            }
                            catch (Exception et)
                            {
                                Result = et.ToString();
                                re = 0;
                                Error = et.ToString();

                            }
                            // re, not the reply body, decides between the success and failure
                            // messages. Both messages list the addresses.
                            if (re > 0)
                            {
                                strReturn.Append(" 栏目推送到必应成功!内容如下：<br>" + string.Join("<br>", locs) + "<br><br>");
                            }
                            else
                            {
                                strReturn.Append(" 必应推送失败!推送内容如下：<br>" + string.Join("<br>", locs) + "<br><br>");
                            }
                        }


                    }
                    else
                    {
                        AldaRaFun.FunHistoryBack("参数错误或没有设置接口数据！");
                    }
                    break;
                case "modiok":
                    den.requestValue(); //获得表单提交的参数
                    // Unlike the Baidu case, CallalorWbOne is saved as entered.
                    int Yccg = den.updateValue(den);
                    // An updateValue result of 0 goes to FunHistoryBack. Any other value passes
                    // the message and the reload address to FunTsxx.
                    if (Yccg.Equals(0))
                    {
                        AldaRaFun.FunHistoryBack("接口配置失败！");
                    }
                    else
                    {
                        AldaRaFun.FunTsxx("接口配置成功！", "hdhadmin.aspx?CallalorKenbest=" + Hegr.CallalorKenbest);
                    }
                    break;
                default:
                    // This is the highest id already marked in CallalorBingYn, used as the default
                    // cancel start.
                    int Ids = AldaRaData.CountCmd("select Max(CallalorId) from " + AllVar.SjkQz() + "CallalorWzlr where CallalorBingYn is not Null");
                    // A CallalorBl of 2 selects the Bing settings row, and CancelSend receives 2
                    // from this page.
                    den.CallalorBl = 2;
                    // No requestValue runs in this case, so den's fields come only from the Bing
                    // row or, after an insert, from the values set just below.
                    den.setValue(den.CallalorBl);
                    // A CallalorBl of 0 after setValue is treated as no stored row, so a Bing
                    // settings row is inserted.
                    if (den.CallalorBl.Equals(0))
                    {
                        // CallalorMc gets the enum member's name as text, from ToString on the
                        // BeltedorDygnpz value.
                        den.CallalorMc = BeltedorMainEnum.BeltedorDygnpz.必应推送接口.ToString();
                        den.CallalorBl = 2;
                        den.insertValue(den); //处理数据				
                    }
                    // The same two forms as on the Baidu page, but with CallalorBl 2, so the
                    // settings and batch posts load the Bing row. The cancel box is prefilled with
                    // Ids.
                    url = @"
                    <tr>
                    <td class='xhx'><b>必应站长平台网址:</b></td>
                    <td colspan='6'><a href='https://www.bing.com/webmasters' target='_blank'>https://www.bing.com/webmasters 【进入必应站长】</a></td>
                    </tr>
                    <form action='hdhadmin.aspx' method='post' name='modi'>
                    <tr>
                    <td class='xhx' width='160' ><b>您的网址【带http://】:</b></td>
                    <td ><input type='text' name='CallalorWbZro' class='layui-input' value='" + HttpUtility.HtmlAttributeEncode(den.CallalorWbZro) + @"' placeholder='输入网站地址比如：http://www.mysite.example，须带http或https://类字符'></td>
                    <td class='xhx' width='160' ><b>单次推送记录条数:</b></td>
                    <td ><input type='text' name='CallalorSzZro' class='layui-input' value='" + den.CallalorSzZro.ToString() + @"' placeholder='单次推送记录的条数，比如：100'></td>
                    <td class='xhx' width='110'><b>必应准入钥匙:</b></td>
                    <td  width='240'><input type='text' name='CallalorWbOne' class='layui-input' value='" + HttpUtility.HtmlAttributeEncode(den.CallalorWbOne) + @"' placeholder='请输入必应的准入钥匙' alt='请输入必应的准入钥匙，在必应站长平台后台可以找到'></td>
                    <td width='100' ><input type='submit' value='修改提交' class='layui-btn layui-btn-normal'></td>
                    </tr>
                    <input type='hidden' name='CallalorKenbest' value='" + HttpUtility.HtmlAttributeEncode(Hegr.CallalorKenbest) + @"'>
                    <input type='hidden' name='CallalorType' value='modiok'>
                    <input type='hidden' name='CallalorBl' value='" + 2.ToString() + @"'>
                    </form>

                    <form action='hdhadmin.aspx' method='post' name='send'>
                    <tr>
                    <td class='xhx'><b>推送次数【" + den.CallalorSzZro.ToString() + @"条/次】:</b></td>
                    <td colspan='3'><input type='text' name='CallalorFour' class='layui-input' value='1' placeholder='请输入要重复推送的次数,每次1000条，默认1次'></td>
                    <td class='xhx'><input type='submit' value='【次】推送' class='layui-btn layui-btn-normal'></td>
                    <td><input type='text' name='Id' id='id' class='layui-input' value='" + Ids.ToString() + @"' placeholder='输入要取消的开始ID,比如10,表示取消从10开始到结尾的推送！'></td>
                    <td><input type='button' value='取消推送' class='layui-btn layui-btn-normal' onclick=""CancelSendBaidu(" + 2.ToString() + @")""></td>
                    </tr>
                    <input type='hidden' name='CallalorKenbest' value='" + HttpUtility.HtmlAttributeEncode(Hegr.CallalorKenbest) + @"'>
                    <input type='hidden' name='CallalorType' value='send'>
                    <input type='hidden' name='CallalorBl' value='" + 2.ToString() + @"'>
                    </form>


                    <tr>
                    <td class='xhx' colspan='6'>
                    <input type='button' value='推送首页到必应' class='layui-btn layui-btn-normal hdhindex'>
                    <input type='button' value='推送一级频道到必应' class='layui-btn layui-btn-normal sendone'>
                    <input type='button' value='推送二级栏目到必应' class='layui-btn layui-btn-normal sendtwo'>
                    <input type='button' value='推送三级栏目到必应' class='layui-btn layui-btn-normal sendthr'>
                    </td>
                    </tr>

                    ";
                    // The rows are wrapped in one table. The script appended next reuses the
                    // CancelSendBaidu name and passes bl 2 to CancelSend.
                    strReturn.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>" + url + "</table>");
                    // The popup buttons open this page in a frame with CallalorType sendindex or
                    // sendlm, CallalorBl 2 and beltedorLx 1 to 3, which routes back into this
                    // method.
                    strReturn.Append(@"
<script>
function CancelSendBaidu(bl){
   var id=$('#id').val();
   if(id !=''){
   $.ajax({
     type:'post',
     url:'" + Gh.GhCallalorBeltedor.CallalorSsMl + @"webservice/hdhcommondata.asmx/CancelSend',
     dataType:'json',
     contentType:'application/x-www-form-urlencoded;charset=utf-8',
     data:{
     id:id,
     bl:bl
     },
     success:function(obj){
       alert(obj.result);
      if(obj.status=='true'){
       $('#id').val('');
      }
     }
    })
    }else{
     alert('必须要输入开始置初ID的值');
     $('#id').focus();
    }
  }

                /* 推送首页 */
                $('.hdhindex').on('click', function (e) {
                    layer.open({
                        type: 2,
                        title: '推送首页到必应搜索',
                        closeBtn: 1,
                        area: ['800px', '400px'], //宽度 高度
                        shade: [0.5], //遮罩层
                        shadeClose: false, //点击遮罩层关闭
                        id: 'addpublicseas', //设定一个id，防止重复弹出
                        content: ['hdhadmin.aspx?CallalorKenbest=" + HttpUtility.JavaScriptStringEncode(Hegr.CallalorKenbest) + @"&CallalorType=sendindex&CallalorBl=" + 2.ToString() + @"', 'no'], //弹出窗口url
                        maxmin: true,
                        resize: false,
                        min: function (layero, index) {
                            $(layero).addClass('layer-min')
                        },
                        restore: function (layero, index) {
                            $(layero).removeClass('layer-min')
                            layer.restore(index)
                            layer.style(index, {
                                width: '800px',
                            });
                        },
                        cancel: function () {
                            $('#layer-more').css({
                                'display': 'none'
                            });
                        }
                    });
                })

                $('.sendone').on('click', function (e) {
                    layer.open({
                        type: 2,
                        title: '推送一级栏目到必应搜索',
                        closeBtn: 1,
                        area: ['800px', '400px'], //宽度 高度
                        shade: [0.5], //遮罩层
                        shadeClose: false, //点击遮罩层关闭
                        id: 'addpublicseas', //设定一个id，防止重复弹出
                        content: ['hdhadmin.aspx?CallalorKenbest=" + HttpUtility.JavaScriptStringEncode(Hegr.CallalorKenbest) + @"&CallalorType=sendlm&CallalorBl=" + 2.ToString() + @"&beltedorLx=1', 'no'], //弹出窗口url
                        maxmin: true,
                        resize: false,
                        min: function (layero, index) {
                            $(layero).addClass('layer-min')
                        },
                        restore: function (layero, index) {
                            $(layero).removeClass('layer-min')
                            layer.restore(index)
                            layer.style(index, {
                                width: '800px',
                            });
                        },
                        cancel: function () {
                            $('#layer-more').css({
                                'display': 'none'
                            });
                        }
                    });
                })
                $('.sendtwo').on('click', function (e) {
                    layer.open({
                        type: 2,
                        title: '推送二级栏目到必应搜索',
                        closeBtn: 1,
                        area: ['800px', '400px'], //宽度 高度
                        shade: [0.5], //遮罩层
                        shadeClose: false, //点击遮罩层关闭
                        id: 'addpublicseas', //设定一个id，防止重复弹出
                        content: ['hdhadmin.aspx?CallalorKenbest=" + HttpUtility.JavaScriptStringEncode(Hegr.CallalorKenbest) + @"&CallalorType=sendlm&CallalorBl=" + 2.ToString() + @"&beltedorLx=2', 'no'], //弹出窗口url
                        maxmin: true,
                        resize: false,
                        min: function (layero, index) {
                            $(layero).addClass('layer-min')
                        },
                        restore: function (layero, index) {
                            $(layero).removeClass('layer-min')
                            layer.restore(index)
                            layer.style(index, {
                                width: '800px',
                            });
                        },
                        cancel: function () {
                            $('#layer-more').css({
                                'display': 'none'
                            });
                        }
                    });
                })
                $('.sendthr').on('click', function (e) {
                    layer.open({
                        type: 2,
                        title: '推送三级栏目到必应搜索',
                        closeBtn: 1,
                        area: ['800px', '400px'], //宽度 高度
                        shade: [0.5], //遮罩层
                        shadeClose: false, //点击遮罩层关闭
                        id: 'addpublicseas', //设定一个id，防止重复弹出
                        content: ['hdhadmin.aspx?CallalorKenbest=" + HttpUtility.JavaScriptStringEncode(Hegr.CallalorKenbest) + @"&CallalorType=sendlm&CallalorBl=" + 2.ToString() + @"&beltedorLx=3', 'no'], //弹出窗口url
                        maxmin: true,
                        resize: false,
                        min: function (layero, index) {
                            $(layero).addClass('layer-min')
                        },
                        restore: function (layero, index) {
                            $(layero).removeClass('layer-min')
                            layer.restore(index)
                            layer.style(index, {
                                width: '800px',
                            });
                        },
                        cancel: function () {
                            $('#layer-more').css({
                                'display': 'none'
                            });
                        }
                    });
                })

</script>
");
                    break;
            }

            // Returns the collected HTML. Branches that reported through AldaRaFun helpers return
            // an empty string.
            return strReturn.ToString();
        }

        /// <summary>
        /// 发送时的SQL语句
        /// </summary>
        /// <param name="topRecord"></param>
        /// <param name="SearchField"></param>
        /// <returns></returns>
        public static string getSql(int topRecord, string SearchField,GetBeltedor Gh)
        {
			// Returns a SELECT yielding loc and id for up to topRecord articles whose SearchField
			// column is null, with CallalorLmh>0 and CallalorYn='y', lowest CallalorId first.
			// SearchField is spliced in as a column name; the callers pass CallalorXzhYn or
			// CallalorBingYn. The row limit text comes from HdhGetPageTopRecord, which is called
			// right after select and again after order by, with different BeltedorDataType values.
			string strReturn="";
			// This is the static page form. Example: id 57 with a CallalorSj date gives prefix +
			// "html/" + the date as eight digits without dashes + "/57.html". Style 120 yields
			// "yyyy-mm-dd" in its first 10 characters.
			if (Gh._boolDonforsitehtml)
			{
				// The left join has no key to lm, so each article row is paired with every
				// CallalorBeltedor row where CallalorWxUser is 'y'. Without such a row, loc is null and
				// reads as an empty string.
				strReturn=@"
                                    select loc,id from
                                    (
                                    select " + HdhSqlAcsFun.HdhGetPageTopRecord(topRecord, 1, BeltedorMainEnum.BeltedorDataType.Oracle, 1) + @" 
                                    zz.CallalorJym+zz.CallalorSsMl+'html/'+REPLACE(CONVERT(varchar(10),lm.CallalorSj,120),'-','')+'/'+CONVERT(varchar,lm.CallalorId)+'.html' loc,lm.CallalorId id 
                                    from " + AllVar.SjkQz() + @"CallalorWzlr lm
                                    left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                                    where lm.CallalorLmh>0 and lm.CallalorYn='y' and lm." + SearchField + " is null order by lm.CallalorId asc" + HdhSqlAcsFun.HdhGetPageTopRecord(topRecord, 1, BeltedorMainEnum.BeltedorDataType.MySql, 1) + @"
                                    )abc
                                    ";
			}
			else if (Gh._boolDonforwebsitewjt)
			{
				// Path form. Id 57 gives the prefix + "did57". The line starting with -- is an SQL
				// comment inside the text and is ignored by the database.
				strReturn=@"
                                    select loc,id from
                                    (
                                    select " + HdhSqlAcsFun.HdhGetPageTopRecord(topRecord, 1, BeltedorMainEnum.BeltedorDataType.Oracle, 1) + @" 
                                    --zz.CallalorJym+zz.CallalorSsMl+'default.aspx/did'+CONVERT(varchar,lm.CallalorId) loc,lm.CallalorId id
                                    zz.CallalorJym+zz.CallalorSsMl+'did'+CONVERT(varchar,lm.CallalorId) loc,lm.CallalorId id
                                    from " + AllVar.SjkQz() + @"CallalorWzlr lm
                                    left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                                    where lm.CallalorLmh>0 and lm.CallalorYn='y' and lm." + SearchField + " is null order by lm.CallalorId asc\r\n                                    " + HdhSqlAcsFun.HdhGetPageTopRecord(topRecord, 1, BeltedorMainEnum.BeltedorDataType.MySql, 1) + @"
                                    )abc
                                    ";
			}
			else
			{
				// Query-string form, used when neither Gh flag is set. Id 57 gives the prefix +
				// "default.aspx?did=57".
				strReturn=@"
                                    select loc,id from
                                    (
                                    select " + HdhSqlAcsFun.HdhGetPageTopRecord(topRecord, 1, BeltedorMainEnum.BeltedorDataType.Oracle, 1) + @" 
                                    zz.CallalorJym+zz.CallalorSsMl+'default.aspx?did='+CONVERT(varchar,lm.CallalorId) loc,lm.CallalorId id 
                                    from " + AllVar.SjkQz() + @"CallalorWzlr lm
                                    left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                                    where lm.CallalorLmh>0 and lm.CallalorYn='y' and lm." + SearchField + " is null order by lm.CallalorId asc\r\n                                    " + HdhSqlAcsFun.HdhGetPageTopRecord(topRecord, 1, BeltedorMainEnum.BeltedorDataType.MySql, 1) + @"
                                    )abc
                                    ";
			}
			// SQLite joins text with || (+ adds numbers there).
			if (Gh.AldaRaDataType.Equals("3")) strReturn = strReturn.Replace("+", "||");
			// The text is returned unexecuted; the callers run it through AldaRaData.GetDataTable.
			return strReturn;
        }

        /// <summary>
        /// 每次推送一级频道/二级栏目/三级栏目的sql语句
        /// </summary>
        /// <param name="Lx"></param>
        /// <returns></returns>
        public static string getSqlOne(int Lx,GetBeltedor Gh)
        {
			// Only CallalorLmh>0 and CallalorYn='y' articles qualify in getSql. Here, categories need
			// an empty CallalorUrl, CallalorYymx=1 and CallalorYn='y'.
			string strReturn="";
			// A Lx of 1 filters CallalorLb=0. Any other value below 3, including 0 or negative
			// numbers, filters CallalorLb>0. A Lx of 3 or more reads CallalorWzlb instead.
			if (Lx<3)
			{
				// In static page mode the category address is the prefix plus the stored CallalorMlm
				// path.
				if (Gh._boolDonforsitehtml)
				{
					// Static page form. The stored CallalorMlm path is appended to the prefix, so
					// no id appears in the address.
					strReturn=@"
                select
                 (zz.CallalorJym+zz.CallalorSsMl+lm.CallalorMlm) as loc,lm.CallalorId id
                from " + AllVar.SjkQz() + @"CallalorWzlm lm
                left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                where  lm.CallalorLb" + (Lx.Equals(1) ? "=" : ">") + @"0 and CallalorUrl='' and lm.CallalorYymx=1 and lm.CallalorYn='y'
                ";
				}
				else if (Gh._boolDonforwebsitewjt)
				{
					// Path form. With Lx 1 and id 8 the address is the prefix +
					// "default.aspx/dyj8"; with Lx 2 it is the prefix + "default.aspx/dej8".
					strReturn=@"
                select
                (zz.CallalorJym+zz.CallalorSsMl+'default.aspx/" + (Lx.Equals(1) ? "dyj" : "dej") + @"'+CONVERT(varchar,lm.CallalorId)) loc,lm.CallalorId id
                from " + AllVar.SjkQz() + @"CallalorWzlm lm
                left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                where  lm.CallalorLb" + (Lx.Equals(1) ? "=" : ">") + @"0 and CallalorUrl='' and lm.CallalorYymx=1 and lm.CallalorYn='y'
                ";
				}
				else
				{
					// Query-string form. With Lx 1 and id 8 the address is the prefix +
					// "default.aspx?dyj=8"; with Lx 2 it is the prefix + "default.aspx?dej=8".
					strReturn=@"
                select
                 (zz.CallalorJym+zz.CallalorSsMl+'default.aspx?" + (Lx.Equals(1) ? "dyj" : "dej") + @"='+CONVERT(varchar,lm.CallalorId)) loc,lm.CallalorId id
                from " + AllVar.SjkQz() + @"CallalorWzlm lm
                left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                where lm.CallalorLb" + (Lx.Equals(1) ? "=" : ">") + @"0 and CallalorUrl='' and lm.CallalorYymx=1 and lm.CallalorYn='y'
                ";
				}
			}
			else
			{
				// Third-level rows are taken from CallalorWzlb where CallalorDlb>0 and CallalorYn=1,
				// with no CallalorUrl or CallalorYymx filter.
				if (Gh._boolDonforsitehtml)
				{
					// Static page form for CallalorWzlb rows, again using the stored CallalorMlm
					// path after the prefix.
					strReturn=@"
                    select
                    (zz.CallalorJym+zz.CallalorSsMl+lm.CallalorMlm) as loc,lm.CallalorId id
                    from " + AllVar.SjkQz() + @"CallalorWzlb lm
                    left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                    where lm.CallalorDlb>0 and lm.CallalorYn=1
                    ";
				}
				else if (Gh._boolDonforwebsitewjt)
				{
					// Path form for the third level. Id 8 gives the prefix + "default.aspx/dsj8".
					strReturn=@"
                    select
                    (zz.CallalorJym+zz.CallalorSsMl+'default.aspx/dsj'+CONVERT(varchar,lm.CallalorId)) loc,lm.CallalorId id
                    from " + AllVar.SjkQz() + @"CallalorWzlb lm
                    left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                    where lm.CallalorDlb>0 and lm.CallalorYn=1
                    ";
				}
				else
				{
					// Query-string form for the third level. Id 8 gives the prefix +
					// "default.aspx?dsj=8".
					strReturn=@"
                    select
                    (zz.CallalorJym+zz.CallalorSsMl+'default.aspx?dsj='+CONVERT(varchar,lm.CallalorId)) loc,lm.CallalorId id
                    from " + AllVar.SjkQz() + @"CallalorWzlb lm
                    left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                    where lm.CallalorDlb>0 and lm.CallalorYn=1
                    ";
				}
			}
			// SQLite joins text with || (+ adds numbers there).
			if (Gh.AldaRaDataType.Equals("3")) strReturn = strReturn.Replace("+", "||");
			// No row limit or ordering is applied here, so every matching row is returned and both
			// callers push them all in one request.
			return strReturn;
        }

    }
}
