namespace TalraRa.PrivaNix.BeltedorCrm
{
    public class BeltedorEnCallalorYpdasj
    {
    }
}
