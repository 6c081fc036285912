namespace TalraRa.PrivaNix.BeltedorCrm
{
    public class BeltedorEnCallalorYpdacc
    {
    }
}
