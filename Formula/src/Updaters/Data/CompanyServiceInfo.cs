namespace Formula.Updaters.Data
{
    /// <summary>
    /// Service information of a game that the update server gives.
    /// </summary>
    public class CompanyServiceInfo
    {
    }
}
