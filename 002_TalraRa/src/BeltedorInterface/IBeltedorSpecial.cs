/*
 * Declares five operations that each take a string, the global request object and a GetBeltedor
 * context and return a string; no behaviour is given here.
 */
using TalraRa.PrivaNix;

namespace TalraRa.BeltedorInterface
{
    public interface IBeltedorSpecial
    {
        string AldaRaSpecialCategory(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string AldaRaSpecialCategorySub(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string AldaRaSpecialcontent(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string AldaRaSpecialdisplay(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
        string AldaRaSpecialattribute(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh);
    }
}
