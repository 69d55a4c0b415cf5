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
    }
}
