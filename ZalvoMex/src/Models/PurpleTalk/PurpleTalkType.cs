/*
 * String type constants in upper case. String equality in C# is case-sensitive, so compare against
 * them by exact text.
 */
namespace ZalvoMex.Models.PurpleTalk
{
    /// <summary>
    /// Purple Talk Type 정보
    /// </summary>
    public static class PurpleTalkType
    {
        #region Constants

        public const string Live = "LIVE";

        public const string Watch = "WATCH";

        public const string LauncherBanner = "LAUNCHER_BANNER";

        #endregion
    }
}
