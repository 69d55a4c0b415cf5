using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using ZalvoMex.Controls.Cache;
using ZalvoMex.Models;

namespace ZalvoMex.Controls.Converters
{
    [ValueConversion(typeof(object), typeof(AsyncImageContext))]
    public sealed partial class UriAddressToBitmapImageConverter : IValueConverter
    {
        private string _fallbackImageUrl;

        private BitmapCreateOptions[] _createOptions;

        private ImageFileCacheMode _cacheMode;

        /// <summary>
        /// The image shown when the address is empty or its image fails to load.
        /// </summary>
        public string FallbackImageUrl
        {
            get => _fallbackImageUrl;
            set => _fallbackImageUrl = value;
        }

        /// <summary>
        /// The options the image is created with, all of them together.
        /// </summary>
        public BitmapCreateOptions[] CreateOptions
        {
            get => _createOptions;
            set => _createOptions = value;
        }

        public ImageFileCacheMode CacheMode
        {
            get => _cacheMode;
            set => _cacheMode = value;
        }

        /// <summary>
        /// The image of the address (a string or a Uri), loading.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var createOptions = (_createOptions ?? Array.Empty<BitmapCreateOptions>()).Aggregate(BitmapCreateOptions.None, (all, option) => all | option);
            return new AsyncImageContext(ToUri(value), ToUri(_fallbackImageUrl), _cacheMode, createOptions);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;

        internal static Uri ToUri(object address) =>
            address as Uri ?? (Uri.TryCreate(address as string, UriKind.Absolute, out var uri) ? uri : null);
    }
}
