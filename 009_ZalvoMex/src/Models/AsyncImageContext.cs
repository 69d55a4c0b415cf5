using System;
using System.Windows.Media.Imaging;
using ReactiveUI;
using ZalvoMex.Controls.Cache;

namespace ZalvoMex.Models
{
    public class AsyncImageContext : ReactiveObject
    {
        private BitmapImage _imageSource;

        private readonly Uri _uri = null;
        /// <summary>
        /// None means no file cache is used.
        /// </summary>
        private readonly ImageFileCacheMode _cacheMode = ImageFileCacheMode.None;
    }
}
