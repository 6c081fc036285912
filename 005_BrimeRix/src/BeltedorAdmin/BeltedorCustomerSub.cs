/*
 * Renders a set of income and expense records as an HTML table fragment. A query condition is
 * built from the request and the GetBeltedor argument and run through the data layer. Each
 * returned row is loaded into one reused record object and rendered as a table row, and the rows
 * are then wrapped in fixed table markup.
 */
namespace BrimeRix.BeltedorAdmin
{
    using TalraRa.PrivaNix;
    using TalraRa.PrivaNix.BeltedorCrm;
    using System;
    using System.Data;
    using System.Text;
    using System.Web;

    public class BeltedorCustomerSub
    {
        /// <summary>
        /// With no matching rows, it still returns the whole table with an empty tbody.
        /// </summary>
        public string BeltedorGetFinanceRecords(GetBeltedor Gh, BeltedorEnCrmRequest heKhRequest)
        {
            BeltedorEnCallalorCwsz item = new BeltedorEnCallalorCwsz();
            StringBuilder builder = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();
            using (DataTable table = FennoNor.AldaRaData.GetDataTable(BeltedorFinance.BeltedorFinanceMainGetSqlCondition(heKhRequest, Gh)))
            {
                foreach (DataRow row in table.Rows)
                {
                    // The same item instance is refilled for every row, so each row's cells are
                    // built before the next row is loaded.
                    item.getDataRow(row);
                    // Enum.GetName returns null for a value with no defined member, and the null
                    // concatenates as an empty cell.
                    builder2.Append("\r\n                            <tr id='hdhtr1'>\r\n                            <td>" + HttpUtility.HtmlEncode(item.CallalorSzmc) + "</td>\r\n                            <td>" + item.CallalorSzje.ToString() + "</td>\r\n                            <td>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorOaEnum.BeltedorCwszlx), item.CallalorSzlx) + "</td>\r\n                            <td>" + HttpUtility.HtmlEncode(item.CallalorSzrq) + "</td>\r\n                            <td>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorOaEnum.BeltedorCwszzt), item.CallalorSzzt) + "</td>\r\n                            <td>" + HttpUtility.HtmlEncode(item.CallalorSzlb) + "</td>\r\n                            </tr>\r\n                            ");
                }
            }
            // The header columns follow the cell order of each row: name, amount, type, date,
            // status and category.
            builder.Append("\r\n        <div class='layui-row info'>\r\n            <table class='layui-table hdhtable98'>\r\n                <colgroup>\r\n                    <col align='center'>\r\n                    <col width='10%' align='center'>\r\n                    <col width='10%' align='center'>\r\n                    <col width='10%' align='center'>\r\n                    <col width='10%' align='center'>\r\n                    <col align='center'>\r\n                </colgroup>\r\n                <thead>\r\n                    <tr>\r\n                            <th>收支名称</th>\r\n                            <th>收支金额</th>\r\n                            <th>收支类型</th>\r\n                            <th>收支日期</th>\r\n                            <th>收支状态</th>\r\n                            <th>收支类别</th>\r\n                    </tr>\r\n                </thead>\r\n                <tbody id='hdhbody'>" + builder2.ToString() + "</tbody>\r\n            </table>\r\n        </div>\r\n                    ");
            return builder.ToString();
        }
    }
}
