namespace ZalvoMex.Controls.Cache
{
    public enum ImageFileCacheMode
    {
        /// <summary>
        /// Stores images through the system WinINet cache; this is the default mode of
        /// AsyncCacheImage.
        /// </summary>
        WinINet,
        /// <summary>
        /// Stores images in a cache directory of the app's own.
        /// </summary>
        Dedicated,
        /// <summary>
        /// No file cache is used.
        /// </summary>
        None,
    }
}
