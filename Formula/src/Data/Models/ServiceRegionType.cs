namespace Formula.Data.Models
{
    /// <summary>
    /// Region a service is offered in.
    /// </summary>
    public enum ServiceRegionType
    {
    }
}
