namespace TalraRa.PrivaNix.HdhSys
{
    public class BeltedorEnCallalorYysz
    {
    }
}
