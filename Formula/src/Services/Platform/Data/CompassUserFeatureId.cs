namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// A feature of the Compass A/B test service.
    /// </summary>
    public enum CompassUserFeatureId
    {
    }
}
