/*
 * Sends a templated email to a member and reports the outcome as a Chinese status string.
 * HdhEmailSendOk first checks the mail switch and the sender settings on Gh, then the template for
 * EmailType and the member's address. For type 3 it also enforces a minimum number of days between
 * sends. It then fills member fields and the custom-content placeholder, expands labels through
 * HdhParseHtml.Parsing and hands the result to HdhSendMail. HdhSendMail reads SMTP settings from
 * the database and sends an HTML message. It returns either a success text with a fixed prefix or
 * the exception message, and HdhEmailSendOk tests that prefix before it records the send time.
 */
using System;
using System.Linq;
using System.Text;
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using BrimeRix.BeltedorParse;
using System.Net.Mail;


namespace BrimeRix.HdhShare
{
    public class HdhEmailSend
    {
        /// <summary>
        /// 邮件推送
        /// EmailYn：是否会员浏览中发送；EmailType：模型管理邮件类型；ReZdylr：true是自定义内容返回页面;Zdylr：自定义内容
        /// </summary>
        public static string HdhEmailSendOk(string CallalorYh, GetBeltedor Gh, string EmailYn = "0", int EmailType = 3, string Zdylr = "", string ReZdylr = "0")
        {
            // strRes later holds the stored last-send time for type 3 and is reused in the
            // "already sent" message; boolMerFlag starts true, so types other than 3 are never
            // blocked by the interval check.
            string strRes = ""; bool boolMerFlag = true;
            string BeltedorNowLanguageCode = Gh.AldaRaDataType;
            BeltedorEnCallalorHysj qqhy = new BeltedorEnCallalorHysj();

            BeltedorEnCallalorEmailMb qqemailmb = new BeltedorEnCallalorEmailMb();
            // The interval comes from MemberSendDays in ~/Self.config; a value that AldaRaGetNum
            // turns into 0 is replaced by 30 before use.
            int HdhMemberSendDnum = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaXmlSelfVarGet("MemberSendDays", "configuration", "~/Self.config"));
            // A false result from BeltedorIsEmailOk leads straight to the 无配置邮件模板 message, without
            // touching the member.
            bool flagOk = qqemailmb.BeltedorIsEmailOk(EmailType);
            string MailBody = "", strResOk = "";
            if (Gh._boolDonforhdhkqyjgn && Gh.GhCallalorBeltedor.EmailAddr.IndexOf("@") > 2 && Gh.GhCallalorBeltedor.EmailUser.Trim().Length > 3 && Gh.GhCallalorBeltedor.EmailPwd.Trim().Length > 1)
            {
                if (flagOk)
                {
                    // With EmailYn "0", the argument is a CallalorYh value and setValue fills qqhy
                    // from it. Otherwise the argument is taken as the address itself, and only
                    // CallalorDzyj is set.
                    if (EmailYn == "0") qqhy.setValue(CallalorYh, "CallalorYh", "", false);
                    else qqhy.CallalorDzyj = CallalorYh;
                    if (qqhy.CallalorDzyj.IndexOf("@") > 1 && qqhy.CallalorDzyj.IndexOf(".") > 1)//会员有没有邮箱地址
                    {
                        if (EmailType == 3)//会员在规定之内的天数只能推送一次
                        {
                            // Only type 3 is rate-limited. DateTime.Parse throws if CallalorTssj is
                            // empty or not a date, so every member reaching this branch needs a
                            // stored send time.
                            strRes = AldaRaData.GetFieldValue("select CallalorTssj from " + AllVar.SjkQz() + "CallalorHysj where CallalorDzyj='" + qqhy.CallalorDzyj.Replace("'", "''") + "'", "CallalorTssj");
                            DateTime HdhNoW1 = DateTime.Parse(strRes);
                            TimeSpan MemberSendTs = DateTime.Now - HdhNoW1;
                            // TimeSpan.Days drops the partial day, so a send 29 days and 23 hours
                            // ago counts as 29 days.
                            int MemberSendDays = MemberSendTs.Days;
                            if (HdhMemberSendDnum == 0) HdhMemberSendDnum = 30;
                            // With the default 30, an elapsed 29 days gives 30 > 29, so the member
                            // is blocked; sending is allowed again once the elapsed days reach the
                            // configured number.
                            if (HdhMemberSendDnum > MemberSendDays) boolMerFlag = false;
                        }

                        if (boolMerFlag)
                        {
                            // Loads the template for EmailType: CallalorLr becomes the body and
                            // CallalorMc the subject passed to HdhSendMail.
                            qqemailmb.BeltedorSetValue(EmailType.ToString(), "1");
                            MailBody = qqemailmb.CallalorLr;
                            // A body of three or fewer non-space characters is treated as a broken
                            // template.
                            if (MailBody.Trim().Length > 3)
                            {
                                FentaToLabel memlb = new FentaToLabel();
                                // Member fields are filled before Zdylr is inserted, so labels
                                // inside Zdylr are only handled by the Parsing passes below, not
                                // by GarleVexMemInfo.
                                MailBody = memlb.GarleVexMemInfo(CallalorYh, MailBody).Replace("{garlevex:sendzdylr}", Zdylr);

                                BeltedorEnGlobalRequset reqYhu = new BeltedorEnGlobalRequset();
                                // reqYhu is filled from Gh and is the request context that every
                                // label stage in Parsing receives.
                                reqYhu.requestValue(Gh);

                                MailBody = HdhParseHtml.Parsing(MailBody, reqYhu, Gh);
                                // The second pass expands labels that the first pass emitted;
                                // Parsing runs its stages in a fixed order, so output from a late
                                // stage is not seen by earlier ones within one pass.
                                MailBody = HdhParseHtml.Parsing(MailBody, reqYhu, Gh);
                                // The string HdhSendMail returns is checked: a failed send reports
                                // its exception text here and does not stamp CallalorTssj.
                                string sendRes = HdhSendMail(qqemailmb.CallalorMc, MailBody, qqhy.CallalorDzyj, Gh);
                                // This prefix must match the success text built in HdhSendMail; if
                                // either changes alone, every send will count as failed and type 3
                                // will never be stamped.
                                bool sendOk = sendRes.StartsWith("邮件发送致", StringComparison.Ordinal);

                                if (EmailType == 3 && sendOk)
                                {
                                    // This stamp is what the interval check reads on the next type
                                    // 3 send; the address is quote-doubled in the same way as in
                                    // the select.
                                    AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorHysj set CallalorTssj=" + TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh) + " where CallalorDzyj='" + qqhy.CallalorDzyj.Replace("'", "''") + "'");
                                }
                                // On failure the caller gets the raw exception text from
                                // HdhSendMail instead of a success line.
                                strResOk = sendOk ? qqhy.CallalorDzyj + "邮件发送成功！" : sendRes;
                            }
                            else
                            {
                                strResOk = qqhy.CallalorDzyj + "邮件模板错误！";
                            }
                        }
                        else
                        {
                            // Shows the stored last-send time and the interval in force, which is
                            // 30 when the config gave 0.
                            strResOk = "会员在“" + strRes + "”推送过！推送间隔时间为“" + HdhMemberSendDnum.ToString() + "”天。";
                        }
                    }
                    else
                    {
                        strResOk = qqhy.CallalorDzyj + "会员无邮件地址或邮件地址错误！";
                    }
                }
                else
                {
                    strResOk = "无配置邮件模板！";
                }

            }
            else
            {
                strResOk = "未开启会员或邮件功能或未配置邮件发送信息！";
            }

            // With ReZdylr "1", a built body is appended for display. If no template was ever
            // loaded, MailBody is still empty and the status text is replaced by Zdylr.
            if (ReZdylr == "1")
            {
                if (MailBody.Trim().Length>0)strResOk += "<br>发送内容如下：<br>" + MailBody;
                else strResOk = Zdylr;

            }
            return strResOk;
        }
        /// <summary>
        /// 邮件发送专用
        /// </summary>
        /// <param name="mailTitle">标题</param>
        /// <param name="mailContent">内容</param>
        /// <param name="Receive">发送给谁,0等于系统配置的收件人</param>
        /// <param name="Attachment">附件</param>
        public static string HdhSendMail(string mailTitle, string mailContent, string Receive, TalraRa.PrivaNix.GetBeltedor Gh, string Attachment = "")
        {
            // restr stays empty and is returned as-is when the mail switch on Gh is off, so
            // nothing is sent.
            string restr = "";

            string EmailAddr = "";
            string EmailUser = "";
            string EmailPwd = "";
            string EmailSmtp = "";
            string EmailSender = "";
            string EmailReceive = "";
            string EmailPort = "";
            if (Gh._boolDonforhdhkqyjgn)
            {
                // Settings are read from the first row only; an empty CallalorHdh table makes
                // Rows[0] throw outside the try.
                using (System.Data.DataTable dt = AldaRaData.GetDataTable("select EmailAddr,EmailUser,EmailPwd,EmailSmtp,EmailSender,EmailReceive,EmailPort from " + AllVar.SjkQz() + "CallalorBeltedor"))
                {
                    EmailAddr = dt.Rows[0][0].ToString();
                    EmailUser = dt.Rows[0][1].ToString();
                    EmailPwd = dt.Rows[0][2].ToString();
                    EmailSmtp = dt.Rows[0][3].ToString();
                    EmailSender = dt.Rows[0][4].ToString();
                    EmailReceive = dt.Rows[0][5].ToString();
                    EmailPort = dt.Rows[0][6].ToString();
                    // A Receive of "0" means the recipient configured in the same settings row.
                    if (Receive == "0")
                    {
                        Receive = EmailReceive;
                    }
                }
                try
                {
                    MailMessage mailMessage = new MailMessage();//实例化

                    mailMessage.From = new MailAddress(EmailAddr, EmailUser);    //发送人

                    if (Receive.IndexOf("|") > 1)
                    {
                        for (int i = 0; i < Receive.Split('|').Length; i++)
                        {
                            if (Receive.Split('|')[i].IndexOf("@") > 3)
                            {
                                mailMessage.To.Add(Receive.Split('|')[i]);       //收件人
                            }
                        }
                    }
                    else
                    {
                        // A single recipient is added without the "@" check; a malformed address
                        // throws and ends up in the catch.
                        mailMessage.To.Add(Receive);       //收件人
                    }


                    mailMessage.Subject = mailTitle;   //邮件标题

                    // The body encoding follows the server's Encoding.Default rather than a fixed
                    // one.
                    mailMessage.BodyEncoding = System.Text.Encoding.Default;               //邮件内容编码

                    mailMessage.Priority = MailPriority.High;       //发送邮件的优先等级

                    // A right-aligned signature with EmailSender and the server's local time is
                    // appended, which is why IsBodyHtml must be true.
                    mailMessage.Body = mailContent + "<br><div align='right'>" + EmailSender + "(" + DateTime.Now.ToString() + ")</div>";      //邮件内容
                    mailMessage.IsBodyHtml = true;                  //邮件内容格式

                    if (Attachment.Length > 0)
                    {
                        // Attachment is a file path; a missing or unreadable file throws here and
                        // is reported through the catch.
                        mailMessage.Attachments.Add(new Attachment(Attachment));     //添加附件
                    }

                    // The port string from the settings row is converted with AldaRaGetNum.
                    SmtpClient smtp = new SmtpClient(EmailSmtp, AldaRaSub.AldaRaFun.AldaRaGetNum(EmailPort));  //实例化
                    smtp.UseDefaultCredentials = false;
                    smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                    smtp.Credentials = new System.Net.NetworkCredential(EmailUser, EmailPwd);

                    // Timeout is in milliseconds, so a send waits at most 10 seconds before
                    // throwing.
                    smtp.Timeout = 10000;
                    smtp.Send(mailMessage);

                    string x = smtp.ToString();

                    // The "邮件发送致" prefix is what HdhEmailSendOk tests for success; the resolved
                    // recipient list and smtp.ToString() follow it.
                    return "邮件发送致“" + Receive + "”成功！" + x;
                }
                catch (Exception ex)
                {
                    // Bad addresses, authentication errors, timeouts and attachment errors all
                    // come back as the bare message, without the success prefix.
                    return ex.Message;
                }
            }
            return restr;
        }
    }
}
