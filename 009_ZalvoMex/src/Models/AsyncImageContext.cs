using System;
using System.Net.Cache;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using ReactiveUI;
using Splat;
using ZalvoMex.Controls.Cache;

namespace ZalvoMex.Models
{
    public class AsyncImageContext : ReactiveObject, IEnableLogger
    {
        private BitmapImage _imageSource;

        private readonly Uri _uri = null;
        /// <summary>
        /// None means no file cache is used.
        /// </summary>
        private readonly ImageFileCacheMode _cacheMode = ImageFileCacheMode.None;

        /// <summary>
        /// Starts loading the image at uri, or at fallbackUri when that fails; ImageSource is set
        /// once it is loaded.
        /// </summary>
        public AsyncImageContext(Uri uri, Uri fallbackUri, ImageFileCacheMode cacheMode, BitmapCreateOptions createOptions)
        {
            _uri = uri;
            _cacheMode = cacheMode;
            _ = LoadAsync(fallbackUri, createOptions);
        }

        public BitmapImage ImageSource
        {
            get => _imageSource;
            private set => this.RaiseAndSetIfChanged(ref _imageSource, value);
        }

        private async Task LoadAsync(Uri fallbackUri, BitmapCreateOptions createOptions)
        {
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
        /// Dedicated: from the file that ImageFileCache keeps; WinINet: through the system's
        /// cache; None: from the server each time.
        /// </summary>
        private async Task<BitmapImage> CreateImageAsync(Uri uri, BitmapCreateOptions createOptions)
        {
            var image = new BitmapImage();
            image.BeginInit();
            image.CreateOptions = createOptions;
            if (_cacheMode == ImageFileCacheMode.Dedicated && !uri.IsFile)
            {
                image.UriSource = new Uri(await ImageFileCache.GetImageFileAsync(uri.AbsoluteUri));
                image.CacheOption = BitmapCacheOption.OnLoad;
            }
            else
            {
                image.UriSource = uri;
                image.UriCachePolicy = new RequestCachePolicy(_cacheMode == ImageFileCacheMode.None ? RequestCacheLevel.BypassCache : RequestCacheLevel.Default);
            }

            image.EndInit();
            return image;
        }
    }
}
