namespace TalraRa.PrivaNix.BeltedorCrm
{
    public class BeltedorEnCallalorCwsz
    {
    }
}
