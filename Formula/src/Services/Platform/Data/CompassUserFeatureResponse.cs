namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// A Compass feature the user takes part in.
    /// </summary>
    public class CompassUserFeatureResponse
    {
        public string FeatureId { get; set; }

        public string Variant { get; set; }
    }
}
