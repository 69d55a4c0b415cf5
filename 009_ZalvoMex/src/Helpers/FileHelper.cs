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
    }
}
