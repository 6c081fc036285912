/// <summary>
/// The mobile site (m/default.aspx): the front site of _Default on the mobile template set
/// (the settings row's CallalorSjMb).
/// </summary>
public partial class m_Default : _Default
{
    protected override bool HdhSjYn
    {
        get { return true; }
    }
}
