namespace Formula.Services.Platform.Data.Contents
{
    /// <summary>
    /// One advertisement of the popup: its image, and the page its click opens.
    /// </summary>
    public class AdvertisementItemInfo
    {
        public string ImageUrl { get; set; }

        public string LinkUrl { get; set; }
    }
}
