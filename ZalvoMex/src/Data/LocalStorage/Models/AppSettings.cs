namespace ZalvoMex.Data.LocalStorage.Models
{
    /// <summary>
    /// Settings of the program's own build.
    /// </summary>
    public static class AppSettings
    {
        /// <summary>
        /// Whether the program is a debug build.
        /// </summary>
        public static bool IsDebugMode =>
#if DEBUG
            true;
#else
            false;
#endif
    }
}
