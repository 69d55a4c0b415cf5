namespace Formula.Core
{
    /// <summary>
    /// The service network the launcher runs against (chosen by --service-network).
    /// </summary>
    public enum ServiceNetwork
    {
        Live,
        Qa,
    }
}
