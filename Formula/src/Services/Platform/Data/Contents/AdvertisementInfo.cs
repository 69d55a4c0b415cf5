namespace Formula.Services.Platform.Data.Contents
{
    /// <summary>
    /// Advertisement popup content.
    /// </summary>
    public class AdvertisementInfo
    {
        /// <summary>
        /// The advertisements the popup pages through, in order.
        /// </summary>
        public AdvertisementItemInfo[] Items { get; set; }
    }
}
