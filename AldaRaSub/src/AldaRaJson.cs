using System.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AldaRaSub
{
    /// <summary>
    /// JSON answers of the web services:
    /// {"code":0,"success":true,"status":"true","msg":…,"result":…,"data":…} for success, code 1, success false and
    /// status "false" for failure (the OA forms read status/result, newer scripts success/msg);
    /// layui tables get {"code":0,"msg":"","count":N,"data":[rows]}.
    /// </summary>
    public static class AldaRaJson
    {
        public static string JsonSuccess(string msg, object data = null)
        {
            return Envelope(0, msg, data);
        }

        public static string JsonFail(string msg, object data = null)
        {
            return Envelope(1, msg, data);
        }

        public static string LayuiData(int count, DataTable dt, string code = "0", string msg = "")
        {
            JObject json = new JObject();
            json["code"] = AldaRaFun.AldaRaGetNum(code);
            json["msg"] = msg ?? "";
            json["count"] = count;
            json["data"] = dt == null ? new JArray() : JArray.FromObject(dt);
            return json.ToString(Formatting.None);
        }

        private static string Envelope(int code, string msg, object data)
        {
            JObject json = new JObject();
            json["code"] = code;
            json["success"] = code == 0;
            json["msg"] = msg ?? "";
            json["status"] = code == 0 ? "true" : "false";
            json["result"] = msg ?? "";
            json["data"] = data == null ? JValue.CreateNull() : JToken.FromObject(data);
            return json.ToString(Formatting.None);
        }
    }
}
