/*
 * Caches decoded, frozen images by URI, so that each address is read once and one instance can be
 * shared across threads.
 */
using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using ZalvoMex.Natives;
using ZalvoMex.Properties;
using Resources = ZalvoMex.Properties.Resources;
using WpfColor = System.Windows.Media.Color;

namespace ZalvoMex.Helpers
{
    public static class BitmapImageHelper
    {
        private static readonly ConcurrentDictionary<Uri, BitmapImage> _cachedBitmapImages = new ConcurrentDictionary<Uri, BitmapImage>();
        private static readonly ConcurrentDictionary<string, BitmapImage> _localResourceCache = new ConcurrentDictionary<string, BitmapImage>();
        private static readonly object _loaderDispatcherLock = new object();
        private static volatile Dispatcher _loaderDispatcher = null;

        /// <summary>
        /// The image at <paramref name="uri"/>, decoded once and frozen so that any thread can use it.
        /// </summary>
        public static BitmapImage Load(string uri)
        {
            // The string becomes a relative-or-absolute Uri used as the cache key. Under a race
            // the factory can run twice, and only one result is kept.
            return _cachedBitmapImages.GetOrAdd(new Uri(uri, UriKind.RelativeOrAbsolute), key =>
            {
                var image = new BitmapImage();
                image.BeginInit();
                // OnLoad reads the whole image during EndInit, so no stream or file stays open
                // afterwards and Freeze can follow.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.UriSource = key;
                image.EndInit();
                image.Freeze();
                return image;
            });
        }
    }
}
