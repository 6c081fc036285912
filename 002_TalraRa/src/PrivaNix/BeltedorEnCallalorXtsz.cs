using FennoNor;
using AldaRaSub;
using System.Data;
using System.Linq;
using System.Web;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// 系统设置
    /// </summary>
    public class BeltedorEnCallalorXtsz
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int CallalorId { get; set; }
        /// <summary>
        /// 返回名称
        /// </summary>
        public string CallalorMc { get; set; }
        /// <summary>
        /// 返回电话
        /// </summary>
        public string CallalorDh { get; set; }
        /// <summary>
        /// 返回类标
        /// </summary>
        public string CallalorLb { get; set; }
        /// <summary>
        /// 返回配置
        /// </summary>
        public string CallalorPl { get; set; }
        /// <summary>
        /// 返回深圳
        /// </summary>
        public string CallalorSz { get; set; }
        /// <summary>
        /// 返回隐妮
        /// </summary>
        public string CallalorYn { get; set; }
        /// <summary>
        /// 返回默认隐妮
        /// </summary>
        public string CallalorMrYn { get; set; }
        /// <summary>
        /// 返回自动隐妮
        /// </summary>
        public string CallalorZdYn { get; set; }
        /// <summary>
        /// 登录状态
        /// </summary>
        public string CallalorDjz { get; set; }
        /// <summary>
        /// 每升级积分
        /// </summary>
        public string CallalorSjJf { get; set; }
        /// <summary>
        /// 初始积分
        /// </summary>
        public string CallalorCsJf { get; set; }
        /// <summary>
        /// 返回金额
        /// </summary>
        public string CallalorCsJe { get; set; }
        /// <summary>
        /// 返回折扣
        /// </summary>
        public string CallalorGwZk { get; set; }
        /// <summary>
        /// 返回备注
        /// </summary>
        public string CallalorWbz { get; set; }

        /// <summary>
        /// Every string starts as empty, so an object never filled from the database still returns
        /// no null properties.
        /// </summary>
        public BeltedorEnCallalorXtsz()
        {
            CallalorId = 0;
            CallalorMc = "";
            CallalorDh = "";
            CallalorLb = "";
            CallalorPl = "";
            CallalorSz = "";
            CallalorYn = "";
            CallalorMrYn = "";
            CallalorZdYn = "";
            CallalorDjz = "";
            CallalorSjJf = "";
            CallalorCsJf = "";
            CallalorCsJe = "";
            CallalorGwZk = "";
            CallalorWbz = "";
        }

        /// <summary>
        /// 给系统赋值
        /// </summary>
        public void setValue(int id = 0)
        {
            // An id of zero or below skips the query entirely and leaves the constructor defaults
            // in place. An id that matches no row has the same result.
            if (id > 0)
            {
                // The id is an int above zero, so only digits are added to the query text. The
                // table name takes its prefix from AllVar.SjkQz().
                using (DataTable DtLb = AldaRaData.GetDataTable("select * from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + id.ToString()))
                {
                    if (DtLb.Rows.Count > 0)
                    {
                        // Only the first row is read. CallalorId is taken from the argument, not
                        // from the row.
                        DataRow Dr = DtLb.Rows[0];
                        CallalorId = id;
                        // A DBNull column gives an empty string through ToString, so a null
                        // database value never becomes a null property.
                        CallalorMc = Dr["CallalorMc"].ToString();
                        CallalorDh = Dr["CallalorDh"].ToString();
                        CallalorLb = Dr["CallalorLb"].ToString();
                        CallalorPl = Dr["CallalorPl"].ToString();
                        // Only CallalorSz goes through AldaRaGetNum before it is stored back
                        // as text. The other columns are copied as they come.
                        CallalorSz = AldaRaFun.AldaRaGetNum(Dr["CallalorSz"].ToString()).ToString();
                        CallalorYn = Dr["CallalorYn"].ToString();
                        CallalorMrYn = Dr["CallalorMrYn"].ToString();
                        CallalorZdYn = Dr["CallalorZdYn"].ToString();
                        CallalorDjz = Dr["CallalorDjz"].ToString();
                        CallalorSjJf = Dr["CallalorSjJf"].ToString();
                        CallalorCsJf = Dr["CallalorCsJf"].ToString();
                        CallalorCsJe = Dr["CallalorCsJe"].ToString();
                        CallalorGwZk = Dr["CallalorGwZk"].ToString();
                        CallalorWbz = Dr["CallalorWbz"].ToString();
                    }
                }
            }
        }



    }
}
