/*
 * Builds frozen BitmapImages from raw file bytes. WebP data first goes through WebPDecoder and a
 * PNG re-encode, because BitmapImage reads only the formats WPF decodes.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Media.Imaging;
using Formula.Core.Handlers;
using Formula.Data.Game;
using ZalvoMex.Handlers;
using ZalvoMex.Models;

namespace ZalvoMex.Helpers
{
    public static class WebPImageHelper
    {
        private const int RiffWebPFileHeaderLength = 12;
        private const string RiffContainerHeader = "RIFF";
        private const string WebPTypeHeader = "WEBP";
        private static readonly ConcurrentDictionary<GroupId, CachedImageItem> _cached = new ConcurrentDictionary<GroupId, CachedImageItem>();

        /// <summary>
        /// Checks the RIFF container: bytes 0 to 3 must read RIFF and bytes 8 to 11 must read WEBP.
        /// Bytes 4 to 7, the chunk size, are not checked, and data shorter than 12 bytes is not
        /// WebP.
        /// </summary>
        public static bool IsWebP(byte[] data) =>
            data.Length >= RiffWebPFileHeaderLength
            && Encoding.ASCII.GetString(data, 0, 4) == RiffContainerHeader
            && Encoding.ASCII.GetString(data, 8, 4) == WebPTypeHeader;

        /// <summary>
        /// The image of the file's data: WebP through libwebp, which WPF can't read, the other
        /// formats through WPF.
        /// </summary>
        public static BitmapImage CreateImage(byte[] data, BitmapCreateOptions createOptions)
        {
            if (IsWebP(data))
            {
                // The decoded BGRA frame is saved as lossless PNG into memory, so the common path
                // below can load it like any other file.
                var encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(WebPDecoder.Decode(data)));
                using (var png = new MemoryStream())
                {
                    encoder.Save(png);
                    data = png.ToArray();
                }
            }

            var image = new BitmapImage();
            image.BeginInit();
            image.CreateOptions = createOptions;
            // OnLoad decodes during EndInit, so the MemoryStream is not needed afterwards and
            // Freeze can follow.
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = new MemoryStream(data);
            image.EndInit();
            image.Freeze();
            return image;
        }
    }
}
