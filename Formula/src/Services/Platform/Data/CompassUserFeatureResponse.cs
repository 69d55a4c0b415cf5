namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// A Compass feature the user takes part in.
    /// </summary>
    public class CompassUserFeatureResponse
    {
    }
}
