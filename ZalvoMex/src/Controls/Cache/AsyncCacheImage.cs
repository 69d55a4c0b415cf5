/*
 * An Image whose Source is filled asynchronously from an address. Setting ImageUrl, directly or
 * through its dependency property, builds an AsyncImageContext from the address, the fallback
 * address, the cache mode and the create options. It then subscribes to that context's ImageSource
 * and sets Source on the UI scheduler for each non-null image. The dependency property callbacks
 * only copy new values into plain properties, which are what ImageUrl reads. So FallbackImageUrl,
 * ImageCacheMode and CreateOptions must be set before ImageUrl, because changing them later
 * doesn't reload the current image.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using ZalvoMex.Controls.Converters;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ReactiveUI;

namespace ZalvoMex.Controls.Cache
{
    public partial class AsyncCacheImage : System.Windows.Controls.Image
    {
        #region Dependency Properties

        /// <summary>
        /// Its default matches the plain property's initializer, so both agree before any change is
        /// made.
        /// </summary>
        public static readonly DependencyProperty CreateOptionsProperty =
            DependencyProperty.Register(
                nameof(CreateOptions),
                typeof(BitmapCreateOptions),
                typeof(AsyncCacheImage),
                new PropertyMetadata(
                    BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreColorProfile,
                    (d, e) =>
                    {
                        if (d is AsyncCacheImage image)
                        {
                            image.CreateOptions = (BitmapCreateOptions)e.NewValue;
                        }
                    }));

        public static readonly DependencyProperty ImageCacheModeProperty =
            DependencyProperty.Register(
                nameof(ImageCacheMode),
                typeof(ImageFileCacheMode),
                typeof(AsyncCacheImage),
                new PropertyMetadata(
                    ImageFileCacheMode.WinINet,
                    (d, e) =>
                    {
                        if (d is AsyncCacheImage image)
                        {
                            image.ImageCacheMode = (ImageFileCacheMode)e.NewValue;
                        }
                    }));

        public static readonly DependencyProperty FallbackImageUrlProperty =
            DependencyProperty.Register(
                nameof(FallbackImageUrl),
                typeof(string),
                typeof(AsyncCacheImage),
                new PropertyMetadata(
                    null,
                    (d, e) =>
                    {
                        if (d is AsyncCacheImage image)
                        {
                            image.FallbackImageUrl = (string)e.NewValue;
                        }
                    }));

        /// <summary>
        /// Typed as object, but only a string reaches ImageUrl: any other value, a Uri included,
        /// becomes null there.
        /// </summary>
        public static readonly DependencyProperty ImageUrlProperty =
            DependencyProperty.Register(
                nameof(ImageUrl),
                typeof(object),
                typeof(AsyncCacheImage),
                new PropertyMetadata(
                    null,
                    (d, e) =>
                    {
                        if (d is AsyncCacheImage image)
                        {
                            image.ImageUrl = e.NewValue as string;
                        }
                    }));

        #endregion

        /// <summary>
        /// The load of the current address; a new address lets the last one go.
        /// </summary>
        private readonly SerialDisposable _loading = new SerialDisposable();

        private string _imageUrl;

        public BitmapCreateOptions CreateOptions { get; set; } = BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreColorProfile;

        public ImageFileCacheMode ImageCacheMode { get; set; } = ImageFileCacheMode.WinINet;

        public string FallbackImageUrl { get; set; }

        /// <summary>
        /// Setting it loads its image, through the cache mode, into Source.
        /// </summary>
        public string ImageUrl
        {
            get => _imageUrl;
            set
            {
                _imageUrl = value;
                // ToUri gives null for text that isn't an absolute address, so an empty or
                // relative ImageUrl yields a context with no address.
                var context = new AsyncImageContext(UriAddressToBitmapImageConverter.ToUri(value), UriAddressToBitmapImageConverter.ToUri(FallbackImageUrl), ImageCacheMode, CreateOptions);
                // Assigning to the SerialDisposable disposes the previous subscription, so a slow
                // earlier load can't overwrite a newer image. Null images are skipped, so Source
                // keeps its last value. ObserveOn moves the assignment onto the main thread.
                _loading.Disposable = context.WhenAnyValue(x => x.ImageSource)
                                             .Where(x => x != null)
                                             .ObserveOn(RxApp.MainThreadScheduler)
                                             .Subscribe(x => Source = x);
            }
        }
    }
}
