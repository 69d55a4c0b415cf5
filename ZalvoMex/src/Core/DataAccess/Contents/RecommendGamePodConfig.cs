namespace ZalvoMex.Core.DataAccess.Contents
{
    /// <summary>
    /// The recommended games pod, as the launcher content gives it.
    /// </summary>
    public class RecommendGamePodConfig
    {
    }
}
