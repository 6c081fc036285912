using AldaRa;
using FennoNor;
using TalraRa;
using AldaRaSub;


using System.Web;
using System.Web.UI;



namespace AldaRa.AppCode
{
    /// <summary>
    /// Adds no members; behaves exactly as BeltedorSetCw under this name.
    /// </summary>
    public class BeltedorAllCw : BeltedorSetCw
    {
    }
}
