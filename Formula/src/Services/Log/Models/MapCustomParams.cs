namespace Formula.Services.Log.Models
{
    /// <summary>
    /// Parameters of a custom MAP log.
    /// </summary>
    public class MapCustomParams
    {
    }
}
