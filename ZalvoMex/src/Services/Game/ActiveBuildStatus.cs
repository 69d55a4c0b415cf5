/*
 * Status strings the home page receives in ActiveBuildInfo.Status, in lowercase.
 */
namespace ZalvoMex.Services.Game
{
    public static class ActiveBuildStatus
    {
        public const string Loading = "loading";
        public const string Loaded = "loaded";
        public const string Error = "error";
    }
}
