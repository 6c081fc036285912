namespace AldaRa.AppCode
{
    /// <summary>
    /// Status codes of a submitted form record (CallalorZjLr.CallalorYn) as the form admin page
    /// writes, filters and shows them: n 待处理, d 处理中, y 已处理, j 异常结束.
    /// </summary>
    public static class HdhVarYn
    {
        public const string VarYnN = "n", VarYnD = "d", VarYnY = "y", VarYnJ = "j";
    }

    /// <summary>Field types of a custom form (CallalorZjLb.CallalorSx; also the input's type attribute).</summary>
    public static class HdhVarFormZd
    {
        public const string CallalorText = "text", CallalorTextArea = "textarea", CallalorRadio = "radio",
            CallalorCheckbox = "checkbox", CallalorSelect = "select", CallalorDate = "date";
    }

    /// <summary>Views of the form admin page chosen by CallalorKenbest.</summary>
    public static class HdhVarMain
    {
        public const string HdhVarDoAllChoice = "donfordoallchoice", HdhVarCode = "code";
    }

    /// <summary>The form-field setup view (CallalorKenbest=set).</summary>
    public static class CallalorVarHz
    {
        public const string VarSet = "set";
    }

    /// <summary>Actions of the form admin page (CallalorType).</summary>
    public static class CallalorVarType
    {
        public const string CallalorTypeAdd = "add", CallalorTypeDel = "del", CallalorTypeUp = "up", CallalorTypeDown = "down",
            CallalorTypeClok = "clok", CallalorTypeClbd = "clbd";
    }

    /// <summary>Column and request field names of the form tables.</summary>
    public static class CallalorVarChildText
    {
        public const string CallalorId = "CallalorId", CallalorLb = "CallalorLb", CallalorPl = "CallalorPl", CallalorTm = "CallalorTm",
            CallalorMc = "CallalorMc", CallalorClcz = "CallalorClcz", CallalorType = "CallalorType", CallalorAllCs = "CallalorAllCs",
            CallalorZlb = "CallalorZlb", CallalorWzId = "CallalorWzId", CallalorXxId = "CallalorXxId", CallalorLbId = "CallalorLbId";
    }

    /// <summary>Switch names of the system parameter table (read with HdhDataGet.GetCsYn).</summary>
    public static class CallalorVarName
    {
        public const string CsDonforhdhzdshysh = "donforhdhzdshysh", CsDonformemberartic = "donformemberartic", CsDonforhdhxzzhfw = "donforhdhxzzhfw";
    }

    /// <summary>The same switch names as an enum (GetControl reads them with ToString()).</summary>
    public enum BeltedorEnumCskg
    {
        donformemberartic, donforhdhzdshysh, donforhdhxzzhfw
    }

    /// <summary>Request name of the page number in paged lists.</summary>
    public static class CallalorVarCPageName
    {
        public const string PageNow = "PageNow";
    }
}

namespace AldaRa.AppCode
{
    /// <summary>
    /// Account types offered for a Baidu 熊掌号 platform (CallalorLbLx "xzh"); WeChat accounts use
    /// BeltedorMainEnum.BeltedorWxlx (订阅号/服务号) as the messaging-platform admin in QuameNo does.
    /// </summary>
    public enum SysGzhType
    {
        熊掌号 = 1
    }
}
