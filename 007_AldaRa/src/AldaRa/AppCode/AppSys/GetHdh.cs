namespace AldaRa.AppCode.AppSys
{
    /// <summary>
    /// The web app's name for the library's per-request site context (TalraRa.PrivaNix.GetBeltedor):
    /// the pages create it as AppSys.GetHdh or AppSys.GetBeltedor, call SetValue and pass it on as Gh.
    /// </summary>
    public class GetHdh : TalraRa.PrivaNix.GetBeltedor { }

    /// <inheritdoc cref="GetHdh"/>
    public class GetBeltedor : TalraRa.PrivaNix.GetBeltedor { }
}
