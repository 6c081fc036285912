/*
 * Holds one member record as strings and fills it from one of three sources: a joined database
 * lookup, the current request, or a supplied DataRow. getSql builds the base query, which joins
 * the member table to the settings table twice. setValue wraps that query, filters on one column,
 * and caches the result in session state under AllVar.SesMemBeltedorEnCallalorHysj when the
 * looked-up name matches the member name stored under AllVar.SesMem. setValue then copies every
 * field from the cached or freshly loaded object onto this instance. requestValue and getDataRow
 * overwrite the fields directly and never touch the session or the discount scaling.
 */
using System;
using System.Web;
using System.Data;
using AldaRaSub;
using FennoNor;
namespace TalraRa.PrivaNix
{
    public class BeltedorEnCallalorHysj
    {
        public string CallalorId { get; set; }
        public string CallalorYh { get; set; }
        public string CallalorUser { get; set; }
        public string CallalorMm { get; set; }
        public string CallalorTp { get; set; }
        public string CallalorDzyj { get; set; }
        public string CallalorXm { get; set; }
        public string CallalorXb { get; set; }
        public string CallalorSj { get; set; }
        public string CallalorDh { get; set; }
        public string CallalorGsm { get; set; }
        public string CallalorQy { get; set; }
        public string CallalorLxdz { get; set; }
        public string CallalorYzbm { get; set; }
        public string CallalorSfz { get; set; }
        public string CallalorSmrz { get; set; }
        public string CallalorCsrq { get; set; }
        public string CallalorLogo { get; set; }
        public string CallalorHyzb { get; set; }//会员级别 
        public string CallalorHyzbMc { get; set; }//会员级别名称 
        public string CallalorHyzbTgsl { get; set; }//投稿数量 
        public string CallalorHyLb { get; set; }//会员类别
        public string CallalorHyLbMc { get; set; }//会员类别名称 
        public string CallalorHyLbTgYn { get; set; }//会员类别是否开启投稿 
        /// <summary>
        /// After setValue this holds a ratio such as 0.85, not the stored percentage. The
        /// constructor default "1" matches what a stored 100 scales to.
        /// </summary>
        public string CallalorHyGwzk { get; set; }//会员购物折扣
        public string CallalorZhjf { get; set; }
        public string CallalorZhje { get; set; }
        public string CallalorJcsj { get; set; }
        public string CallalorJcip { get; set; }
        public string CallalorDlsj { get; set; }
        public string CallalorDlcs { get; set; }
        public string CallalorDlip { get; set; }
        public string CallalorYn { get; set; }
        public string CallalorWxh { get; set; }
        public string CallalorWxUser { get; set; }
        public string CallalorQdsj { get; set; }
        public string CallalorDsfId { get; set; }
        public string CallalorLocXY { get; set; }
        public string CallalorMz { get; set; }
        public string CallalorJgdz { get; set; }
        public string CallalorTssj { get; set; }
        /// <summary>
        /// The only numeric field; every source fills it through AldaRaGetNum, so it is always an
        /// int.
        /// </summary>
        public int CallalorBdkhid { get; set; }
        public string CallalorBdkhzw { get; set; }
        public string CallalorBmmc { get; set; }
        /// <summary>
        /// Starts every string empty except three with fixed defaults: CallalorHyzbTgsl "0",
        /// CallalorHyLbTgYn "n" and CallalorHyGwzk "1". setValue relies on these defaults when no
        /// row is found, because it then copies a fresh instance over this one.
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
        /// Returns the base select with no where clause, so callers wrap it as a derived table and
        /// filter on its output columns, as setValue does. Both settings-table joins are left
        /// joins: a member whose level or category has no matching settings row still comes back,
        /// with the joined columns null. The two category values from Gh and the AllVar.SjkQz()
        /// table prefix are concatenated straight into the text.
        /// </summary>
        public static string getSql(GetBeltedor Gh)
        {
            string BeltedorSql = "";
            // Joined columns are aliased to the names setValue reads back; for example,
            // hyzb.CallalorMc comes out as CallalorHyzbMc. hysj.* then adds every member column,
            // including CallalorHyzb and CallalorHylb, which the joins use.
            BeltedorSql = @"select 
                    hyzb.CallalorDjz CallalorHyjbh --会员级别号
                    ,hyzb.CallalorMc CallalorHyzbMc  --会员级别名称
                    ,hyzb.CallalorSz CallalorHyzbTgsl --会员级别投稿数量
                    ,Hylb.CallalorId CallalorHyLbId  --会员类别号
                    ,Hylb.CallalorMc  CallalorHyLbMc --会员类别名称
                    ,Hylb.CallalorSz  CallalorHyLbTgYn --是否开启投稿
                    ,Hylb.CallalorGwzk CallalorHyGwzk ---会员购物折扣
                    ,hysj.* 
                    from " + AllVar.SjkQz() + @"CallalorHysj hysj 
                    left join " + AllVar.SjkQz() + @"CallalorXtsz hyzb on hysj.CallalorHyzb=hyzb.CallalorDjz and Hyzb.CallalorLb=" + Gh.CallalorXtszGetCallalorIddonforhyzb + @" --会员级别
                    left join " + AllVar.SjkQz() + @"CallalorXtsz hylb on hysj.CallalorHylb=hylb.CallalorId and hylb.CallalorLb=" + Gh.CallalorXtszGetCallalorIddonforhylb + @" --会员类别
            ";
            return BeltedorSql;
        }
        /// <summary>
        /// Loads the member whose column named by HyCallalorYhZd equals HyCallalorYh, and copies
        /// that record onto this instance. HyCallalorPwdZd is a value compared with CallalorMm, not
        /// a column name. An empty HyCallalorYh means the current session member. With isSetNull
        /// true, both session entries are cleared before anything is read.
        /// </summary>
        public void setValue(string HyCallalorYh = "", string HyCallalorYhZd = "CallalorYh", string HyCallalorPwdZd = "", bool isSetNull = false)
        {
            // Stays null when the name belongs to a member other than the session member, which
            // forces the database lookup below.
            BeltedorEnCallalorHysj BeltedorMo = null;
            GetBeltedor Gd = new GetBeltedor();
            Gd.SetBoolWebSiteFunction(0);
            if (isSetNull)
            {
                // Cleared before the name is resolved, so the steps below see the session without
                // the earlier member or cached object.
                AldaRaFun.AldaRaSetSesVal(AllVar.SesMem, null);
                AldaRaFun.AldaRaSetSesVal(AllVar.SesMemBeltedorEnCallalorHysj, null);//清空缓存
            }

            // Trim().Length == 0 catches both empty and whitespace-only names. A null HyCallalorYh
            // would throw on Trim, so the default "" is the way to ask for the session member.
            if (HyCallalorYh.Trim().Length == 0)
            {
                HyCallalorYh = AldaRaFun.AldaRaGetSesVal(AllVar.SesMem);
            }

            // Only the current session member can be served from the cached object; any other name
            // always goes to the database.
            if (HyCallalorYh.Equals(AldaRaFun.AldaRaGetSesVal(AllVar.SesMem)))
            {
                BeltedorMo = AldaRaFun.AldaRaGetSesValObject<BeltedorEnCallalorHysj>(AllVar.SesMemBeltedorEnCallalorHysj);
            }
            else
            {
                BeltedorMo = null;
            }

            // The second test repeats the earlier name check. For a different member BeltedorMo is
            // already null, so the branch is entered either way.
            if (BeltedorMo == null ||//如果没有，就重新设置
                (!HyCallalorYh.Equals(AldaRaFun.AldaRaGetSesVal(AllVar.SesMem))))//如果用户名不一样，就重新设置
            {
                // A fresh instance with constructor defaults. If the name is too short or no row
                // matches, this default object is what gets copied onto this instance, which
                // blanks its fields.
                BeltedorMo = new BeltedorEnCallalorHysj();
                // Names of one character or fewer skip the query; for example, "a" yields the
                // all-default result.
                if (HyCallalorYh.Trim().Length > 1)
                {
                    // select top 1 keeps only the first match when several rows share the value.
                    // Apostrophes in the value are doubled, so O'Neil becomes O''Neil inside the
                    // quoted literal. HyCallalorYhZd is inserted as the column name exactly as
                    // given.
                    string BeltedorSql = "select top 1 * from (" + getSql(Gd) + ")Hysj where " + HyCallalorYhZd + "='" + HyCallalorYh.Replace("'", "''") + "'";
                    // The CallalorMm filter is added only for a non-empty HyCallalorPwdZd and only
                    // on this fresh lookup; a cache hit above returns without it.
                    if (HyCallalorPwdZd.Trim().Length > 0)
                    { BeltedorSql += " and CallalorMm='" + HyCallalorPwdZd.Replace("'", "''") + "'"; }
                    // The DataTable is disposed at the end of the using block, after all fields
                    // have been copied out of the row.
                    using (DataTable BeltedorDt = AldaRaData.GetDataTable(BeltedorSql))
                    {
                        if (BeltedorDt.Rows.Count > 0)
                        {
                            DataRow BeltedorDr = BeltedorDt.Rows[0];
                            // DBNull.ToString() returns an empty string, so null columns from the
                            // left joins arrive as "" rather than the constructor defaults. For
                            // example, CallalorHyzbTgsl is "" for a member with no level row.
                            BeltedorMo.CallalorId = BeltedorDr["CallalorId"].ToString();
                            BeltedorMo.CallalorYh = BeltedorDr["CallalorYh"].ToString();
                            BeltedorMo.CallalorUser = BeltedorDr["CallalorUser"].ToString();
                            BeltedorMo.CallalorMm = BeltedorDr["CallalorMm"].ToString();
                            BeltedorMo.CallalorTp = BeltedorDr["CallalorTp"].ToString();
                            BeltedorMo.CallalorDzyj = BeltedorDr["CallalorDzyj"].ToString();
                            BeltedorMo.CallalorXm = BeltedorDr["CallalorXm"].ToString();
                            BeltedorMo.CallalorXb = BeltedorDr["CallalorXb"].ToString();
                            BeltedorMo.CallalorSj = BeltedorDr["CallalorSj"].ToString();
                            BeltedorMo.CallalorDh = BeltedorDr["CallalorDh"].ToString();
                            BeltedorMo.CallalorGsm = BeltedorDr["CallalorGsm"].ToString();
                            BeltedorMo.CallalorQy = BeltedorDr["CallalorQy"].ToString();
                            BeltedorMo.CallalorLxdz = BeltedorDr["CallalorLxdz"].ToString();
                            BeltedorMo.CallalorYzbm = BeltedorDr["CallalorYzbm"].ToString();
                            BeltedorMo.CallalorSfz = BeltedorDr["CallalorSfz"].ToString();
                            BeltedorMo.CallalorSmrz = BeltedorDr["CallalorSmrz"].ToString();
                            BeltedorMo.CallalorCsrq = BeltedorDr["CallalorCsrq"].ToString();
                            BeltedorMo.CallalorLogo = BeltedorDr["CallalorLogo"].ToString();
                            BeltedorMo.CallalorZhjf = BeltedorDr["CallalorZhjf"].ToString();
                            BeltedorMo.CallalorZhje = BeltedorDr["CallalorZhje"].ToString();
                            BeltedorMo.CallalorJcsj = BeltedorDr["CallalorJcsj"].ToString();
                            BeltedorMo.CallalorJcip = BeltedorDr["CallalorJcip"].ToString();
                            BeltedorMo.CallalorDlsj = BeltedorDr["CallalorDlsj"].ToString();
                            BeltedorMo.CallalorDlcs = BeltedorDr["CallalorDlcs"].ToString();
                            BeltedorMo.CallalorDlip = BeltedorDr["CallalorDlip"].ToString();
                            BeltedorMo.CallalorYn = BeltedorDr["CallalorYn"].ToString();
                            BeltedorMo.CallalorWxh = BeltedorDr["CallalorWxh"].ToString();
                            BeltedorMo.CallalorWxUser = BeltedorDr["CallalorWxUser"].ToString();
                            BeltedorMo.CallalorQdsj = BeltedorDr["CallalorQdsj"].ToString();
                            BeltedorMo.CallalorDsfId = BeltedorDr["CallalorDsfId"].ToString();
                            BeltedorMo.CallalorLocXY = BeltedorDr["CallalorLocXY"].ToString();
                            BeltedorMo.CallalorMz = BeltedorDr["CallalorMz"].ToString();
                            BeltedorMo.CallalorJgdz = BeltedorDr["CallalorJgdz"].ToString();
                            BeltedorMo.CallalorHyzb = BeltedorDr["CallalorHyzb"].ToString();
                            BeltedorMo.CallalorHyzbMc = BeltedorDr["CallalorHyzbMc"].ToString();
                            BeltedorMo.CallalorHyzbTgsl = BeltedorDr["CallalorHyzbTgsl"].ToString();
                            BeltedorMo.CallalorHyLb = BeltedorDr["CallalorHyLb"].ToString();
                            BeltedorMo.CallalorHyLbMc = BeltedorDr["CallalorHyLbMc"].ToString();
                            BeltedorMo.CallalorHyLbTgYn = BeltedorDr["CallalorHyLbTgYn"].ToString();
                            // These four go through AldaRaFun helpers instead of ToString, the
                            // same pattern requestValue and getDataRow use.
                            BeltedorMo.CallalorTssj = AldaRaFun.AldaRaObjectToString(BeltedorDr["CallalorTssj"]);
                            BeltedorMo.CallalorBdkhid = AldaRaFun.AldaRaGetNum(BeltedorDr["CallalorBdkhid"]);
                            BeltedorMo.CallalorBdkhzw = AldaRaFun.AldaRaObjectToString(BeltedorDr["CallalorBdkhzw"]);
                            BeltedorMo.CallalorBmmc = AldaRaFun.AldaRaObjectToString(BeltedorDr["CallalorBmmc"]);
                            BeltedorMo.CallalorHyGwzk = BeltedorDr["CallalorHyGwzk"].ToString();
                            // Out-of-range discounts are normalized: a stored value at or below 0,
                            // or at 100 or above, becomes "100". For example, 85 stays 85, while 0
                            // and 120 both become 100.
                            if (AldaRaFun.AldaRaGetNum(BeltedorMo.CallalorHyGwzk) <= 0 || (!(AldaRaFun.AldaRaGetNum(BeltedorMo.CallalorHyGwzk) < 100)))
                            { BeltedorMo.CallalorHyGwzk = "100"; }
                            BeltedorMo.CallalorHyGwzk = ((Convert.ToDouble(BeltedorMo.CallalorHyGwzk)) / 100).ToString();
                            // Only the session member's row is cached; a lookup of another member
                            // leaves the session entry untouched. The cache stores this object
                            // itself, so later cache hits get the already-scaled ratio and do not
                            // scale it again.
                            if (HyCallalorYh.Equals(AldaRaFun.AldaRaGetSesVal(AllVar.SesMem)))
                            {
                                AldaRaFun.AldaRaSetSesVal(AllVar.SesMemBeltedorEnCallalorHysj, BeltedorMo);//--非常重要，如果数据库有，就设置缓存
                            }
                        }
                    }
                }
            }

            // BeltedorMo is always non-null by this point, because the branch above replaces a
            // null. Every field of this instance is overwritten, from the cached object, a loaded
            // row, or defaults.
            if (BeltedorMo != null)
            {
                CallalorId = BeltedorMo.CallalorId;
                CallalorYh = BeltedorMo.CallalorYh;
                CallalorUser = BeltedorMo.CallalorUser;
                CallalorMm = BeltedorMo.CallalorMm;
                CallalorTp = BeltedorMo.CallalorTp;
                CallalorDzyj = BeltedorMo.CallalorDzyj;
                CallalorXm = BeltedorMo.CallalorXm;
                CallalorXb = BeltedorMo.CallalorXb;
                CallalorSj = BeltedorMo.CallalorSj;
                CallalorDh = BeltedorMo.CallalorDh;
                CallalorGsm = BeltedorMo.CallalorGsm;
                CallalorQy = BeltedorMo.CallalorQy;
                CallalorLxdz = BeltedorMo.CallalorLxdz;
                CallalorYzbm = BeltedorMo.CallalorYzbm;
                CallalorSfz = BeltedorMo.CallalorSfz;
                CallalorSmrz = BeltedorMo.CallalorSmrz;
                CallalorCsrq = BeltedorMo.CallalorCsrq;
                CallalorLogo = BeltedorMo.CallalorLogo;
                CallalorZhjf = BeltedorMo.CallalorZhjf;
                CallalorZhje = BeltedorMo.CallalorZhje;
                CallalorJcsj = BeltedorMo.CallalorJcsj;
                CallalorJcip = BeltedorMo.CallalorJcip;
                CallalorDlsj = BeltedorMo.CallalorDlsj;
                CallalorDlcs = BeltedorMo.CallalorDlcs;
                CallalorDlip = BeltedorMo.CallalorDlip;
                CallalorYn = BeltedorMo.CallalorYn;
                CallalorWxh = BeltedorMo.CallalorWxh;
                CallalorWxUser = BeltedorMo.CallalorWxUser;
                CallalorQdsj = BeltedorMo.CallalorQdsj;
                CallalorDsfId = BeltedorMo.CallalorDsfId;
                CallalorLocXY = BeltedorMo.CallalorLocXY;
                CallalorMz = BeltedorMo.CallalorMz;
                CallalorJgdz = BeltedorMo.CallalorJgdz;
                CallalorHyzb = BeltedorMo.CallalorHyzb;
                CallalorHyzbMc = BeltedorMo.CallalorHyzbMc;
                CallalorHyzbTgsl = BeltedorMo.CallalorHyzbTgsl;
                CallalorHyLb = BeltedorMo.CallalorHyLb;
                CallalorHyLbMc = BeltedorMo.CallalorHyLbMc;
                CallalorHyLbTgYn = BeltedorMo.CallalorHyLbTgYn;
                CallalorHyGwzk = BeltedorMo.CallalorHyGwzk;
                CallalorTssj = BeltedorMo.CallalorTssj;
                CallalorBdkhid = BeltedorMo.CallalorBdkhid;
                CallalorBdkhzw = BeltedorMo.CallalorBdkhzw;
                CallalorBmmc = BeltedorMo.CallalorBmmc;
            }
        }
        /// <summary>
        /// Fills the fields from request values of the same names through AldaRaRequest.
        /// CallalorHyGwzk is not read, so it keeps its current value, and no session or database
        /// work happens.
        /// </summary>
        public void requestValue()
        {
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
            // These four pass through the same AldaRaFun converters as the database paths, and
            // AldaRaGetNum turns CallalorBdkhid into an int.
            CallalorTssj= AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorTssj"));
            CallalorBdkhid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorBdkhid"));
            CallalorBdkhzw = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorBdkhzw"));
            CallalorBmmc = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorBmmc"));
        }
        /// <summary>
        /// Copies a row shaped like the getSql output onto this instance. The DataRow indexer
        /// throws ArgumentException if any named column is missing. Unlike setValue, it neither
        /// reads nor rescales CallalorHyGwzk, and it does not touch the session.
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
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
