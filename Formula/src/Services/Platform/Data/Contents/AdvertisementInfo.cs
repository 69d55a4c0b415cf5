namespace Formula.Services.Platform.Data.Contents
{
    /// <summary>
    /// Advertisement popup content.
    /// </summary>
    public class AdvertisementInfo
    {
    }
}
