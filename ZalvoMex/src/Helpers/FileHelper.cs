using System.Security.AccessControl;
using System.Security.Principal;

namespace ZalvoMex.Helpers
{
    public static class FileHelper
    {
        /// <summary>
        /// Units step by one index per power; values past TB stay in TB.
        /// </summary>
        private static readonly string[] _sizes = {"B", "KB", "MB", "GB", "TB"};

        /// <summary>
        /// <paramref name="bytes"/> in the largest unit it reaches, 1024 to a step; 1536 shows as
        /// "1.5 KB".
        /// </summary>
        public static string ToSizeString(long bytes)
        {
            double size = bytes;
            int index = 0;
            for (; size >= 1024 && index < _sizes.Length - 1; index++)
            {
                size /= 1024;
            }
            return $"{size:0.##} {_sizes[index]}";
        }
    }
}
