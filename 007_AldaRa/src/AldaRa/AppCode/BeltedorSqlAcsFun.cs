/*
 * Reads the AldaRaDataType setting as a type code and derives from it a lower-casing function name
 * and one segment of AllVar.HdhSjkTpf.
 */
using TalraRa;
using AldaRaSub;
using System;

namespace AldaRa.AppCode{
    public class BeltedorSqlAcsFun{
        public static string BeltedorGetAcsOrSql(){
            string Gate = AldaRaFun.AldaRaAppVarGet("AldaRaDataType");
            // A blank setting falls back to "1", the code that selects Lower below.
            if (Gate.Trim().Length == 0){
                Gate = "1";
            }
            return Gate;
        }

        public static string BeltedorGetLower(){
            string Gate = BeltedorGetAcsOrSql();
            string Names = "";
            if (Gate == "1"){
                Names = "Lower";
            }else{
                Names = "Lcase";
            }
            return Names;
        }

        //获取字符串
        public static string FunGetSjkTpf()
        {
            string Gate = BeltedorGetAcsOrSql();
            String[] SjkTpfAry = AllVar.HdhSjkTpf.Split('|');
            // The numeric code indexes the '|'-separated segments; an out-of-range index throws.
            string SjkTpf = SjkTpfAry[AldaRaFun.AldaRaGetNum(Gate)];
            return SjkTpf;
        }

    }
}
