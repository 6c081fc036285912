/*
 * Loads one email template row into the properties of this object, and checks whether a module has
 * a template that is both default and enabled. BeltedorSetValue blanks every property, then runs a
 * single query. With BeltedorLx "1" it matches on module, default flag 1 and enabled flag 1;
 * otherwise it matches on template id. It copies the first returned row into the properties.
 * BeltedorIsEmailOk runs a count query with the same default and enabled filter and returns true
 * when it counts more than zero. Both methods build the table name with AllVar.SjkQz() as a
 * prefix.
 */
using FennoNor;
using AldaRaSub;

namespace TalraRa.PrivaNix
{
    public class BeltedorEnCallalorEmailMb
    {
        public string CallalorId { get; set; }

        /// <summary>
        /// 模板名称
        /// </summary>
        public string CallalorMc { get; set; }

        /// <summary>
        /// 对应的模块
        /// 模块说明：
        /// 
        /// 1 密码取回邮件
        /// 2 欢迎邮件
        /// 3 通知邮件
        /// 4 订阅邮件
        /// 5 停止订阅邮件通知
        /// 
        /// </summary>
        public string CallalorMK { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string CallalorLr { get; set; }

        /// <summary>
        /// 私有或公开
        /// 1是 2否
        /// </summary>
        public string CallalorSj { get; set; }
        /// <summary>
        /// 默认邮件
        /// </summary>
        public string CallalorMrYn { get; set; }

        /// <summary>
        /// 启用与否
        /// </summary>
        public string CallalorQyYn { get; set; }

        /// <summary>
        /// 根据主键返回所有的字段值
        /// </summary>
        /// <param name="BeltedorId">主键ID或邮件模块ID</param>
        /// <param name="BeltedorLx">参数类型
        /// 0 默认参数
        /// 1 邮件模块ID
        /// </param>
        public void BeltedorSetValue(string BeltedorId, string BeltedorLx="0")
        {
            // Every property is reset to an empty string first, so a lookup that finds no row
            // leaves the object empty instead of holding values from an earlier call.
            this.CallalorId = "";
            this.CallalorMc = "";
            this.CallalorMK = "";
            this.CallalorLr = "";
            this.CallalorSj = "";
            this.CallalorMrYn = "";
            this.CallalorQyYn = "";
            // The key is passed through AldaRaGetNum and turned back into text before it is placed
            // in the SQL string.
            BeltedorId = AldaRaSub.AldaRaFun.AldaRaGetNum(BeltedorId).ToString();
            string SQlEmailMb = "";
            // Any value other than "1", including the default "0", takes the lookup by template
            // id.
            switch (BeltedorLx)
            {
                
                case "1":   //通过模块查找

                    // More than one template can meet this filter; only the first row returned is
                    // used below.
                    SQlEmailMb = "select * from " + AllVar.SjkQz() + "CallalorEmailMb where CallalorMk=" + BeltedorId + " and CallalorMrYn=1 and CallalorQyYn=1";

                    break;
                default:    //通过ID查找

                    SQlEmailMb = "select * from " + AllVar.SjkQz() + "CallalorEmailMb where CallalorId=" + BeltedorId;

                    break;
            }
             
            using (System.Data.DataTable dt = AldaRaData.GetDataTable(SQlEmailMb))
            {
                // Only row 0 is copied. With no rows, every property keeps the empty string set
                // above.
                if (dt.Rows.Count > 0)
                {
                    System.Data.DataRow dr = dt.Rows[0];
                    this.CallalorId = dr["CallalorId"].ToString();
                    this.CallalorMc = dr["CallalorMc"].ToString();
                    this.CallalorMK = dr["CallalorMK"].ToString();
                    this.CallalorLr = dr["CallalorLr"].ToString();
                    this.CallalorSj = dr["CallalorSj"].ToString();
                    this.CallalorMrYn = dr["CallalorMrYn"].ToString();
                    this.CallalorQyYn = dr["CallalorQyYn"].ToString();
                }
               
            }
             
        }

        /// <summary>
        /// 根据模块ID判断模块是否启用
        /// </summary>
        public bool BeltedorIsEmailOk(int CallalorMk=0)
        {
            bool b = false;
            // A module id of zero or below returns false without running a query.
            if (CallalorMk > 0)
            {
                string Sql = "select count(*) from " + AllVar.SjkQz() + "CallalorEmailMb where CallalorMrYn=" +1+ " and  CallalorQyYn=" + 1 +
                   " and  CallalorMk=" + CallalorMk;
                if (FennoNor.AldaRaData.CountCmd(Sql) > 0)
                {
                    b = true;
                }
            }
            return b;
        }


    }
}
