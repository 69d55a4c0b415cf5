/*
 * Loads an image in the background for binding. The constructor starts LoadAsync, which tries the
 * main URI and then the fallback. ImageSource is set from the first one that succeeds, which
 * raises a change notification. The cache mode picks how each image is fetched.
 */
using System;
using System.IO;
using System.Net.Cache;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using ReactiveUI;
using Splat;
using ZalvoMex.Controls.Cache;
using ZalvoMex.Helpers;

namespace ZalvoMex.Models
{
    public class AsyncImageContext : ReactiveObject, IEnableLogger
    {
        private BitmapImage _imageSource;

        private readonly Uri _uri = null;
        private readonly ImageFileCacheMode _cacheMode = ImageFileCacheMode.None;

        /// <summary>
        /// Starts loading the image at uri, or at fallbackUri when that fails; ImageSource is set
        /// once it is loaded.
        /// </summary>
        public AsyncImageContext(Uri uri, Uri fallbackUri, ImageFileCacheMode cacheMode, BitmapCreateOptions createOptions)
        {
            _uri = uri;
            _cacheMode = cacheMode;
            // Not awaited. LoadAsync catches each failure itself, so the constructor neither waits
            // for the download nor throws because of it.
            _ = LoadAsync(fallbackUri, createOptions);
        }

        public BitmapImage ImageSource
        {
            get => _imageSource;
            private set => this.RaiseAndSetIfChanged(ref _imageSource, value);
        }

        private async Task LoadAsync(Uri fallbackUri, BitmapCreateOptions createOptions)
        {
            // A null URI is skipped, and each failure is logged as a warning. If both URIs fail or
            // are null, ImageSource stays null.
            foreach (var uri in new[] { _uri, fallbackUri })
            {
                if (uri == null)
                {
                    continue;
                }

                try
                {
                    ImageSource = await CreateImageAsync(uri, createOptions);
                    return;
                }
                catch (Exception e)
                {
                    this.Log().Warn(e, $"Image not loaded: {uri}");
                }
            }
        }

        /// <summary>
        /// Dedicated: from the file that ImageFileCache keeps (WebP too); WinINet: through the system's
        /// cache; None: from the server each time.
        /// </summary>
        private async Task<BitmapImage> CreateImageAsync(Uri uri, BitmapCreateOptions createOptions)
        {
            // File URIs never go through the dedicated cache and load directly below.
            if (_cacheMode == ImageFileCacheMode.Dedicated && !uri.IsFile)
            {
                var path = await ImageFileCache.GetImageFileAsync(uri.AbsoluteUri);
                return WebPImageHelper.CreateImage(File.ReadAllBytes(path), createOptions);
            }

            // Unlike the image on the dedicated path, this one is not frozen.
            var image = new BitmapImage();
            image.BeginInit();
            image.CreateOptions = createOptions;
            image.UriSource = uri;
            // None bypasses every cache; any other mode uses the default cache level.
            image.UriCachePolicy = new RequestCachePolicy(_cacheMode == ImageFileCacheMode.None ? RequestCacheLevel.BypassCache : RequestCacheLevel.Default);
            image.EndInit();
            return image;
        }
    }
}
