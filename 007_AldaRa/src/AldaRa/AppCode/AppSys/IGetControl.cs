/*
 * Declares two void operations for implementers; only getWzlm takes input, an id string.
 */
namespace AldaRa.AppCode.AppSys
{
    public interface IGetControl
    {
        void getCsYn();
        void getWzlm(string CallalorLmId);
    }
}
