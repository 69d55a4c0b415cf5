namespace Formula.Data.Models
{
    /// <summary>
    /// Region of the service the launcher works for.
    /// </summary>
    public enum ServiceRegion
    {
    }
}
