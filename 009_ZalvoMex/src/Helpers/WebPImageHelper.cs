using System.Collections.Concurrent;
using System.Windows;
using Formula.Core.Handlers;
using Formula.Core.Logging;
using Formula.Data.Game;
using ZalvoMex.Handlers;
using ZalvoMex.Models;

namespace ZalvoMex.Helpers
{
    public static class WebPImageHelper
    {
        /// <summary>
        /// A WebP file opens with 4 bytes "RIFF", 4 bytes size and 4 bytes "WEBP", for 12 bytes in
        /// total.
        /// </summary>
        private const int RiffWebPFileHeaderLength = 12;
        private const string RiffContainerHeader = "RIFF";
        private const string WebPTypeHeader = "WEBP";
        /// <summary>
        /// One cached image per game group; it is shared across threads.
        /// </summary>
        private static readonly ConcurrentDictionary<GroupId, CachedImageItem> _cached = new ConcurrentDictionary<GroupId, CachedImageItem>();
    }
}
