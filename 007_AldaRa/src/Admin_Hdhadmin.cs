/*
 * Declares private string and integer fields for an ASP.NET Web Forms page. ASP.NET creates a new
 * page instance for each request, so values stored in these fields do not carry over between
 * requests or postbacks.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web.Configuration;
using System.Timers;
using System.Net.Mail;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Xml.XPath;

public partial class Admin_Hdhadmin : System.Web.UI.Page
{
    /// <summary>
    /// String fields hold null until they are assigned, so any reader must allow for null.
    /// </summary>
    private string CallalorKenbest;
    private string Touj;
    private string DId;
    private string CallalorYn;
    /// <summary>
    /// Integer fields start at zero until they are assigned.
    /// </summary>
    private int CallalorId;
    private int CallalorLb;
    private int DCount;
    private string CallalorCount;
    private string DoChoice;
    private string CallalorChar;
    private string CallalorXm;
    private string Qxm;
    private string Qxz;
    private string DtempOne;
    private string DtempTwo;
    private string DtempThree;
    private string DtempFour;
    private string DtempFive;
    private string DtempSix;
    private string DtempSeven;
    private string DtempEight;
    private string DtempNine;
    private string DtempTen;
}
