using System.Security;
using Formula.Core.Logging;

namespace ZalvoMex.Helpers
{
    public static class GraphicsHelper
    {
        /// <summary>
        /// A scale of 1 means 96 DPI, that is 100 percent.
        /// </summary>
        private const int DefaultDpiScaleFactor = 1;
        private static double _dpiScale;
    }
}
