/*
 * Answers the verification request for a mini-program interface whose settings are kept in the
 * CallalorXcxjk table. Page_Load reads the row for the numeric lx query parameter. While that
 * row's CallalorTszt status is "2", it checks the request signature with the row's token. If the
 * check passes and echoStr is present, it sets the status to 1 and passes echoStr to AldaRaOver.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Security.Cryptography;
using AldaRaSub;
using TalraRa;
using FennoNor;
using AldaRa.AppCode;
using QuameNo;

namespace AldaRa.api
{
    public class xcx : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string varLx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("lx")).ToString();
            // The status defaults to "2", so when no row exists for lx the signature check still
            // runs, with an empty token.
            string varTszt = "2";
            string varToken = "";
            string varJmmy = "";
            string varJmfs = "";
            string varSjcs = "";
            string Sql;
            Sql = "Select CallalorTszt,CallalorToken,CallalorJmmy,CallalorJmfs,CallalorSjcs from " + AllVar.SjkQz() + "CallalorXcxjk where CallalorLx=" + varLx;
            using (DataTable dTable = AldaRaData.GetDataTable(Sql))
            {
                if (dTable.Rows.Count > 0)
                {
                    DataRow dr = dTable.Rows[0];
                    varTszt = dr["CallalorTszt"].ToString();
                    varToken = dr["CallalorToken"].ToString();
                    varJmmy = dr["CallalorJmmy"].ToString();
                    varJmfs = dr["CallalorJmfs"].ToString();
                    varSjcs = dr["CallalorSjcs"].ToString();
                }
            }
            // Any other stored status, such as 1 after a completed verification, makes the page do
            // nothing.
            if (varTszt == "2")
            {
                string echoStr = HttpContext.Current.Request.QueryString["echoStr"];
                if (HdhApiWx.CheckSignature(varToken))
                {
                    if (!string.IsNullOrEmpty(echoStr))
                    {
                        // The "CallalorTszt<>1" guard makes a repeated verification call leave an
                        // already verified row as it is.
                        Sql = "update " + AllVar.SjkQz() + "CallalorXcxjk Set CallalorTszt=1 Where CallalorLx=" + varLx + " and  CallalorTszt<>1";
                        AldaRaData.ExecuteCmd(Sql);
                        AldaRaFun.AldaRaOver(echoStr);
                    }
                }
                HdhGetSub.CallalorEnd();
            }
        }
    }
}
