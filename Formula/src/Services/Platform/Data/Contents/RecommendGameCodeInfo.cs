namespace Formula.Services.Platform.Data.Contents
{
    /// <summary>
    /// Codes of the recommended games.
    /// </summary>
    public class RecommendGameCodeInfo
    {
        public string[] GameCodes { get; set; }
    }
}
