/*
 * Builds SQL fragments for the database type in use, so one query text can run on each supported
 * engine. The type is a code string: "1" gives SQL Server forms (getdate, isnull, identity), "2"
 * Access forms (now, Lcase, Mid) and "3" SQLite forms (ifnull, julianday, limit), and unknown
 * codes fall back to the "1" forms. Some methods read the code through HdhGetAcsOrSql from the
 * AldaRaDataType application variable. Others read it from a GetBeltedor after SetDataBase, or
 * from one passed in.
 */
using TalraRa.PrivaNix;
using TalraRa.BeltedorEnum;
using AldaRaSub;


namespace TalraRa
{
    public class HdhSqlAcsFun
    {

        /// <summary>
        /// An empty or whitespace-only variable defaults to "1"; any other value is returned as
        /// read, without trimming.
        /// </summary>
        public static string HdhGetAcsOrSql()  
        {

            string rs = AldaRaFun.AldaRaAppVarGet("AldaRaDataType");

            if (rs.Trim().Length == 0) {
                rs = "1";
            }

            return rs;
        }/*获取数据库类型*/



        /// <summary>
        /// Name of the lower-case function: Lcase for "2", Lower for every other code.
        /// </summary>
        public static string HdhGetLower() 
        {

            string str = HdhGetAcsOrSql();

            string res = "";

            switch (str)
            {

                case "1":

                    res = "Lower";

                    break;

                case "2":

                    res = "Lcase";

                    break;
                case "3":

                    res = "Lower";

                    break;
                default:

                    res = "Lower";

                    break;

            }



            return res;

        }


        /// <summary>
        /// ifnull for "3", isnull for every other code.
        /// </summary>
        public static string HdhGetNullName() // 取Null（值）
        {

            string str = HdhGetAcsOrSql();

            string res = "";

            switch (str)
            {

                case "1":

                    res = "isnull";

                    break;

                case "2":

                    res = "isnull";

                    break;
                case "3":

                    res = "ifnull";

                    break;
                default:

                    res = "isnull";

                    break;

            }



            return res;

        }


        /// <summary>
        /// Mid for "2", Substr for "3", Substring otherwise.
        /// </summary>
        public static string HdhGetSomeString()  // 获取某些字 （字符）
        {


            string str = HdhGetAcsOrSql();

            string res = "";

            switch (str)
            {

                case "1":

                    res = "Substring";

                    break;

                case "2":

                    res = "Mid";

                    break;
                case "3":

                    res = "Substr";

                    break;
                default:

                    res = "Substring";

                    break;

            }



            return res;
        }



        /// <summary>
        /// Uses the code already on Gh instead of reading the application variable; for "3" it
        /// returns the local-time datetime expression padded with spaces.
        /// </summary>
        public static string HdhGetDateString(GetBeltedor Gh)
        { //获取数据库的当前日期


            string res = "";

            switch (Gh.AldaRaDataType)

            {


                case "1":

                    res = "getdate()";

                    break;

                case "2":

                    res = "now()";

                    break;
                case "3":

                    res = " (datetime('now','localtime')) ";

                    break;
                default:

                    res = "getdate()";

                    break;

            }



            return res;

        }



        /// <summary>
        /// Builds a fresh GetBeltedor and calls SetDataBase on each call to read the code; returns
        /// Length for "3" and Len otherwise.
        /// </summary>
        public static string HdhGetStringLong()  // 获取某些字 （长度）
        {


            string myresult = "";

            GetBeltedor Gh = new GetBeltedor();


            Gh.SetDataBase();


            string aldaRaDataType = Gh.AldaRaDataType;


            switch (aldaRaDataType)
            {

                case "1":

                    myresult = "Len";

                    break;

                case "2":

                    myresult = "Len";

                    break;
                case "3":

                    myresult = "Length";

                    break;
                default:

                    myresult = "Len";

                    break;

            }



            return myresult;
        }



        /// <summary>
        /// Builds a date-difference expression between strDate and endDate, in hours for intType 2,
        /// minutes for intType 3 and days for any other value.
        /// </summary>
        public static string HdhGetDateSubString(string strDate, string endDate,int intType=1)
        {

            GetBeltedor Gh = new GetBeltedor();


            Gh.SetDataBase();


            string myresult = "";

            string lenghtstr = "";

            string VarstrDate = Gh.AldaRaDataType;//数据库类型


            // A value whose first character reads as a number above zero is taken as a literal and
            // wrapped in quotes; a value starting with "0" or a letter stays an SQL expression. An
            // empty or blank value throws, because Substring(0, 1) needs one character.
            if (AldaRaFun.AldaRaGetNum(strDate.Trim().Substring(0, 1)) > 0) {

                strDate = "'" + strDate + "'";
            }


            if (AldaRaFun.AldaRaGetNum(endDate.Trim().Substring(0, 1)) > 0)
            {

                endDate = "'" + endDate + "'";
            }

            switch (VarstrDate)
            {
                // For codes "1" and "2" and unknown codes, the start is always replaced by the
                // database's current time, so strDate takes effect only for code "3".
                case "1":
                    strDate = " getdate() ";

                    if (intType== 2)
                    {
                        lenghtstr = " HOUR ";
                    }
                    else if (intType == 3)
                    {
                        lenghtstr = " MINUTE ";
                    }
                    else
                    {
                        lenghtstr = " DAY ";
                    }
                    break;
                case "2":
                    strDate = " now() ";
                    if (intType == 2)
                    {
                        lenghtstr = "'h'";
                    }
                    else if (intType == 3)
                    {
                        lenghtstr = "'n'";
                    }
                    else
                    {
                        lenghtstr = "'d'";
                    }
                    break;
                // Code "3" turns getdate() in any case into 'now' for the datetime calls below,
                // and converts units by multiplying the day difference by 24 for hours or 1440 for
                // minutes.
                case "3": {

                        if (strDate.ToLower().Equals("getdate()")) {

                            strDate = "'now'";
                        }



                        if (endDate.ToLower().Equals("getdate()"))
                        {

                            endDate = "'now'";
                        }
                        if (intType == 2)
                        {
                            lenghtstr = " *24 ";
                        }
                        else if (intType == 3)
                        {
                            lenghtstr = " *1440 ";
                        }
                        else
                        {
                            lenghtstr = "  ";
                        }
                    } break;

                default:
                    strDate = " getdate() ";

                    if (intType == 2)
                    {
                        lenghtstr = " HOUR ";
                    }
                    else if (intType == 3)
                    {
                        lenghtstr = " MINUTE ";
                    }
                    else
                    {
                        lenghtstr = " DAY ";
                    }
                    break;
            }
            


            switch (VarstrDate)
            {
                case "1":

                    // For example, code "1" with intType 2 and endDate "addtime" gives datediff(
                    // HOUR ,convert(nvarchar(19), getdate() ,120),convert(nvarchar(19),addtime
                    // ,120)); style 120 in 19 characters keeps the seconds.
                    myresult = "datediff(" + lenghtstr + ",convert(nvarchar(19)," + strDate + ",120),convert(nvarchar(19)," + endDate + " ,120))";

                    break;

                case "2":

                    myresult = "datediff(" + lenghtstr + "," + strDate + "," + endDate + ")";

                    break;

                case "3":

                    // The start is cut to minutes by strftime before julianday, while the end
                    // keeps its seconds.
                    myresult = "(julianday(strftime('%Y-%m-%d %H:%M',datetime(" + strDate + ",'localtime')))-julianday(datetime(" + endDate + ",'localtime')))" + lenghtstr;

                    break;

                default:

                    // Unknown codes convert to 10 characters, the date only, so the difference
                    // ignores the time of day, unlike code "1".
                    myresult = "datediff(" + lenghtstr + ",convert(nvarchar(10)," + strDate + ",120),convert(nvarchar(10)," + endDate + " ,120))";

                    break;


            }



            return myresult;
        }



        /// <summary>
        /// Primary key column text for create table: identity(1,1) for every code except "3", where
        /// SQLite fills an INTEGER PRIMARY KEY column itself.
        /// </summary>
        public static string HdhGetAutoFieldString()
        {

            GetBeltedor GhHdhAcs = new GetBeltedor();


            GhHdhAcs.SetDataBase();


            string myResult;

            switch (GhHdhAcs.AldaRaDataType)
            {

                case "1":

                    myResult = " int identity(1,1) Primary key ";

                    break;

                case "2":

                    myResult = " int identity(1,1) Primary key ";

                    break;
                case "3":

                    myResult = " INTEGER PRIMARY KEY ";

                    break;
                default:

                    myResult = " int identity(1,1) Primary key ";

                    break;

            }



            return myResult;
        }//HdhGetAutoFieldString



        /// <summary>
        /// Picks the |-separated entry of AllVar.HdhSjkTpf at the position given by the numeric
        /// code, so code "3" reads the fourth entry; a list with fewer entries throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string FunGetSjkTpf()
        {

            string rs = HdhGetAcsOrSql();
            return AllVar.HdhSjkTpf.Split('|')[AldaRaFun.AldaRaGetNum(rs)];


        }


        /// <summary>
        /// Returns the row-limit clause for a paged query: " top n " for codes "1" and "2", " limit
        /// n " for code "3" with DataType SQLITE, and a single space when PageSize is not positive
        /// or the code and DataType reach no branch.
        /// </summary>
        public static string HdhGetPageTopRecord(int PageSize, int PageNow,BeltedorMainEnum.BeltedorDataType DataType,int PageNum=1)
        {

            int rs = AldaRaFun.AldaRaGetNum(HdhGetAcsOrSql());

            string mytop = " ";

            if (PageSize > 0)
            {

                if (DataType== BeltedorMainEnum.BeltedorDataType.ACCESS || DataType != BeltedorMainEnum.BeltedorDataType.SQLITE)
                {

                    if (rs.Equals(2) || rs.Equals(1))
                    {
                        // Page 1 limits to PageSize; any other PageNum counts the rows before the
                        // current page, so PageSize 20 with PageNow 3 gives " top 40 ".
                        if (PageNum.Equals(1))
                        {
                            mytop = " top " + PageSize + "  ";
                        }
                        else {
                            mytop = " top " + ((PageNow - 1) * PageSize).ToString() + " ";
                        }


                    }


                }
                else if (DataType == BeltedorMainEnum.BeltedorDataType.SQLITE)
                {


                    if (rs.Equals(3))
                    {


                        if (PageNum.Equals(1))
                        {

                            mytop = " limit " + PageSize + "  ";
                        }
                        else
                        {
                            mytop = "  limit " + ((PageNow - 1) * PageSize).ToString() + "   ";
                        }



                    }
                }
                

            }



            return mytop;
        }
        //HdhGetPageTopRecord

    }
}
