/*
 * Loads one administrator's record from the CallalorGlcy table, whose name carries the
 * AllVar.SjkQz() prefix, into public string fields. A caller creates an instance, calls SetValue
 * with an admin name or with nothing to use the session's admin, and then reads the fields.
 */
using System;
using System.Linq;
using System.Data;
using FennoNor;
using TalraRa;
using AldaRaSub;
namespace AldaRa.AppCode.AppSys
{
    public class GetGlyInfo
    {
        /// <summary>
        /// Every field starts as "" so that reading it before SetValue, or after a lookup that
        /// finds no row, gives an empty string rather than null.
        /// </summary>
        public string
            Admin = "";
        public string
            Admin_Qx = "";
        public string
          Admin_Sm = "";
        public string
          Email = "";
        public string
          LastDate = "";
        public string
          NowDate = "";
        public string
          ModiDate = "";
        public string
          YnCjgly = "";
        public string
          Wxyn = "";
        public string
          Hykyn = "";
        public string
          Dlcs = "";
        public string
          Admin_xm = "";
        public string
         Hdyn = "";
        public string
          CallalorSsfj = "";
        public string
          Bqyn = "";
        public string
          GlyZt = "";
        public string
          QyYn = "";
        public string
          JcYn = "";
        public string
          Sspm = "";
        public string
          Glfw = "";
        public void SetValue(string SesAdmin = "")
        {
            string sql = "";
            // An empty argument falls back to the admin name stored in the session under
            // AllVar.SesAdmin.
            if (string.IsNullOrEmpty(SesAdmin.ToString()))
            {
                SesAdmin = AldaRaFun.FunGetSesVal(AllVar.SesAdmin);
            }
            // Single quotes are doubled so that a name such as O'Neil becomes O''Neil and stays
            // inside the SQL literal.
            sql = "select * from " + AllVar.SjkQz() + "CallalorGlcy where Admin='" + (SesAdmin ?? "").Replace("'", "''") + "'";
            using (DataTable dT = FennoNor.AldaRaData.GetDataTable(sql))
            {
                // When no row matches, the fields keep their earlier values. When several rows
                // match, only the first is copied.
                if (dT.Rows.Count > 0)
                {
                    DataRow dr = dT.Rows[0];
                    // ToString turns a DBNull column into "". Lowercase names such as "wxyn" still
                    // resolve, because a DataRow looks up column names without regard to case when
                    // no exact match exists.
                    Admin = dr["Admin"].ToString();
                   Admin_Qx = dr["Admin_Qx"].ToString();
                    Admin_Sm = dr["Admin_Sm"].ToString();
                    Email = dr["Email"].ToString();
                    LastDate = dr["LastDate"].ToString();
                    NowDate = dr["NowDate"].ToString();
                    ModiDate = dr["ModiDate"].ToString();
                    YnCjgly = dr["YnCjgly"].ToString();
                    Wxyn = dr["wxyn"].ToString();
                    Hykyn = dr["hykyn"].ToString();
                    Dlcs = dr["dlcs"].ToString();
                    Admin_xm = dr["admin_xm"].ToString();
                    Hdyn = dr["hdyn"].ToString();
                    CallalorSsfj = dr["CallalorSsfj"].ToString();
                    Bqyn = dr["bqyn"].ToString();
                    GlyZt = dr["GlyZt"].ToString();
                    QyYn = dr["QyYn"].ToString();
                    JcYn = dr["JcYn"].ToString();
                    Sspm = dr["Sspm"].ToString();
                    Glfw = dr["Glfw"].ToString();
                }
            }
        }
    }
}
