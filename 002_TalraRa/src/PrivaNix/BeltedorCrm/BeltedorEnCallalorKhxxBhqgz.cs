/*
 * Two plain data holders for the CRM code. BeltedorEnCallalorKhxxBhqgz reads and writes the
 * customer protection-period settings. setValue fills the object from the single CallalorXtsz row,
 * and updateData writes an object's values back to that same row with an UPDATE only.
 * BeltedorEnCrmRequest gathers list-filter and paging values: its constructor sets each one to 0
 * or "", and requestValue then overwrites every property from the current request.
 */
using System;
using System.Linq;

using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorPublic;

using FennoNor;
using System.Data;
using AldaRaSub;

//$$$$$$$$$$$$$$$$$$企业客户信息 保护期公式编码HdhCallalorKhxxBhqgz$$$$$$$$$$$$$$$$$$//
namespace TalraRa.PrivaNix.BeltedorCrm
{
    /// <summary>
    /// Holds the customer protection-period settings, which live in a single CallalorXtsz row keyed
    /// by CallalorDh='hdhkhbhq'; setValue and updateData both address only that row.
    /// </summary>
    public class BeltedorEnCallalorKhxxBhqgz//#Aline
    {
        public string BeltedorBhqDh { get; set; }//保护期代号
        public int BeltedorKhbhqYn { get; set; }//客户保护期状态 1=启用保护期  2=禁用保护期
        public int BeltedorDaysWgd { get; set; }//机会分配后 未跟单超出（天）2天自动流入公海
        public int BeltedorDaysXhs { get; set; }//新获客  多少天内 没跟单 继续保护
        public int BeltedorDaysWdd { get; set; }//无订单  多少天 内进入黑名单（0 永远进入黑名单）
        public int BeltedorPcycjYn { get; set; }//打印超出自动流入公海 1=启用 2=禁用
        public int BeltedorDayTqts { get; set; }//公海提前预警（无天则无预警）
        /// <summary>
        /// The defaults match what updateData forces when the status is 2 (disabled): 0, 2, 0, 2,
        /// 0. A freshly built object therefore describes the disabled state even if setValue finds
        /// no row.
        /// </summary>
        public BeltedorEnCallalorKhxxBhqgz()
        {
            BeltedorBhqDh = "hdhkhbhq";
            BeltedorKhbhqYn = 2;
            BeltedorDaysWgd = 0;
            BeltedorDaysXhs = 2;
            BeltedorDaysWdd = 0;
            BeltedorPcycjYn = 2;
            BeltedorDayTqts = 0;
        }
        /// <summary>
        /// setValue loads the stored settings into this instance. If the row is missing, the
        /// properties keep whatever they held before, which for a new object means the constructor
        /// defaults.
        /// </summary>
        public void setValue()
        {
            // The row key is the same literal as the BeltedorBhqDh default, but the query uses the
            // literal, not the property. Changing BeltedorBhqDh therefore has no effect on which
            // row is read. The AllVar.SjkQz() result is prepended to the table name.
            string strSql = "select * from " + AllVar.SjkQz() + "CallalorXtsz where CallalorDh='hdhkhbhq'";
            using (DataTable Dt = AldaRaData.GetDataTable(strSql))
            {
                if (Dt.Rows.Count > 0)
                {
                    // Only the first matching row is used. Any further rows with the same
                    // CallalorDh are ignored.
                    DataRow Dr = Dt.Rows[0];
                    // The six table columns map one-to-one to the properties: CallalorMrYn,
                    // CallalorSz, CallalorSjJf, CallalorDjz, CallalorZdYn, CallalorCsJf.
                    BeltedorKhbhqYn = AldaRaFun.AldaRaGetNum(Dr["CallalorMrYn"]);
                    BeltedorDaysWgd = AldaRaFun.AldaRaGetNum(Dr["CallalorSz"]);
                    BeltedorDaysXhs = AldaRaFun.AldaRaGetNum(Dr["CallalorSjJf"]);
                    BeltedorDaysWdd = AldaRaFun.AldaRaGetNum(Dr["CallalorDjz"]);
                    BeltedorPcycjYn = AldaRaFun.AldaRaGetNum(Dr["CallalorZdYn"]);
                    BeltedorDayTqts = AldaRaFun.AldaRaGetNum(Dr["CallalorCsJf"]);
                }
            }
        }
        /// <summary>
        /// updateData writes the values of the argument, not of the instance it is called on. It
        /// returns what ExecuteCmd reports. It never inserts a row: with no CallalorDh='hdhkhbhq'
        /// row present, the UPDATE matches nothing.
        /// </summary>
        public int updateData(BeltedorEnCallalorKhxxBhqgz beltedorBhq)
        {
            // When protection is disabled (2), the other five fields are reset on the passed
            // object itself, so the caller's object is changed too. For example, DaysWgd=5,
            // DaysXhs=7, DayTqts=3 become 0, 2 and 0 before they are written.
            if (beltedorBhq.BeltedorKhbhqYn.Equals(2))
            {
                beltedorBhq.BeltedorDaysWgd = 0;
                beltedorBhq.BeltedorDaysXhs = 2;
                beltedorBhq.BeltedorDaysWdd = 0;
                beltedorBhq.BeltedorPcycjYn = 2;
                beltedorBhq.BeltedorDayTqts = 0;
            }
            // Every value is an int turned into text with ToString(), so the quoted literals hold
            // only digits and a minus sign. The WHERE clause limits the update to the one settings
            // row.
            string strSql = "update " + AllVar.SjkQz() + "CallalorXtsz set \r\n" +
            "            CallalorMrYn='" + beltedorBhq.BeltedorKhbhqYn.ToString() + "',CallalorSz='" + beltedorBhq.BeltedorDaysWgd.ToString() + "',\r\n" +
            "            CallalorSjJf='" + beltedorBhq.BeltedorDaysXhs.ToString() + "',CallalorDjz='" + beltedorBhq.BeltedorDaysWdd.ToString() + "',\r\n" +
            "            CallalorZdYn='" + beltedorBhq.BeltedorPcycjYn.ToString() + "',CallalorCsJf='" + beltedorBhq.BeltedorDayTqts.ToString() + "'\r\n " +
            "            where  CallalorDh='hdhkhbhq'\r\n            ";
            int IntUpdate = AldaRaData.ExecuteCmd(strSql);
            return IntUpdate;
        }
    }

    /// <summary>
    /// BeltedorEnCrmRequest carries search, filter and paging values for CRM list requests. Numeric
    /// fields default to 0 and text fields to "".
    /// </summary>
    public class BeltedorEnCrmRequest
    {
        public int beltedorPage { get; set; }
        public int beltedorSize { get; set; }
        public int beltedorSslx { get; set; }
        public string beltedorSsz { get; set; }
        public int ParaKhid { get; set; }
        public int ParaQdid { get; set; }
        public int beltedorGllx { get; set; }
        public string beltedorFlid { get; set; }
        public int beltedorShzt { get; set; }
        public int beltedorFflx { get; set; }
        public int beltedorSjgl { get; set; }
        public int beltedorKhlx { get; set; }
        public int beltedorKhjb { get; set; }
        public int beltedorFfzt { get; set; }
        public int beltedorGdjd { get; set; }
        public int beltedorGdfs { get; set; }
        public int beltedorKclx { get; set; }

        public int beltedorClzt { get; set; }
        public string beltedorWtfl { get; set; }

        public int beltedorHtzt { get; set; }
        public string beltedorHtfl { get; set; }

        /// <summary>
        ///检索类型：1 模糊检索，2，精准检索
        /// </summary>
        public int beltedorSzlx { get; set; }
        /// <summary>
        ///检索类别：序列化，暂时不用
        /// </summary>
        public string beltedorSzlb { get; set; }
        /// <summary>
        ///检索方式，序列化，暂时不用
        /// </summary>
        public string beltedorSzfs { get; set; }
        public int ParaYpid { get; set; }
        public string beltedorYyczfl { get; set; }
        public string beltedorYyjqfx { get; set; }
        public int beltedorFhzt { get; set; }
        /// <summary>
        /// The constructor gives every one of the 28 properties a non-null start value. Code that
        /// builds the object without calling requestValue can then compare against 0 or "" instead
        /// of checking for null.
        /// </summary>
        public BeltedorEnCrmRequest()
        {
            beltedorPage = 0; beltedorSize = 0; beltedorSslx = 0; beltedorSsz = ""; ParaKhid = 0; ParaQdid = 0; beltedorGllx = 0; beltedorFlid = "";
            beltedorShzt = 0; beltedorFflx = 0; beltedorSjgl = 0; beltedorKhlx = 0; beltedorKhjb = 0; beltedorFfzt = 0; beltedorGdjd = 0; beltedorGdfs = 0; beltedorKclx = 0;
            beltedorClzt = 0; beltedorWtfl = ""; beltedorHtzt = 0; beltedorHtfl = "";
            beltedorSzlx = 0; beltedorSzlb = ""; beltedorSzfs = "";
            ParaYpid = 0; beltedorYyczfl = ""; beltedorYyjqfx = ""; beltedorFhzt = 0;
        }
        /// <summary>
        /// Numeric fields go through AldaRaGetNum, string fields are taken from the request as
        /// read.
        /// </summary>
        public void requestValue()
        {
            beltedorFlid = AldaRaFun.AldaRaRequest("beltedorFlid");
            beltedorPage = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("beltedorPage"));
            beltedorSize = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("beltedorSize"));
            beltedorSjgl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("beltedorSjgl"));
            beltedorKhlx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("beltedorKhlx"));
            beltedorKhjb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("beltedorKhjb"));
            beltedorFfzt = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("beltedorFfzt"));
            beltedorSslx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("beltedorSslx"));
            // Every occurrence of the text "undefined" is removed, not only a whole value equal to
            // it. For example, "undefined" becomes "" and "abcundefined" becomes "abc". No other
            // string field gets this cleanup.
            beltedorSsz = AldaRaFun.AldaRaRequest("beltedorSsz").Replace("undefined", "");
            beltedorGllx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("beltedorGllx"));
            beltedorGdjd = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("beltedorGdjd"));
            beltedorGdfs = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("beltedorGdfs"));
            ParaKhid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("ParaKhid"));
            ParaQdid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("ParaQdid"));

            beltedorClzt = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("beltedorClzt"));
            beltedorWtfl = AldaRaFun.AldaRaRequest("beltedorWtfl");

            beltedorHtzt = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("beltedorHtzt"));
            beltedorHtfl = AldaRaFun.AldaRaRequest("beltedorHtfl");

            beltedorShzt = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("beltedorShzt"));
            beltedorFflx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("beltedorFflx"));
            beltedorKclx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("beltedorKclx"));

            beltedorSzlx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("beltedorSzlx"));
            beltedorSzlb = AldaRaFun.AldaRaRequest("beltedorSzlb");
            beltedorSzfs = AldaRaFun.AldaRaRequest("beltedorSzfs");
            ParaYpid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("ParaYpid"));
            beltedorYyczfl = AldaRaFun.AldaRaRequest("beltedorYyczfl");
            beltedorYyjqfx = AldaRaFun.AldaRaRequest("beltedorYyjqfx");
            beltedorFhzt = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("beltedorFhzt"));
        }
    }
}
