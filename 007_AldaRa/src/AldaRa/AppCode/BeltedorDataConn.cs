/*
 * Records an audit entry in the prefixed CallalorXtrz table, building SQL text with single quotes
 * doubled. For a named user who already has more than 30 rows, the oldest row by CallalorSj is
 * overwritten instead of adding a new one, which caps that user's history. Entries with no user
 * name are always inserted.
 */
namespace AldaRa.AppCode
{
    using System;
    using TalraRa;
    using AldaRaSub;

    public class BeltedorDataConn : FennoNor.AldaRaData
    {
        /// <summary>
        /// Doubling each single quote lets the value sit inside a quoted SQL literal. A null value
        /// becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        public static void BeltedorWriteLog(string CallalorLx, string CallalorBz, string CallalorYh = "", string CallalorLm = "0")
        {
            // A blank user name is replaced by the session value stored under AllVar.SesAdmin.
            if (CallalorYh.Trim().Length == 0)
            {
                CallalorYh = AldaRaFun.FunGetSesVal(AllVar.SesAdmin);
            }
            string str = string.Empty;
            // A note longer than 200 characters after trimming keeps only its first 200
            // characters.
            if (CallalorBz.Trim().Length > 200)
            {
                CallalorBz = CallalorBz.Trim().Substring(0, 200);
            }
            CallalorLm = AldaRaFun.AldaRaGetNum(CallalorLm).ToString();
            if (AldaRaFun.AldaRaGetNum(CallalorLx) == 0)
            {
                CallalorLx = "0";
            }
            else
            {
                CallalorLx = AldaRaFun.AldaRaGetNum(CallalorLx).ToString();
            }
            string str2 = AldaRaFun.AldaRaGetIp();
            string user = SqlText(CallalorYh);
            string note = SqlText(CallalorBz);
            string ip = SqlText(str2);
            if (CallalorYh.Length > 0)
            {
                str = "select count(*) from " + AllVar.SjkQz() + "CallalorXtrz where CallalorYh='" + user + "'";
                // With 31 or more existing rows, the oldest row is reused.
                if (FennoNor.AldaRaData.CountCmd(str) > 30)
                {
                    str = "select top 1 CallalorId from " + AllVar.SjkQz() + "CallalorXtrz where CallalorYh='" + user + "' order by CallalorSj asc";
                    string fieldValue = FennoNor.AldaRaData.GetFieldValue(str, "CallalorId");
                    // The timestamp comes from a database date function chosen by the
                    // AldaRaDataType setting.
                    str = string.Concat(new object[] { "update ", AllVar.SjkQz(), "CallalorXtrz set CallalorYh='", user, "',CallalorLx=", CallalorLx, ",CallalorLm=", CallalorLm, ",CallalorBz='", note, "',CallalorIp='", ip, "',CallalorSj=", AldaRaFun.AldaRaGetDateFunction(AldaRaFun.AldaRaAppVarGet("AldaRaDataType")), "  where CallalorId=", fieldValue });
                }
                else
                {
                    str = string.Concat(new object[] { "insert into ", AllVar.SjkQz(), "CallalorXtrz(CallalorYh,CallalorLx,CallalorLm,CallalorBz,CallalorIp) values('", user, "',", CallalorLx, ",", CallalorLm, ",'", note, "','", ip, "')" });
                }
                // Only user names shorter than 15 characters after trimming are executed.
                if (CallalorYh.Trim().Length < 15)
                {
                    FennoNor.AldaRaData.ExecuteCmd(str);
                }
            }
            else
            {
                str = string.Concat(new object[] { "insert into ", AllVar.SjkQz(), "CallalorXtrz(CallalorYh,CallalorLx,CallalorLm,CallalorBz,CallalorIp) values('", user, "',", CallalorLx, ",", CallalorLm, ",'", note, "','", ip, "')" });
                FennoNor.AldaRaData.ExecuteCmd(str);
            }
        }
    }
}
