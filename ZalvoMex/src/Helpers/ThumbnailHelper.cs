/*
 * Loads the default user thumbnail once, at type initialisation, from the assembly's resources and
 * hands the same frozen image to every caller.
 */
using System.Collections.Concurrent;
using System.Reactive.Disposables;
using System.Windows.Media.Imaging;
using Formula.Data.Game;
using ZalvoMex.Managers;
using ZalvoMex.Properties;

namespace ZalvoMex.Helpers
{
    public static class ThumbnailHelper
    {
        /// <summary>
        /// A pack URI into this assembly, with the relative path read from Resources.
        /// </summary>
        private static readonly string _defaultUserThumbnailPath = "pack://application:,,,/ZalvoMex;component/" + Resources.DefaultUserThumbnailPath;
        private static readonly BitmapImage _defaultUserThumbnail = BitmapImageHelper.Load(_defaultUserThumbnailPath);

        /// <summary>
        /// Shown for a user who has no thumbnail of their own.
        /// </summary>
        public static BitmapImage DefaultUserThumbnail => _defaultUserThumbnail;
    }
}
