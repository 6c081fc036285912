namespace TalraRa.PrivaNix
{
    public class BeltedorEnCallalorZtlm
    {
    }
}
