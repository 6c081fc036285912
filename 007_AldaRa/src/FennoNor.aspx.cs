/*
 * Looks up the visitor's approximate location from their IP address with the Tencent Maps IP
 * location service on each page load. It exposes the latitude, longitude and city as public
 * strings for the page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AldaRaSub;
using Newtonsoft.Json.Linq;

public partial class AldaRa_QqMapSearch : System.Web.UI.Page
{
    public string QqMapApi = AldaRaFun.AldaRaAppVarGet("QqMapApi");
    /// <summary>
    /// Built when the page object is created, using the requesting client's IP and the stored API
    /// key.
    /// </summary>
    public string GetLocation = "http://apis.map.qq.com/ws/location/v1/ip?ip=" + AldaRaFun.AldaRaGetIp() + "&key=" + AldaRaFun.AldaRaAppVarGet("QqMapApi");
    public string x = "";
    public string y = "";
    public string cityName = "";
    protected void Page_Load(object sender, EventArgs e)
    {

        string backStr = AldaRaWebRequest.HdhGetData(GetLocation, "GET", "UTF-8");
        JObject jo = JObject.Parse(backStr);
        // Returning here leaves x, y and cityName as empty strings.
        if (jo["result"] == null || jo["result"].Type != JTokenType.Object) return;
        x = jo["result"]["location"]["lat"].ToString();
        y = jo["result"]["location"]["lng"].ToString();
        cityName = jo["result"]["ad_info"]["city"].ToString();
    }
}
