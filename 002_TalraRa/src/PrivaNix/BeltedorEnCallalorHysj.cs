/*
 * Holds one CallalorHysj row, plus fields from two CallalorXtsz rows, as a flat set of string
 * properties with one int. getSql builds the joined query. setValue runs that query for one value
 * of a chosen column, or reuses a copy kept in the session under
 * AllVar.SesMemBeltedorEnCallalorHysj when the value equals the one stored under AllVar.SesMem,
 * and then copies the result into the current instance. requestValue and getDataRow fill the same
 * properties from request parameters, or from a row that already carries getSql's column aliases.
 */
using FennoNor;
using AldaRaSub;
using System;
using System.Data;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// 会员设置 实体类
    /// </summary>
    public class BeltedorEnCallalorHysj
    {
        public String CallalorId { get; set; }
        public String CallalorYh { get; set; }
        public String CallalorUser { get; set; }
        public String CallalorMm { get; set; }
        public String CallalorTp { get; set; }
        public String CallalorDzyj { get; set; }
        public String CallalorXm { get; set; }
        public String CallalorXb { get; set; }
        public String CallalorSj { get; set; }
        public String CallalorDh { get; set; }
        public String CallalorGsm { get; set; }
        public String CallalorQy { get; set; }
        public String CallalorLxdz { get; set; }
        public String CallalorYzbm { get; set; }
        public String CallalorSfz { get; set; }
        public String CallalorSmrz { get; set; }
        public String CallalorCsrq { get; set; }
        public String CallalorLogo { get; set; }
        public String CallalorHyzb { get; set; }
        public String CallalorHyzbMc { get; set; }
        public String CallalorHyzbTgsl { get; set; }
        public String CallalorHyLb { get; set; }
        public String CallalorHyLbMc { get; set; }
        public String CallalorHyLbTgYn { get; set; }
        public String CallalorHyGwzk { get; set; }
        public String CallalorZhjf { get; set; }
        public String CallalorZhje { get; set; }
        public String CallalorJcsj { get; set; }
        public String CallalorJcip { get; set; }
        public String CallalorDlsj { get; set; }
        public String CallalorDlcs { get; set; }
        public String CallalorDlip { get; set; }
        public String CallalorYn { get; set; }
        public String CallalorWxh { get; set; }
        public String CallalorWxUser { get; set; }
        public String CallalorQdsj { get; set; }
        public String CallalorDsfId { get; set; }
        public String CallalorLocXY { get; set; }
        public String CallalorMz { get; set; }
        public String CallalorJgdz { get; set; }
        public String CallalorTssj { get; set; }
        /// <summary>
        /// The only int property; setValue, requestValue and getDataRow all fill it through
        /// AldaRaFun.AldaRaGetNum rather than ToString.
        /// </summary>
        public int CallalorBdkhid { get; set; }
        public String CallalorBdkhzw { get; set; }
        public String CallalorBmmc { get; set; }

        /// <summary>
        /// Starts every property at an empty string or zero, so a freshly built instance has no
        /// null property; three fields get non-empty defaults instead.
        /// </summary>
        public BeltedorEnCallalorHysj()
        {
            CallalorId = "";
            CallalorYh = "";
            CallalorUser = "";
            CallalorMm = "";
            CallalorTp = "";
            CallalorDzyj = "";
            CallalorXm = "";
            CallalorXb = "";
            CallalorSj = "";
            CallalorDh = "";
            CallalorGsm = "";
            CallalorQy = "";
            CallalorLxdz = "";
            CallalorYzbm = "";
            CallalorSfz = "";
            CallalorSmrz = "";
            CallalorCsrq = "";
            CallalorLogo = "";
            CallalorHyzb = "";
            CallalorHyzbMc = "";
            // These three defaults last only until setValue loads a row, which overwrites them
            // from the query. For CallalorHyGwzk, "1" has the same form setValue leaves after
            // scaling, where 1 stands for the full 100.
            CallalorHyzbTgsl = "0";
            CallalorHyLb = "";
            CallalorHyLbMc = "";
            CallalorHyLbTgYn = "n";
            CallalorHyGwzk = "1";
            CallalorZhjf = "";
            CallalorZhje = "";
            CallalorJcsj = "";
            CallalorJcip = "";
            CallalorDlsj = "";
            CallalorDlcs = "";
            CallalorDlip = "";
            CallalorYn = "";
            CallalorWxh = "";
            CallalorWxUser = "";
            CallalorQdsj = "";
            CallalorDsfId = "";
            CallalorLocXY = "";
            CallalorMz = "";
            CallalorJgdz = "";
            CallalorTssj = "";
            CallalorBdkhid = 0;
            CallalorBdkhzw = "";
            CallalorBmmc = "";
        }


        /// <summary>
        /// Builds the SELECT that setValue wraps as a subquery. It reads AldaRaDataType and the two
        /// CallalorXtsz CallalorLb ids from Gh, so setValue calls it only after Gh.SetDataBase.
        /// Table names get the prefix returned by AllVar.SjkQz().
        /// </summary>
        public static string getSql(GetBeltedor Gh)
        {
            // The column aliases are the names setValue and getDataRow read back; for example,
            // hyzb.CallalorSz comes out as CallalorHyzbTgsl. When AldaRaDataType is "3", the five
            // columns CallalorCsrq, CallalorJcsj, CallalorDlsj, CallalorQdsj and CallalorTssj are
            // cast to text; otherwise they are returned as stored. Both joins are left joins, so a
            // CallalorHysj row with no matching CallalorXtsz row is still returned, with those
            // lookup columns null. CallalorHyjbh and CallalorHyLbId are selected but read by
            // neither setValue nor getDataRow.
            return $@"select 
                    hyzb.CallalorDjz CallalorHyjbh --会员级别号
                    ,hyzb.CallalorMc CallalorHyzbMc  --会员级别名称
                    ,hyzb.CallalorSz CallalorHyzbTgsl --会员级别投稿数量
                    ,Hylb.CallalorId CallalorHyLbId  --会员类别号
                    ,Hylb.CallalorMc  CallalorHyLbMc --会员类别名称
                    ,Hylb.CallalorSz  CallalorHyLbTgYn --是否开启投稿
                    ,Hylb.CallalorGwzk CallalorHyGwzk ---会员购物折扣
                    --,hysj.* 
                    ,hysj.CallalorId
                    ,hysj.CallalorYh
                    ,hysj.CallalorUser
                    ,hysj.CallalorMm
                    ,hysj.CallalorTp
                    ,hysj.CallalorDzyj
                    ,hysj.CallalorXm
                    ,hysj.CallalorXb
                    ,hysj.CallalorSj
                    ,hysj.CallalorDh
                    ,hysj.CallalorGsm
                    ,hysj.CallalorQy
                    ,hysj.CallalorLxdz
                    ,hysj.CallalorYzbm
                    ,hysj.CallalorSfz
                    ,hysj.CallalorSmrz
                    ,{(Gh.AldaRaDataType.Equals("3") ? " cast(hysj.CallalorCsrq as text) " : " hysj.CallalorCsrq ")} CallalorCsrq
                    ,hysj.CallalorLogo
                    ,hysj.CallalorHyzb
                    ,hysj.CallalorZhjf
                    ,hysj.CallalorZhje
                    ,{(Gh.AldaRaDataType.Equals("3") ? " cast(hysj.CallalorJcsj as text) " : " hysj.CallalorJcsj ")} CallalorJcsj
                    ,hysj.CallalorJcip
                    ,{(Gh.AldaRaDataType.Equals("3") ? " cast(hysj.CallalorDlsj as text) " : " hysj.CallalorDlsj ")} CallalorDlsj
                    ,hysj.CallalorDlcs
                    ,hysj.CallalorDlip
                    ,hysj.CallalorYn
                    ,hysj.CallalorWxh
                    ,hysj.CallalorWxUser
                    ,{(Gh.AldaRaDataType.Equals("3") ? " cast(hysj.CallalorQdsj as text) " : " hysj.CallalorQdsj ")} CallalorQdsj
                    ,hysj.CallalorDsfId
                    ,hysj.CallalorHyLb
                    ,hysj.CallalorLocXY
                    ,hysj.CallalorMz
                    ,hysj.CallalorJgdz
                    ,{(Gh.AldaRaDataType.Equals("3") ? " cast(hysj.CallalorTssj as text) " : " hysj.CallalorTssj ")} CallalorTssj
                    ,hysj.CallalorBdkhid
                    ,hysj.CallalorBdkhzw
                    ,hysj.CallalorBmmc
                    from {AllVar.SjkQz()}CallalorHysj hysj 
                    left join {AllVar.SjkQz()}CallalorXtsz hyzb on hysj.CallalorHyzb=hyzb.CallalorDjz and Hyzb.CallalorLb={Gh.CallalorXtszGetCallalorIddonforhyzb} --会员级别
                    left join {AllVar.SjkQz()}CallalorXtsz hylb on hysj.CallalorHylb=hylb.CallalorId and hylb.CallalorLb={Gh.CallalorXtszGetCallalorIddonforhylb} --会员类别
            ";
        }

        /// <summary>
        /// 设置值
        /// </summary>
        public void setValue(String HyCallalorYh = "", String HyCallalorYhZd = "CallalorYh", String HyCallalorPwdZd = "", Boolean isSetNull = false)
        {
            // Stage marker reported by the catch block: 0 while Gh is being built, 1 through the
            // session and database work, 2 while copying into this instance.
            Int32 number = 0;
            try
            {
                GetBeltedor Gh = new GetBeltedor();
                //获取数据库
                Gh.SetBoolWebSiteFunction(0);
                number = 1;
                // Gh is configured here, before getSql reads AldaRaDataType and the CallalorXtsz
                // ids from it.
                Gh.SetDataBase();
                // With isSetNull, both session entries are cleared first. The cached object
                // therefore cannot be reused on this call, and the AllVar.SesMem entry is cleared
                // before the empty-argument fallback below reads it.
                if (isSetNull)
                {
                    AldaRaFun.AldaRaSetSesVal(AllVar.SesMem, null);
                    AldaRaFun.AldaRaSetSesVal(AllVar.SesMemBeltedorEnCallalorHysj, null);
                }
                //--获取会员类
                if (HyCallalorYh.Trim().Length == 0)
                {
                    HyCallalorYh = AldaRaFun.FunGetSesVal(AllVar.SesMem);
                }
                // The session copy is taken only when the requested value equals the one under
                // AllVar.SesMem; any other value gets null here and is always looked up again.
                BeltedorEnCallalorHysj hehys = HyCallalorYh.Equals(AldaRaFun.FunGetSesVal(AllVar.SesMem)) ? AldaRaFun.AldaRaGetSesValObject<BeltedorEnCallalorHysj>(AllVar.SesMemBeltedorEnCallalorHysj) : null;
                // A query runs when nothing was cached or the value differs from the session one.
                // The new default instance is what gets copied out if the query finds nothing.
                if (hehys == null || !HyCallalorYh.Equals(AldaRaFun.FunGetSesVal(AllVar.SesMem)))
                {
                    hehys = new BeltedorEnCallalorHysj();
                    // Values of length 0 or 1 after trimming skip the query, leaving every default
                    // in place.
                    if (HyCallalorYh.Trim().Length > 1)
                    {
                        // Wrapping getSql as a subquery lets HyCallalorYhZd name any of its output
                        // aliases, not only CallalorHysj columns. Single quotes in the value are
                        // doubled before it is embedded: with the default field and the value
                        // ab'c, the condition reads where CallalorYh='ab''c'.
                        String sqlstr = $"select * from ({getSql(Gh)})Hysj where {HyCallalorYhZd}='{HyCallalorYh.Replace("'", "''")}'";
                        if (HyCallalorPwdZd.Trim().Length > 0)
                        {
                            // A non-blank HyCallalorPwdZd adds a second condition on CallalorMm,
                            // quoted the same way, so a row is found only when both match.
                            sqlstr += $" and CallalorMm='{HyCallalorPwdZd.Replace("'", "''")}'";
                        }
                        using (DataTable Dt = AldaRaData.GetDataTable(sqlstr))
                        {
                            // Only the first row is used; with no rows, hehys keeps its defaults
                            // and nothing is cached.
                            if (Dt.Rows.Count > 0)
                            {
                                DataRow Dr = Dt.Rows[0];
                                // Copied column by column; DBNull becomes an empty string through
                                // ToString, which includes the lookup columns when a left join
                                // finds no match.
                                hehys.CallalorId = Dr["CallalorId"].ToString();
                                hehys.CallalorYh = Dr["CallalorYh"].ToString();
                                hehys.CallalorUser = Dr["CallalorUser"].ToString();
                                hehys.CallalorMm = Dr["CallalorMm"].ToString();
                                hehys.CallalorTp = Dr["CallalorTp"].ToString();
                                hehys.CallalorDzyj = Dr["CallalorDzyj"].ToString();
                                hehys.CallalorXm = Dr["CallalorXm"].ToString();
                                hehys.CallalorXb = Dr["CallalorXb"].ToString();
                                hehys.CallalorSj = Dr["CallalorSj"].ToString();
                                hehys.CallalorDh = Dr["CallalorDh"].ToString();
                                hehys.CallalorGsm = Dr["CallalorGsm"].ToString();
                                hehys.CallalorQy = Dr["CallalorQy"].ToString();
                                hehys.CallalorLxdz = Dr["CallalorLxdz"].ToString();
                                hehys.CallalorYzbm = Dr["CallalorYzbm"].ToString();
                                hehys.CallalorSfz = Dr["CallalorSfz"].ToString();
                                hehys.CallalorSmrz = Dr["CallalorSmrz"].ToString();
                                hehys.CallalorCsrq = Dr["CallalorCsrq"].ToString();
                                hehys.CallalorLogo = Dr["CallalorLogo"].ToString();
                                hehys.CallalorZhjf = Dr["CallalorZhjf"].ToString();
                                hehys.CallalorZhje = Dr["CallalorZhje"].ToString();
                                hehys.CallalorJcsj = Dr["CallalorJcsj"].ToString();
                                hehys.CallalorJcip = Dr["CallalorJcip"].ToString();
                                hehys.CallalorDlsj = Dr["CallalorDlsj"].ToString();
                                hehys.CallalorDlcs = Dr["CallalorDlcs"].ToString();
                                hehys.CallalorDlip = Dr["CallalorDlip"].ToString();
                                hehys.CallalorYn = Dr["CallalorYn"].ToString();
                                hehys.CallalorWxh = Dr["CallalorWxh"].ToString();
                                hehys.CallalorWxUser = Dr["CallalorWxUser"].ToString();
                                hehys.CallalorQdsj = Dr["CallalorQdsj"].ToString();
                                hehys.CallalorDsfId = Dr["CallalorDsfId"].ToString();
                                hehys.CallalorLocXY = Dr["CallalorLocXY"].ToString();
                                hehys.CallalorMz = Dr["CallalorMz"].ToString();
                                hehys.CallalorJgdz = Dr["CallalorJgdz"].ToString();
                                hehys.CallalorHyzb = Dr["CallalorHyzb"].ToString();
                                hehys.CallalorHyzbMc = Dr["CallalorHyzbMc"].ToString();
                                hehys.CallalorHyzbTgsl = Dr["CallalorHyzbTgsl"].ToString();
                                hehys.CallalorHyLb = Dr["CallalorHyLb"].ToString();
                                hehys.CallalorHyLbMc = Dr["CallalorHyLbMc"].ToString();
                                hehys.CallalorHyLbTgYn = Dr["CallalorHyLbTgYn"].ToString();
                                // These four go through AldaRaFun helpers instead of ToString; the
                                // id uses AldaRaGetNum because the property is an int.
                                hehys.CallalorTssj = AldaRaFun.AldaRaObjectToString(Dr["CallalorTssj"]);
                                hehys.CallalorBdkhid = AldaRaFun.AldaRaGetNum(Dr["CallalorBdkhid"]);
                                hehys.CallalorBdkhzw = AldaRaFun.AldaRaObjectToString(Dr["CallalorBdkhzw"]);
                                hehys.CallalorBmmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorBmmc"]);
                                hehys.CallalorHyGwzk = Dr["CallalorHyGwzk"].ToString();
                                // Values that AldaRaGetNum reads as 0 or less, or as 100 or more,
                                // are replaced by 100 before scaling.
                                if (AldaRaFun.AldaRaGetNum(hehys.CallalorHyGwzk) <= 0 || AldaRaFun.AldaRaGetNum(hehys.CallalorHyGwzk) >= 100)
                                {
                                    hehys.CallalorHyGwzk = "100";
                                }
                                // Turns the whole-number figure into a fraction: 85 becomes 0.85,
                                // and a replaced value of 100 becomes 1, the same as the
                                // constructor's default.
                                hehys.CallalorHyGwzk = (Convert.ToDouble(hehys.CallalorHyGwzk) / 100).ToString();
                                //--缓存对象
                                if (HyCallalorYh.Equals(AldaRaFun.FunGetSesVal(AllVar.SesMem)))
                                {
                                    AldaRaFun.AldaRaSetSesVal(AllVar.SesMemBeltedorEnCallalorHysj, hehys);
                                }
                            }
                        }
                    }
                }
                number = 2;
                // On a normal return, every property is overwritten from hehys, whether it came
                // from the session, from the query, or is a default instance because nothing
                // matched. Values from an earlier load are therefore not carried over.
                if (hehys != null)
                {
                    CallalorId = hehys.CallalorId;
                    CallalorYh = hehys.CallalorYh;
                    CallalorUser = hehys.CallalorUser;
                    CallalorMm = hehys.CallalorMm;
                    CallalorTp = hehys.CallalorTp;
                    CallalorDzyj = hehys.CallalorDzyj;
                    CallalorXm = hehys.CallalorXm;
                    CallalorXb = hehys.CallalorXb;
                    CallalorSj = hehys.CallalorSj;
                    CallalorDh = hehys.CallalorDh;
                    CallalorGsm = hehys.CallalorGsm;
                    CallalorQy = hehys.CallalorQy;
                    CallalorLxdz = hehys.CallalorLxdz;
                    CallalorYzbm = hehys.CallalorYzbm;
                    CallalorSfz = hehys.CallalorSfz;
                    CallalorSmrz = hehys.CallalorSmrz;
                    CallalorCsrq = hehys.CallalorCsrq;
                    CallalorLogo = hehys.CallalorLogo;
                    CallalorZhjf = hehys.CallalorZhjf;
                    CallalorZhje = hehys.CallalorZhje;
                    CallalorJcsj = hehys.CallalorJcsj;
                    CallalorJcip = hehys.CallalorJcip;
                    CallalorDlsj = hehys.CallalorDlsj;
                    CallalorDlcs = hehys.CallalorDlcs;
                    CallalorDlip = hehys.CallalorDlip;
                    CallalorYn = hehys.CallalorYn;
                    CallalorWxh = hehys.CallalorWxh;
                    CallalorWxUser = hehys.CallalorWxUser;
                    CallalorQdsj = hehys.CallalorQdsj;
                    CallalorDsfId = hehys.CallalorDsfId;
                    CallalorLocXY = hehys.CallalorLocXY;
                    CallalorMz = hehys.CallalorMz;
                    CallalorJgdz = hehys.CallalorJgdz;
                    CallalorHyzb = hehys.CallalorHyzb;
                    CallalorHyzbMc = hehys.CallalorHyzbMc;
                    CallalorHyzbTgsl = hehys.CallalorHyzbTgsl;
                    CallalorHyLb = hehys.CallalorHyLb;
                    CallalorHyLbMc = hehys.CallalorHyLbMc;
                    CallalorHyLbTgYn = hehys.CallalorHyLbTgYn;
                    CallalorHyGwzk = hehys.CallalorHyGwzk;
                    CallalorTssj = hehys.CallalorTssj;
                    CallalorBdkhid = hehys.CallalorBdkhid;
                    CallalorBdkhzw = hehys.CallalorBdkhzw;
                    CallalorBmmc = hehys.CallalorBmmc;
                }
            }
            catch (Exception e)
            {
                // Any failure goes to AldaRaOver with the stage marker and the full exception
                // text; properties copied before the failure keep their new values.
                AldaRaFun.AldaRaOver(String.Format("程序执行异常。编号：{0}；具体错误：{1}", number, e.ToString()));
            }
        }

        /// <summary>
        /// request获取值
        /// </summary>
        public void requestValue()
        {
            // Reads each property from the request parameter of the same name. CallalorHyGwzk is
            // not read here, so it keeps its current value.
            CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
            CallalorYh = AldaRaFun.AldaRaRequest("CallalorYh");
            CallalorUser = AldaRaFun.AldaRaRequest("CallalorUser");
            CallalorMm = AldaRaFun.AldaRaRequest("CallalorMm");
            CallalorTp = AldaRaFun.AldaRaRequest("CallalorTp");
            CallalorDzyj = AldaRaFun.AldaRaRequest("CallalorDzyj");
            CallalorXm = AldaRaFun.AldaRaRequest("CallalorXm");
            CallalorXb = AldaRaFun.AldaRaRequest("CallalorXb");
            CallalorSj = AldaRaFun.AldaRaRequest("CallalorSj");
            CallalorDh = AldaRaFun.AldaRaRequest("CallalorDh");
            CallalorGsm = AldaRaFun.AldaRaRequest("CallalorGsm");
            CallalorQy = AldaRaFun.AldaRaRequest("CallalorQy");
            CallalorLxdz = AldaRaFun.AldaRaRequest("CallalorLxdz");
            CallalorYzbm = AldaRaFun.AldaRaRequest("CallalorYzbm");
            CallalorSfz = AldaRaFun.AldaRaRequest("CallalorSfz");
            CallalorSmrz = AldaRaFun.AldaRaRequest("CallalorSmrz");
            CallalorCsrq = AldaRaFun.AldaRaRequest("CallalorCsrq");
            CallalorLogo = AldaRaFun.AldaRaRequest("CallalorLogo");
            CallalorZhjf = AldaRaFun.AldaRaRequest("CallalorZhjf");
            CallalorZhje = AldaRaFun.AldaRaRequest("CallalorZhje");
            CallalorJcsj = AldaRaFun.AldaRaRequest("CallalorJcsj");
            CallalorJcip = AldaRaFun.AldaRaRequest("CallalorJcip");
            CallalorDlsj = AldaRaFun.AldaRaRequest("CallalorDlsj");
            CallalorDlcs = AldaRaFun.AldaRaRequest("CallalorDlcs");
            CallalorDlip = AldaRaFun.AldaRaRequest("CallalorDlip");
            CallalorYn = AldaRaFun.AldaRaRequest("CallalorYn");
            CallalorWxh = AldaRaFun.AldaRaRequest("CallalorWxh");
            CallalorWxUser = AldaRaFun.AldaRaRequest("CallalorWxUser");
            CallalorQdsj = AldaRaFun.AldaRaRequest("CallalorQdsj");
            CallalorDsfId = AldaRaFun.AldaRaRequest("CallalorDsfId");
            CallalorLocXY = AldaRaFun.AldaRaRequest("CallalorLocXY");
            CallalorMz = AldaRaFun.AldaRaRequest("CallalorMz");
            CallalorJgdz = AldaRaFun.AldaRaRequest("CallalorJgdz");
            CallalorHyzb = AldaRaFun.AldaRaRequest("CallalorHyzb");
            CallalorHyzbMc = AldaRaFun.AldaRaRequest("CallalorHyzbMc");
            CallalorHyzbTgsl = AldaRaFun.AldaRaRequest("CallalorHyzbTgsl");
            CallalorHyLb = AldaRaFun.AldaRaRequest("CallalorHyLb");
            CallalorHyLbMc = AldaRaFun.AldaRaRequest("CallalorHyLbMc");
            CallalorHyLbTgYn = AldaRaFun.AldaRaRequest("CallalorHyLbTgYn");
            // The last four pass through the same helpers setValue uses, with CallalorBdkhid
            // parsed to an int by AldaRaGetNum.
            CallalorTssj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorTssj"));
            CallalorBdkhid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorBdkhid"));
            CallalorBdkhzw = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorBdkhzw"));
            CallalorBmmc = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorBmmc"));
        }

        /// <summary>
        /// DataRow获取值
        /// </summary>
        /// <param name="Dr"></param>
        public void getDataRow(DataRow Dr)
        {
            // Expects a row that carries getSql's aliases; the DataRow indexer throws if any
            // listed column is missing. CallalorHyGwzk is not set, so no range check or scaling
            // happens here. Null database values become empty strings through ToString.
            CallalorId = Dr["CallalorId"].ToString();
            CallalorYh = Dr["CallalorYh"].ToString();
            CallalorUser = Dr["CallalorUser"].ToString();
            CallalorMm = Dr["CallalorMm"].ToString();
            CallalorTp = Dr["CallalorTp"].ToString();
            CallalorDzyj = Dr["CallalorDzyj"].ToString();
            CallalorXm = Dr["CallalorXm"].ToString();
            CallalorXb = Dr["CallalorXb"].ToString();
            CallalorSj = Dr["CallalorSj"].ToString();
            CallalorDh = Dr["CallalorDh"].ToString();
            CallalorGsm = Dr["CallalorGsm"].ToString();
            CallalorQy = Dr["CallalorQy"].ToString();
            CallalorLxdz = Dr["CallalorLxdz"].ToString();
            CallalorYzbm = Dr["CallalorYzbm"].ToString();
            CallalorSfz = Dr["CallalorSfz"].ToString();
            CallalorSmrz = Dr["CallalorSmrz"].ToString();
            CallalorCsrq = Dr["CallalorCsrq"].ToString();
            CallalorLogo = Dr["CallalorLogo"].ToString();
            CallalorZhjf = Dr["CallalorZhjf"].ToString();
            CallalorZhje = Dr["CallalorZhje"].ToString();
            CallalorJcsj = Dr["CallalorJcsj"].ToString();
            CallalorJcip = Dr["CallalorJcip"].ToString();
            CallalorDlsj = Dr["CallalorDlsj"].ToString();
            CallalorDlcs = Dr["CallalorDlcs"].ToString();
            CallalorDlip = Dr["CallalorDlip"].ToString();
            CallalorYn = Dr["CallalorYn"].ToString();
            CallalorWxh = Dr["CallalorWxh"].ToString();
            CallalorWxUser = Dr["CallalorWxUser"].ToString();
            CallalorQdsj = Dr["CallalorQdsj"].ToString();
            CallalorDsfId = Dr["CallalorDsfId"].ToString();
            CallalorLocXY = Dr["CallalorLocXY"].ToString();
            CallalorMz = Dr["CallalorMz"].ToString();
            CallalorJgdz = Dr["CallalorJgdz"].ToString();
            CallalorHyzb = Dr["CallalorHyzb"].ToString();
            CallalorHyzbMc = Dr["CallalorHyzbMc"].ToString();
            CallalorHyzbTgsl = Dr["CallalorHyzbTgsl"].ToString();
            CallalorHyLb = Dr["CallalorHyLb"].ToString();
            CallalorHyLbMc = Dr["CallalorHyLbMc"].ToString();
            CallalorHyLbTgYn = Dr["CallalorHyLbTgYn"].ToString();
            CallalorTssj = AldaRaFun.AldaRaObjectToString(Dr["CallalorTssj"]);
            CallalorBdkhid = AldaRaFun.AldaRaGetNum(Dr["CallalorBdkhid"]);
            CallalorBdkhzw = AldaRaFun.AldaRaObjectToString(Dr["CallalorBdkhzw"]);
            CallalorBmmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorBmmc"]);
        }
    }
}
