/*
 * Maps one sample record in CallalorYpdasj to this entity. getSql is the shared reading query: it
 * selects every column plus readable labels for the test and storage flags and the current admin's
 * role code and admin value. It then numbers the rows newest first by CallalorYpid, in a form that
 * works on both SQL Server and SQLite. setValue runs that query for one id and passes the row to
 * getDataRow, while requestValue fills the entity from the posted form. setInsertUpdate writes
 * either an update or, after a uniqueness check on CallalorWybh, an insert, and delRecord removes
 * rows by a validated column name.
 */
using System;
using System.Data;
using System.Linq;
using FennoNor;
using AldaRaSub;

namespace TalraRa.PrivaNix.BeltedorCrm
{
    // 样品档案-实体
    public class BeltedorEnCallalorYpdasj
    {
        // ---属性
        public int CallalorYpid { get; set; } // 自动编号
        public string CallalorYpmc { get; set; } // 样品名称
        public string CallalorWybh { get; set; } // 唯一编号
        public string CallalorYpzt { get; set; } // 样品主图
        public string CallalorYplx { get; set; } // 样品类型
        public string CallalorPfxh { get; set; } // 品番型号
        public string CallalorYycw { get; set; } // 原样储位
        /// <summary>
        /// Holds a location tree code of the kind built by the storage-location entity, three
        /// digits per level.
        /// </summary>
        public string CallalorXtbm { get; set; } // 储位系统编码
        /// <summary>
        /// In getSql, 1 is shown as "是" and every other value as "否".
        /// </summary>
        public int CallalorSfcs { get; set; } // 是否被测试
        public string CallalorYypp { get; set; } // 原样应用品牌
        public string CallalorYysb { get; set; } // 原样应用设备
        public string CallalorOebh { get; set; } // OE编号
        public string CallalorCpkfcc { get; set; } // 产品开发尺寸
        public string CallalorYpsjcc { get; set; } // 样品实际尺寸
        public string CallalorGyfl { get; set; } // 工艺分类
        public string CallalorYygytx { get; set; } // 原样工艺特性
        public string CallalorYyhbcz { get; set; } // 原样横板材质
        public string CallalorYysbcz { get; set; } // 原样竖板材质
        public string CallalorYyjssy { get; set; } // 原样胶水使用
        public string CallalorScqy { get; set; } // 市场区域
        public string CallalorYyycd { get; set; } // 原样原产地
        public int CallalorYyss { get; set; } // 原样山数
        public string CallalorYyczxq { get; set; } // 原样材质详情
        public string CallalorYyczfl { get; set; } // 原样材质分类
        public string CallalorYyjqfx { get; set; } // 原样进气方向
        public string CallalorYyly { get; set; } // 原样来源
        /// <summary>
        /// Kept as a string. requestValue and setInsertUpdate both turn a "T" date-time separator
        /// into a space before it is stored.
        /// </summary>
        public string CallalorRkrq { get; set; } // 入库日期
        public int CallalorSfzcw { get; set; } // 是否在储位
        public string CallalorMmyj { get; set; } // 命名依据
        public string CallalorYytgz { get; set; } // 提供者
        public string CallalorBjms { get; set; } // 备注描述

        // 构造属性
        public BeltedorEnCallalorYpdasj()
        {
            CallalorYpid = 0;
            CallalorYpmc = "";
            CallalorWybh = "";
            CallalorYpzt = "";
            CallalorYplx = "";
            CallalorPfxh = "";
            CallalorYycw = "";
            CallalorXtbm = "";
            CallalorSfcs = 0;
            CallalorYypp = "";
            CallalorYysb = "";
            CallalorOebh = "";
            CallalorCpkfcc = "";
            CallalorYpsjcc = "";
            CallalorGyfl = "";
            CallalorYygytx = "";
            CallalorYyhbcz = "";
            CallalorYysbcz = "";
            CallalorYyjssy = "";
            CallalorScqy = "";
            CallalorYyycd = "";
            CallalorYyss = 0;
            CallalorYyczxq = "";
            CallalorYyczfl = "";
            CallalorYyjqfx = "";
            CallalorYyly = "";
            CallalorRkrq = "";
            CallalorSfzcw = 0;
            CallalorMmyj = "";
            CallalorYytgz = "";
            CallalorBjms = "";
        }
        private string strSql; //sql语句

        // 校验字段名
        private static bool IsFieldName(string field)
        {
            // The column name is concatenated into SQL, so only non-empty names made of letters,
            // digits and underscores pass.
            return !string.IsNullOrEmpty(field) && field.All(c => char.IsLetterOrDigit(c) || c == '_');
        }

        // 返回sql（带行号 id，strCondition 以 where 开头）
        public static string getSql(GetBeltedor Gh, string strCondition = "")
        {
            // When Gh.AldaRaDataType is "3" (SQLite), CallalorRkrq is cast to text so it reaches
            // the DataTable as a string. MyRole is embedded as literal text and MyAdmin is looked
            // up by the logged-in admin's id, so every row carries the same two values for the
            // current user.
            string strSqlArr = @"
            select
            yp.CallalorYpid --自动编号
            ,yp.CallalorYpmc --样品名称
            ,yp.CallalorWybh --唯一编号
            ,yp.CallalorYpzt --样品主图
            ,yp.CallalorYplx --样品类型
            ,yp.CallalorPfxh --品番型号
            ,yp.CallalorYycw --原样储位
            ,yp.CallalorXtbm --储位系统编码
            ,yp.CallalorSfcs --是否被测试
            ,yp.CallalorYypp --原样应用品牌
            ,yp.CallalorYysb --原样应用设备
            ,yp.CallalorOebh --OE编号
            ,yp.CallalorCpkfcc --产品开发尺寸
            ,yp.CallalorYpsjcc --样品实际尺寸
            ,yp.CallalorGyfl --工艺分类
            ,yp.CallalorYygytx --原样工艺特性
            ,yp.CallalorYyhbcz --原样横板材质
            ,yp.CallalorYysbcz --原样竖板材质
            ,yp.CallalorYyjssy --原样胶水使用
            ,yp.CallalorScqy --市场区域
            ,yp.CallalorYyycd --原样原产地
            ,yp.CallalorYyss --原样山数
            ,yp.CallalorYyczxq --原样材质详情
            ,yp.CallalorYyczfl --原样材质分类
            ,yp.CallalorYyjqfx --原样进气方向
            ,yp.CallalorYyly --原样来源
            ," + (Gh.AldaRaDataType.Equals("3") ? "cast(yp.CallalorRkrq as text) CallalorRkrq" : "yp.CallalorRkrq") + @" --入库日期
            ,yp.CallalorSfzcw --是否在储位
            ,yp.CallalorMmyj --命名依据
            ,yp.CallalorYytgz --提供者
            ,yp.CallalorBjms --备注描述
            ,case yp.CallalorSfcs when 1 then '是' else '否' end as 是否被测试
            ,case yp.CallalorSfzcw when 1 then '在储位' when 2 then '已借出' else '未入库' end as 是否在储位  --在储位 = 1, 已借出 = 2 ,未入库 = 9
            ,'" + BeltedorEnCallalorCwsz.BeltedorGetAdminRoleCode(Gh.GhCallalorBeltedor.BeltedorGetAdminRole) + @"' MyRole --登录用户权限
            ,(select admin from " + AllVar.SjkQz() + @"CallalorGlcy where id=" + Gh.GhCallalorBeltedor.Glcy.Id + @") MyAdmin --登录用户ID
            from " + AllVar.SjkQz() + @"CallalorYpdasj yp
            ";
            // Adds the column id in front of the inner select. The SQLite branch counts the
            // filtered rows whose CallalorYpid is at least this row's, repeating strCondition
            // inside so only rows passing the filter are counted. Example: filtered ids 9, 7, 4
            // give row 7 a count of 2 (9 and 7), the same rank row_number gives in descending
            // order. strCondition follows the alias directly, so it must start with "where" or be
            // empty. Only SQLite gets an ORDER BY here.
            return @"
            select
            " + (Gh.AldaRaDataType.Equals("3") ? @"
            (SELECT COUNT(1) FROM (select * from (" + strSqlArr + ")sqlite " + strCondition + @" ) b WHERE b.CallalorYpid >= AllRows.CallalorYpid)  --SQLITE
            " : @"
            row_number() over(order by CallalorYpid desc) --MSSQL
            ") + @"
            id,* from (" + strSqlArr + @")AllRows
            " + strCondition + (Gh.AldaRaDataType.Equals("3") ? " order by CallalorYpid desc " : "");
        }

        // 获取参数
        public void requestValue()
        {
            // Numeric fields go through AldaRaGetNum and text fields through AldaRaObjectToString,
            // so missing form fields become 0 or "".
            CallalorYpid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorYpid"));
            CallalorYpmc = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYpmc"));
            CallalorWybh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWybh"));
            CallalorYpzt = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYpzt"));
            CallalorYplx = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYplx"));
            CallalorPfxh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorPfxh"));
            CallalorYycw = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYycw"));
            CallalorXtbm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorXtbm"));
            CallalorSfcs = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSfcs"));
            CallalorYypp = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYypp"));
            CallalorYysb = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYysb"));
            CallalorOebh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorOebh"));
            CallalorCpkfcc = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorCpkfcc"));
            CallalorYpsjcc = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYpsjcc"));
            CallalorGyfl = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorGyfl"));
            CallalorYygytx = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYygytx"));
            CallalorYyhbcz = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYyhbcz"));
            CallalorYysbcz = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYysbcz"));
            CallalorYyjssy = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYyjssy"));
            CallalorScqy = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorScqy"));
            CallalorYyycd = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYyycd"));
            CallalorYyss = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorYyss"));
            CallalorYyczxq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYyczxq"));
            CallalorYyczfl = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYyczfl"));
            CallalorYyjqfx = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYyjqfx"));
            CallalorYyly = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYyly"));
            // Replaces the "T" separator of a date-time input value with a space so the stored
            // text matches the database date form.
            CallalorRkrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorRkrq")).Replace("T", " ");
            CallalorSfzcw = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSfzcw"));
            CallalorMmyj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorMmyj"));
            CallalorYytgz = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYytgz"));
            CallalorBjms = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorBjms"));
        }

        // 根据编号读取实体
        public void setValue(GetBeltedor Gh, int CallalorYpid)
        {
            // Non-positive ids skip the query. Otherwise getSql's result is filtered by id, so the
            // row also carries id, the labels, MyRole and MyAdmin.
            if (CallalorYpid > 0)
            {
                strSql = @"select * from (" + getSql(Gh) + @")OneRow where CallalorYpid=@p0";
                using (DataTable dt = AldaRaData.GetDataTable(strSql, CallalorYpid))
                {
                    if (dt.Rows.Count > 0)
                    {
                        getDataRow(dt.Rows[0]);
                    }
                }
            }
        }

        // 设置实体数据
        public void getDataRow(DataRow Dr)
        {
            // Reads only the table's own columns and ignores those added by getSql. The row must
            // contain every named column, because the DataRow indexer throws on a missing one.
            CallalorYpid = AldaRaFun.AldaRaGetNum(Dr["CallalorYpid"]);
            CallalorYpmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorYpmc"]);
            CallalorWybh = AldaRaFun.AldaRaObjectToString(Dr["CallalorWybh"]);
            CallalorYpzt = AldaRaFun.AldaRaObjectToString(Dr["CallalorYpzt"]);
            CallalorYplx = AldaRaFun.AldaRaObjectToString(Dr["CallalorYplx"]);
            CallalorPfxh = AldaRaFun.AldaRaObjectToString(Dr["CallalorPfxh"]);
            CallalorYycw = AldaRaFun.AldaRaObjectToString(Dr["CallalorYycw"]);
            CallalorXtbm = AldaRaFun.AldaRaObjectToString(Dr["CallalorXtbm"]);
            CallalorSfcs = AldaRaFun.AldaRaGetNum(Dr["CallalorSfcs"]);
            CallalorYypp = AldaRaFun.AldaRaObjectToString(Dr["CallalorYypp"]);
            CallalorYysb = AldaRaFun.AldaRaObjectToString(Dr["CallalorYysb"]);
            CallalorOebh = AldaRaFun.AldaRaObjectToString(Dr["CallalorOebh"]);
            CallalorCpkfcc = AldaRaFun.AldaRaObjectToString(Dr["CallalorCpkfcc"]);
            CallalorYpsjcc = AldaRaFun.AldaRaObjectToString(Dr["CallalorYpsjcc"]);
            CallalorGyfl = AldaRaFun.AldaRaObjectToString(Dr["CallalorGyfl"]);
            CallalorYygytx = AldaRaFun.AldaRaObjectToString(Dr["CallalorYygytx"]);
            CallalorYyhbcz = AldaRaFun.AldaRaObjectToString(Dr["CallalorYyhbcz"]);
            CallalorYysbcz = AldaRaFun.AldaRaObjectToString(Dr["CallalorYysbcz"]);
            CallalorYyjssy = AldaRaFun.AldaRaObjectToString(Dr["CallalorYyjssy"]);
            CallalorScqy = AldaRaFun.AldaRaObjectToString(Dr["CallalorScqy"]);
            CallalorYyycd = AldaRaFun.AldaRaObjectToString(Dr["CallalorYyycd"]);
            CallalorYyss = AldaRaFun.AldaRaGetNum(Dr["CallalorYyss"]);
            CallalorYyczxq = AldaRaFun.AldaRaObjectToString(Dr["CallalorYyczxq"]);
            CallalorYyczfl = AldaRaFun.AldaRaObjectToString(Dr["CallalorYyczfl"]);
            CallalorYyjqfx = AldaRaFun.AldaRaObjectToString(Dr["CallalorYyjqfx"]);
            CallalorYyly = AldaRaFun.AldaRaObjectToString(Dr["CallalorYyly"]);
            CallalorRkrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorRkrq"]);
            CallalorSfzcw = AldaRaFun.AldaRaGetNum(Dr["CallalorSfzcw"]);
            CallalorMmyj = AldaRaFun.AldaRaObjectToString(Dr["CallalorMmyj"]);
            CallalorYytgz = AldaRaFun.AldaRaObjectToString(Dr["CallalorYytgz"]);
            CallalorBjms = AldaRaFun.AldaRaObjectToString(Dr["CallalorBjms"]);
        }

        // 插入更新,返回影响行数; 已存在记录时返回0
        public int setInsertUpdate(BeltedorEnCallalorYpdasj e)
        {
            int ub = 0;
            // The replacement is applied to the passed object itself, so the caller sees the
            // normalized date.
            e.CallalorRkrq = e.CallalorRkrq.Replace("T", " ");
            // The array order is the parameter order @p0 to @p29 for both statements. Adding a
            // column means changing this array and both SQL texts together.
            object[] values = {
                e.CallalorYpmc, e.CallalorWybh, e.CallalorYpzt, e.CallalorYplx, e.CallalorPfxh, e.CallalorYycw, e.CallalorXtbm, e.CallalorSfcs,
                e.CallalorYypp, e.CallalorYysb, e.CallalorOebh, e.CallalorCpkfcc, e.CallalorYpsjcc, e.CallalorGyfl, e.CallalorYygytx, e.CallalorYyhbcz,
                e.CallalorYysbcz, e.CallalorYyjssy, e.CallalorScqy, e.CallalorYyycd, e.CallalorYyss, e.CallalorYyczxq, e.CallalorYyczfl, e.CallalorYyjqfx,
                e.CallalorYyly, e.CallalorRkrq, e.CallalorSfzcw, e.CallalorMmyj, e.CallalorYytgz, e.CallalorBjms };
            if (e.CallalorYpid > 0)
            {
                strSql = "update " + AllVar.SjkQz() + "CallalorYpdasj set "
                    + "CallalorYpmc=@p0,CallalorWybh=@p1,CallalorYpzt=@p2,CallalorYplx=@p3,CallalorPfxh=@p4,CallalorYycw=@p5,CallalorXtbm=@p6,CallalorSfcs=@p7"
                    + ",CallalorYypp=@p8,CallalorYysb=@p9,CallalorOebh=@p10,CallalorCpkfcc=@p11,CallalorYpsjcc=@p12,CallalorGyfl=@p13,CallalorYygytx=@p14,CallalorYyhbcz=@p15"
                    + ",CallalorYysbcz=@p16,CallalorYyjssy=@p17,CallalorScqy=@p18,CallalorYyycd=@p19,CallalorYyss=@p20,CallalorYyczxq=@p21,CallalorYyczfl=@p22,CallalorYyjqfx=@p23"
                    + ",CallalorYyly=@p24,CallalorRkrq=@p25,CallalorSfzcw=@p26,CallalorMmyj=@p27,CallalorYytgz=@p28,CallalorBjms=@p29"
                    + " where CallalorYpid=@p30";
                // The update needs one more parameter, so the id is appended as @p30.
                values = values.Concat(new object[] { e.CallalorYpid }).ToArray();
            }
            else
            {
                // For inserts only, a non-blank CallalorWybh that already exists returns 0 without
                // writing. A blank number skips the check, so any number of blank rows can be
                // inserted, and updates are never checked.
                if (e.CallalorWybh.Trim().Length > 0 && AldaRaData.CountCmd("select count(*) from " + AllVar.SjkQz() + "CallalorYpdasj where CallalorWybh=@p0", e.CallalorWybh) > 0) { return 0; }
                strSql = "insert into " + AllVar.SjkQz() + "CallalorYpdasj(CallalorYpmc,CallalorWybh,CallalorYpzt,CallalorYplx,CallalorPfxh,CallalorYycw,CallalorXtbm,CallalorSfcs,CallalorYypp,CallalorYysb,CallalorOebh,CallalorCpkfcc,CallalorYpsjcc,CallalorGyfl,CallalorYygytx,CallalorYyhbcz,CallalorYysbcz,CallalorYyjssy,CallalorScqy,CallalorYyycd,CallalorYyss,CallalorYyczxq,CallalorYyczfl,CallalorYyjqfx,CallalorYyly,CallalorRkrq,CallalorSfzcw,CallalorMmyj,CallalorYytgz,CallalorBjms)"
                    + "values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20,@p21,@p22,@p23,@p24,@p25,@p26,@p27,@p28,@p29)";
            }
            // Returns ExecuteCmd's affected-row count. An update whose id matches no row returns
            // 0, the same result as a rejected duplicate.
            ub = AldaRaData.ExecuteCmd(strSql, values);
            return ub;
        }

        // 删除记录
        public int delRecord(string delValue, string delField = "CallalorYpid")
        {
            // A rejected field name deletes nothing and returns 0. A null value is sent as "".
            if (!IsFieldName(delField)) { return 0; }
            strSql = @"delete from " + AllVar.SjkQz() + @"CallalorYpdasj where " + delField + "=@p0";
            return AldaRaData.ExecuteCmd(strSql, delValue ?? "");
        }

    }
}
