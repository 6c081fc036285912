namespace TalraRa.PrivaNix.HdhCrm
{
    public class BeltedorEnCallalorCpdafl
    {
    }
}
