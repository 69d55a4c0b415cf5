using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using ZalvoMex.Infrastructure.Extensions;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ReactiveUI;

namespace ZalvoMex.Controls.Cache
{
    public partial class AsyncCacheImage : System.Windows.Controls.Image
    {
        #region Dependency Properties

        public static readonly DependencyProperty CreateOptionsProperty =
            DependencyProperty.Register(
                nameof(CreateOptions),
                typeof(BitmapCreateOptions),
                typeof(AsyncCacheImage),
                new PropertyMetadata(
                    BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreColorProfile,
                    (d, e) =>
                    {
                        // Callbacks run for every DependencyObject that holds the property; the
                        // type check makes sure only this control's state gets copied.
                        if (d is AsyncCacheImage image)
                        {
                            // Mirrors the new value into the instance member so that later loads
                            // use it; by default delayed creation is set and color profiles are
                            // ignored.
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
                            // Copies the cache mode across; unless a binding sets another mode,
                            // WinINet applies.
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
                            // Non-string values, Uri objects among them, become null here, even
                            // though the property is typed as object.
                            image.ImageUrl = e.NewValue as string;
                        }
                    }));

        #endregion
    }
}
