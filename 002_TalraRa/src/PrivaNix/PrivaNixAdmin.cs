/*
 * Holds and loads two record shapes: rows of CallalorGlcy, joined with two CallalorZzjg lookups,
 * into BeltedorEnCallalorGlcy, and rows of CallalorGljs into BeltedorEnCallalorGljs. For
 * BeltedorEnCallalorGlcy, getSql builds the joined query. setValue works out which record to load
 * from its argument, the session or a cookie. It reuses the copy kept in session when that is the
 * current session's record, otherwise it queries through getSql and getDataRow, and it always ends
 * by copying the chosen values onto this instance. requestValue fills the same fields from request
 * parameters. BeltedorEnCallalorGljs reads one row by id and inserts or updates rows, refusing any
 * CallalorJsmc already held by another row.
 */
using System;
using System.Linq;
using FennoNor;
using AldaRaSub;
using System.Data;
using TalraRa.BeltedorModel;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// One CallalorGlcy row plus two joined name columns (CallalorBmmc, CallalorWdmc) and a role
    /// text (BeltedorGetAdminRole) that only setValue computes; instances are also stored whole in
    /// the session as a cache.
    /// </summary>
    public class BeltedorEnCallalorGlcy
    {
        public int Id {get;set;}  
        public string Admin {get;set;}  
        public string AdminUser {get;set;}  
        public string Pwd {get;set;}  
        public int Admin_Qx {get;set;}  
        public string Admin_Sm{get;set;}  
        public string Email {get;set;}  
        public string LastDate {get;set;}  
        public string NowDate {get;set;}  
        public string ModiDate {get;set;}  
        public int Dlcs {get;set;}  
        public string Admin_Xm {get;set;}  
        public int Hdyn {get;set;}    
        public int CallalorSsfj{get;set;}    
        public int Bqyn{get;set;}    
        public int GlyZt{get;set;}    
        public int QyYn{get;set;}    
        public int JcYn{get;set;}    
        public int Glfw{get;set;}  
        public int Sspm{get;set;}  
        public int Jsid{get;set;}  
        public int Xb { get; set; }
        public string Zjhm { get; set; }
        public string Zjdqrq { get; set; }
        public string Csrq { get; set; }
        public int Rzzt { get; set; }
        public string Lxdh { get; set; }
        public int Xl { get; set; }
        public string Yjlxr { get; set; }
        public string Yjlxdh { get; set; }
        public string Gh { get; set; }
        public string Gzdh { get; set; }
        public string Wxh { get; set; }
        public string Qqh { get; set; }
        public string Gzkzh { get; set; }
        public string Gzkkhh { get; set; }
        public string Htdqrq { get; set; }
        public int Htqdcs { get; set; }
        public double Jbgz { get; set; }
        public string Rzrq { get; set; }
        public string Lzrq { get; set; }
        public string CallalorBmmc { get; set; }
        public string CallalorWdmc { get; set; }
        public string BeltedorGetAdminRole { get; set; }
        public int Khslxz { get; set; }
        public int Ygtcbl { get; set; }

    
        /// <summary>
        /// Gives every field a non-null start value, so string fields can be trimmed or compared
        /// without null checks. Admin_Qx starts at -1 and QyYn, JcYn, Glfw, Xb, Rzzt, Xl and Htqdcs
        /// start at 1; all other numbers start at 0.
        /// </summary>
        public BeltedorEnCallalorGlcy()
        {
            Id = 0; 
            Admin = ""; 
            AdminUser = ""; 
            Pwd = ""; 
            Admin_Qx = -1; 
            Admin_Sm = ""; 
            Email = ""; 
            LastDate = ""; 
            NowDate = ""; 
            ModiDate = ""; 
            Dlcs = 0; 
            Admin_Xm = ""; 
            Hdyn = 0;
            CallalorSsfj = 0;
            Bqyn = 0;
            GlyZt = 0;
            QyYn = 1;
            JcYn = 1;
            Glfw = 1;
            Sspm = 0;
            Jsid = 0;
            Xb = 1;
            Zjhm = "";
            Zjdqrq = "";
            Csrq = "";
            Rzzt = 1;
            Lxdh = "";
            Xl = 1;
            Yjlxr = "";
            Yjlxdh = "";
            Gh = "";
            Gzdh = "";
            Wxh = "";
            Qqh = "";
            Gzkzh = "";
            Gzkkhh = "";
            Htdqrq = "";
            Htqdcs = 1;
            Jbgz = 0.0;
            Rzrq = "";
            Lzrq = "";
            CallalorBmmc = "";
            CallalorWdmc = "";
            BeltedorGetAdminRole = "";
            Khslxz = 0;
            Ygtcbl = 0;
        }
        /// <summary>
        /// Every table name gets the AllVar.SjkQz() prefix. strCondition is appended unchanged
        /// after the joins, so a caller must include its own "where" or "order by" keyword and
        /// quote any values itself. The parentheses group the first join so the second join can use
        /// jg's columns.
        /// </summary>
        public static string getSql(string strCondition = "")
        {
            string strSql;
            // Both joins are left joins, so a row without a matching CallalorZzjg entry is still
            // returned, with null CallalorBmmc or CallalorWdmc. wd is the row whose CallalorJgbm
            // equals the first three characters of jg's code; for example, jg code "001004" pairs
            // with wd code "001".
            strSql = @"
            select
            jg.CallalorJgmc as CallalorBmmc
            ,wd.CallalorJgmc as CallalorWdmc
            , gl.* 
            from (" + AllVar.SjkQz() + @"CallalorGlcy gl
            left join " + AllVar.SjkQz() + @"CallalorZzjg jg on gl.Sspm=jg.CallalorId)
            left join " + AllVar.SjkQz() + @"CallalorZzjg wd on wd.CallalorJgbm=LEFT(jg.CallalorJgbm,3)
            " + strCondition;
            return strSql;
        }
        /// <summary>
        /// IdAdmin is compared against the column named by FieldName, which defaults to Admin. If
        /// no value is left after the session and cookie fallbacks, the method returns without
        /// changing any field.
        /// </summary>
        public void setValue(string IdAdmin = "", string FieldName = "Admin")
        {
            string IdNow, strSql;
            // IdNow is the identifier stored in the session. Only a record matching it is ever
            // read from or written to the session cache.
            IdNow = AldaRaFun.FunGetSesVal(AllVar.SesAdmin);

            // With no argument, the session identifier is used. If the session has none, the
            // cookie value is used and written back into the session, so later calls find it
            // there.
            if (IdAdmin.Trim().Length.Equals(0))
            {
                IdAdmin = IdNow;
                if (IdAdmin.Trim().Length.Equals(0))
                {
                    IdAdmin = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaCookiesGet(AllVar.CokAdminSet, AllVar.CokAdminUse));
                    if (IdAdmin.Trim().Length > 0)
                    {
                        AldaRaFun.AldaRaSetSesVal(AllVar.SesAdmin, IdAdmin);
                    }
                }
                // A resolved fallback is treated as the current record, so its copy can be cached.
                IdNow = IdAdmin;
            }
            BeltedorEnCallalorGlcy cache;
            if (IdAdmin.Trim().Length > 0)
            {
                // The session copy is used only when loading the current record. A copy whose Id
                // is 0 counts as empty and forces a fresh query.
                if (IdAdmin.Equals(IdNow))
                {
                    cache = AldaRaFun.AldaRaGetSesValObject<BeltedorEnCallalorGlcy>(AllVar.SesAdminBeltedorEnCallalorGlcy);
                    if (cache != null)
                    {
                        if (cache.Id.Equals(0))
                        {
                            cache = null;
                        }
                    }
                }
                else
                {
                    cache = null;
                }
                // This reloads whenever there is no usable copy or another record was asked for.
                // For example, with "admin1" in session, setValue("7", "Id") queries Id='7' and
                // does not touch the session.
                if ((cache == null && IdAdmin.Trim().Length > 0) || !IdAdmin.Equals(IdNow))
                {
                    cache = new BeltedorEnCallalorGlcy();
                    // getSql is wrapped as the subquery AllGlcy so the filter can also name the
                    // joined columns. Single quotes in IdAdmin are doubled. FieldName is inserted
                    // as given and must be a column of that subquery.
                    strSql = "select * from (" + getSql("") + ")AllGlcy where " + FieldName + "='" + IdAdmin.Replace("'", "''") + "'";
                    using (DataTable t = AldaRaData.GetDataTable(strSql))
                    {
                        if (t.Rows.Count > 0)
                        {
                            DataRow Dr = t.Rows[0];
                            // getDataRow fills this instance first, and its values are then copied
                            // into cache. If no row is found, cache stays a default object and the
                            // copy-back below resets this instance to constructor defaults.
                            getDataRow(Dr);
                            cache.Id = Id;
                            cache.Admin = Admin;
                            cache.AdminUser = AdminUser;
                            cache.Pwd = Pwd;
                            cache.Admin_Qx = Admin_Qx;
                            cache.Admin_Sm = Admin_Sm;
                            cache.Email = Email;
                            cache.LastDate = LastDate;
                            cache.NowDate = NowDate;
                            cache.ModiDate = ModiDate;
                            cache.Dlcs = Dlcs;
                            cache.Admin_Xm = Admin_Xm;
                            cache.Hdyn = Hdyn;
                            cache.CallalorSsfj = CallalorSsfj;
                            cache.Bqyn = Bqyn;
                            cache.GlyZt = GlyZt;
                            cache.QyYn = QyYn;
                            cache.JcYn = JcYn;
                            cache.Glfw = Glfw;
                            cache.Sspm = Sspm;
                            cache.Jsid = Jsid;
                            cache.Xb = Xb;
                            cache.Zjhm = Zjhm;
                            cache.Zjdqrq = Zjdqrq;
                            cache.Csrq = Csrq;
                            cache.Rzzt = Rzzt;
                            cache.Lxdh = Lxdh;
                            cache.Xl = Xl;
                            cache.Yjlxr = Yjlxr;
                            cache.Yjlxdh = Yjlxdh;
                            cache.Gh = Gh;
                            cache.Gzdh = Gzdh;
                            cache.Wxh = Wxh;
                            cache.Qqh = Qqh;
                            cache.Gzkzh = Gzkzh;
                            cache.Gzkkhh = Gzkkhh;
                            cache.Htdqrq = Htdqrq;
                            cache.Htqdcs = Htqdcs;
                            cache.Jbgz = Jbgz;
                            cache.Rzrq = Rzrq;
                            cache.Lzrq = Lzrq;
                            cache.CallalorBmmc = CallalorBmmc;
                            cache.CallalorWdmc = CallalorWdmc;
                            // The role text is built here only, from Admin_Qx, Jsid and Admin;
                            // getDataRow never sets it.
                            cache.BeltedorGetAdminRole = BeltedorAdminMain.BeltedorGetAdminRoleDetail(Admin_Qx, Jsid, Admin);   
 
                            // Only the current record is saved in session, so a lookup of another
                            // record never replaces the cached one.
                            if (IdAdmin.Equals(IdNow))
                            {
                                AldaRaFun.AldaRaSetSesVal(AllVar.SesAdminBeltedorEnCallalorGlcy, cache);
                            }
                        }
                    }
                }
                // Both branches meet here: whether cache came from session, from the query or is
                // an empty default, its values overwrite this instance.
                if (cache != null)
                {
                    Id = cache.Id;
                    Admin = cache.Admin;
                    AdminUser = cache.AdminUser;
                    Pwd = cache.Pwd;
                    Admin_Qx = cache.Admin_Qx;
                    Admin_Sm = cache.Admin_Sm;
                    Email = cache.Email;
                    LastDate = cache.LastDate;
                    NowDate = cache.NowDate;
                    ModiDate = cache.ModiDate;
                    Dlcs = cache.Dlcs;
                    Admin_Xm = cache.Admin_Xm;
                    Hdyn = cache.Hdyn;
                    CallalorSsfj = cache.CallalorSsfj;
                    Bqyn = cache.Bqyn;
                    GlyZt = cache.GlyZt;
                    QyYn = cache.QyYn;
                    JcYn = cache.JcYn;
                    Glfw = cache.Glfw;
                    Sspm = cache.Sspm;
                    Jsid = cache.Jsid;
                    Xb = cache.Xb;
                    Zjhm = cache.Zjhm;
                    Zjdqrq = cache.Zjdqrq;
                    Csrq = cache.Csrq;
                    Rzzt = cache.Rzzt;
                    Lxdh = cache.Lxdh;
                    Xl = cache.Xl;
                    Yjlxr = cache.Yjlxr;
                    Yjlxdh = cache.Yjlxdh;
                    Gh = cache.Gh;
                    Gzdh = cache.Gzdh;
                    Wxh = cache.Wxh;
                    Qqh = cache.Qqh;
                    Gzkzh = cache.Gzkzh;
                    Gzkkhh = cache.Gzkkhh;
                    Htdqrq = cache.Htdqrq;
                    Htqdcs = cache.Htqdcs;
                    Jbgz = cache.Jbgz;
                    Rzrq = cache.Rzrq;
                    Lzrq = cache.Lzrq;
                    CallalorBmmc = cache.CallalorBmmc;
                    CallalorWdmc = cache.CallalorWdmc;
                    BeltedorGetAdminRole = cache.BeltedorGetAdminRole;
                }
            }
        }
        /// <summary>
        /// Column names must match the CallalorGlcy query, including the lowercase dlcs, admin_xm,
        /// hdyn and bqyn; numbers go through AldaRaGetNum, and Jbgz goes through
        /// AldaRaGetDoubleAll. BeltedorGetAdminRole is not set here.
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            Id = AldaRaFun.AldaRaGetNum(Dr["Id"]);
            Admin = AldaRaFun.AldaRaObjectToString(Dr["Admin"]);
            AdminUser = AldaRaFun.AldaRaObjectToString(Dr["AdminUser"]);
            Pwd = AldaRaFun.AldaRaObjectToString(Dr["Pwd"]);
            Admin_Qx = AldaRaFun.AldaRaGetNum(Dr["Admin_Qx"]);
            Admin_Sm = AldaRaFun.AldaRaObjectToString(Dr["Admin_Sm"]);
            Email = AldaRaFun.AldaRaObjectToString(Dr["Email"]);
            LastDate = AldaRaFun.AldaRaObjectToString(Dr["LastDate"]);
            NowDate = AldaRaFun.AldaRaObjectToString(Dr["NowDate"]);
            ModiDate = AldaRaFun.AldaRaObjectToString(Dr["ModiDate"]);
            Dlcs = AldaRaFun.AldaRaGetNum(Dr["dlcs"]);
            Admin_Xm = AldaRaFun.AldaRaObjectToString(Dr["admin_xm"]);
            Hdyn = AldaRaFun.AldaRaGetNum(Dr["hdyn"]);
            CallalorSsfj = AldaRaFun.AldaRaGetNum(Dr["CallalorSsfj"]);
            Bqyn = AldaRaFun.AldaRaGetNum(Dr["bqyn"]);
            GlyZt = AldaRaFun.AldaRaGetNum(Dr["GlyZt"]);
            QyYn = AldaRaFun.AldaRaGetNum(Dr["QyYn"]);
            JcYn = AldaRaFun.AldaRaGetNum(Dr["JcYn"]);
            Glfw = AldaRaFun.AldaRaGetNum(Dr["Glfw"]);
            Sspm = AldaRaFun.AldaRaGetNum(Dr["Sspm"]);
            Jsid = AldaRaFun.AldaRaGetNum(Dr["Jsid"]);
            Xb = AldaRaFun.AldaRaGetNum(Dr["Xb"]);
            Zjhm = AldaRaFun.AldaRaObjectToString(Dr["Zjhm"]);
            Zjdqrq = AldaRaFun.AldaRaObjectToString(Dr["Zjdqrq"]);
            // A value longer than six characters that does not contain "1900" is reparsed and
            // reformatted. For example, "1990-3-5 0:00:00" becomes "1990-03-05", while "1900-01-01
            // 0:00:00" or a short or empty value becomes "". Convert.ToDateTime throws on a long
            // value it cannot parse.
            if (Zjdqrq.Trim().Length > 6 && !Zjdqrq.Contains("1900"))
            {
                Zjdqrq = Convert.ToDateTime(Zjdqrq).ToString("yyyy-MM-dd");
            }
            else
            {
                Zjdqrq = "";
            }
            // Csrq gets the same rule as Zjdqrq. Htdqrq, Rzrq and Lzrq are kept exactly as the row
            // gives them.
            Csrq = AldaRaFun.AldaRaObjectToString(Dr["Csrq"]);
            if (Csrq.Trim().Length > 6 && !Csrq.Contains("1900"))
            {
                Csrq = Convert.ToDateTime(Csrq).ToString("yyyy-MM-dd");
            }
            else
            {
                Csrq = "";
            }
            Rzzt = AldaRaFun.AldaRaGetNum(Dr["Rzzt"]);
            Lxdh = AldaRaFun.AldaRaObjectToString(Dr["Lxdh"]);
            Xl = AldaRaFun.AldaRaGetNum(Dr["Xl"]);
            Yjlxr = AldaRaFun.AldaRaObjectToString(Dr["Yjlxr"]);
            Yjlxdh = AldaRaFun.AldaRaObjectToString(Dr["Yjlxdh"]);
            Gh = AldaRaFun.AldaRaObjectToString(Dr["Gh"]);
            Gzdh = AldaRaFun.AldaRaObjectToString(Dr["Gzdh"]);
            Wxh = AldaRaFun.AldaRaObjectToString(Dr["Wxh"]);
            Qqh = AldaRaFun.AldaRaObjectToString(Dr["Qqh"]);
            Gzkzh = AldaRaFun.AldaRaObjectToString(Dr["Gzkzh"]);
            Gzkkhh = AldaRaFun.AldaRaObjectToString(Dr["Gzkkhh"]);
            Htdqrq = AldaRaFun.AldaRaObjectToString(Dr["Htdqrq"]);
            Htqdcs = AldaRaFun.AldaRaGetNum(Dr["Htqdcs"]);
            Jbgz = AldaRaFun.AldaRaGetDoubleAll(Dr["Jbgz"]);
            Rzrq = AldaRaFun.AldaRaObjectToString(Dr["Rzrq"]);
            Lzrq = AldaRaFun.AldaRaObjectToString(Dr["Lzrq"]);
            CallalorBmmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorBmmc"]);
            CallalorWdmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorWdmc"]);
            Khslxz = AldaRaFun.AldaRaGetNum(Dr["Khslxz"]);
            Ygtcbl = AldaRaFun.AldaRaGetNum(Dr["Ygtcbl"]);
        }
        /// <summary>
        /// Parameter names follow the column names used by getDataRow, so one form can round-trip a
        /// record. CallalorBmmc, CallalorWdmc and BeltedorGetAdminRole are not read, because they
        /// come only from the joined query.
        /// </summary>
        public void requestValue()
        {
            Id=AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Id"));  
            Admin=AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("Admin"));  
            AdminUser=AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("AdminUser"));  
            Pwd=AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("Pwd"));  
            Admin_Qx=AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Admin_Qx"));  
            Admin_Sm=AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("Admin_Sm"));  
            Email=AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("Email"));  
            LastDate=AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("LastDate"));  
            NowDate=AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("NowDate"));  
            ModiDate=AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("ModiDate"));  
            Dlcs=AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("dlcs"));  
            Admin_Xm=AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("admin_xm"));  
            Hdyn=AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("hdyn"));
            CallalorSsfj = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSsfj"));
            Bqyn = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("bqyn"));
            GlyZt = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("GlyZt"));
            QyYn = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("QyYn"));
            JcYn = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("JcYn"));
            Glfw = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Glfw"));
            Sspm = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Sspm"));
            Jsid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Jsid"));
            Xb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Xb"));
            Zjhm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("Zjhm"));
            Zjdqrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("Zjdqrq"));
            // Request dates only have values containing "1900" cleared. Unlike getDataRow, they
            // are not length-checked or reformatted.
            if (Zjdqrq.Contains("1900"))
            {
                Zjdqrq="";
            }
            Csrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("Csrq"));
            if(Csrq.Contains("1900")){
                Csrq="";
            }
            Rzzt = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Rzzt"));
            Lxdh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("Lxdh"));
            Xl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Xl"));
            Yjlxr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("Yjlxr"));
            Yjlxdh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("Yjlxdh"));
            Gh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("Gh"));
            Gzdh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("Gzdh"));
            Wxh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("Wxh"));
            Qqh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("Qqh"));
            Gzkzh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("Gzkzh"));
            Gzkkhh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("Gzkkhh"));
            Htdqrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("Htdqrq"));
            Htqdcs = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Htqdcs"));
            Jbgz = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("Jbgz"));
            Rzrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("Rzrq"));
            Lzrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("Lzrq"));
            Khslxz = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Khslxz"));
            Ygtcbl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Ygtcbl"));
        }
    }
    /// <summary>
    /// One CallalorGljs row. CallalorJsmc is kept unique by insertValue and updateValue.
    /// </summary>
    public class BeltedorEnCallalorGljs
    {
        public int CallalorId {get;set;}  
        public string CallalorJsmc {get;set;}    
        public int CallalorJspx {get;set;}  
    
        public BeltedorEnCallalorGljs()
        {
            CallalorId=0;  
            CallalorJsmc="";  
            CallalorJspx=0;  
        }
        public void requestValue()
        {
            // CallalorJsmc is assigned straight from AldaRaRequest, with no AldaRaObjectToString
            // conversion.
            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));  
            CallalorJsmc = AldaRaFun.AldaRaRequest("CallalorJsmc");  
            CallalorJspx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorJspx"));
        }
        /// <summary>
        /// Id is an int, so it is concatenated without quoting. If no row matches, the fields keep
        /// their previous values.
        /// </summary>
        public void setValue(int Id)
        {
            string strSql = "select * from " + AllVar.SjkQz() + "CallalorGljs where CallalorId=" + Id.ToString();
            using (DataTable t = AldaRaData.GetDataTable(strSql))
            {
                if (t.Rows.Count > 0)
                {
                    DataRow Dr = t.Rows[0];
                    CallalorId = AldaRaFun.AldaRaGetNum(Dr["CallalorId"]);
                    CallalorJsmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorJsmc"]);
                    CallalorJspx = AldaRaFun.AldaRaGetNum(Dr["CallalorJspx"]);
                }
            }
        }
        /// <summary>
        /// Works on the role argument, not on this instance, and treats a null CallalorJsmc as
        /// empty. The duplicate check excludes the row being updated; for example, renaming row 3
        /// to a name held by row 7 counts 1, skips the update and returns 0.
        /// </summary>
        public int updateValue(BeltedorEnCallalorGljs role)
        {
            int intR = 0;
            string strJsmc = (role.CallalorJsmc ?? "").Replace("'", "''");
            string strSql = "select count(*) from " + AllVar.SjkQz() + "CallalorGljs where CallalorJsmc='" + strJsmc + "' and CallalorId<>" + role.CallalorId.ToString();  
            if (AldaRaData.CountCmd(strSql).Equals(0))
            {
                strSql = "update " + AllVar.SjkQz() + "CallalorGljs set CallalorJsmc='" + strJsmc + "',CallalorJspx=" + role.CallalorJspx.ToString() + " where CallalorId=" + role.CallalorId.ToString();
                intR = AldaRaData.ExecuteCmd(strSql);
            }
            // Returns the affected-row count from ExecuteCmd, with any value below 1 reported as
            // 0.
            if (intR < 1) { intR = 0; }
            return intR;
        }
        /// <summary>
        /// The duplicate check covers every row, so an existing CallalorJsmc returns 0 without
        /// inserting. Otherwise the result is whatever AldaRaData.ExecuteInsertGetId returns.
        /// CallalorId is not written by the insert.
        /// </summary>
        public int insertValue(BeltedorEnCallalorGljs role)
        {
            int intR = 0;
            string strJsmc = (role.CallalorJsmc ?? "").Replace("'", "''");
            string strSql = "select count(*) from " + AllVar.SjkQz() + "CallalorGljs where CallalorJsmc='" + strJsmc + "'";
            if (AldaRaData.CountCmd(strSql).Equals(0))
            {
                strSql = "insert into " + AllVar.SjkQz() + "CallalorGljs(CallalorJsmc,CallalorJspx)values('" + strJsmc + "'," + role.CallalorJspx.ToString() + ")";
                intR = AldaRaData.ExecuteInsertGetId(strSql);
            }
            return intR;
        }
        /// <summary>
        /// Reads the same three columns as setValue, but from a row the caller already holds, for
        /// example one row of a listing table.
        /// </summary>
        public void getDrData(DataRow Dr)
        {
            CallalorId = AldaRaFun.AldaRaGetNum(Dr["CallalorId"]);
            CallalorJsmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorJsmc"]);
            CallalorJspx = AldaRaFun.AldaRaGetNum(Dr["CallalorJspx"]);
        }

    }
}
