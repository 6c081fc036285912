// Second spellings of web-app classes that are declared once under the name most callers use.
// Each alias only inherits, so callers written with the other spelling need no edit.
namespace AldaRa.AppCode
{
    /// <summary>The admin page builder HdhAdminMain (its pieces are in BeltedorAdminMain*.cs and HdhAdminMain*.cs).</summary>
    public class BeltedorAdminMain : HdhAdminMain { }
}

namespace AldaRa.AppCode.BeltedorContent
{
    /// <summary>The content-model class HdhContent.hdhNews (pieces in beltedorNews*.cs, hdhNews.cs, HdhNews.apc.cs).</summary>
    public class beltedorNews : AldaRa.AppCode.HdhContent.hdhNews { }
}
