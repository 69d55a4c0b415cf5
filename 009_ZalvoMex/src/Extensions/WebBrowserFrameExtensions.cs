using System;
using Newtonsoft.Json;

namespace ZalvoMex.Extensions
{
    public static class WebBrowserFrameExtensions
    {
        /// <summary>
        /// Upper limit on how long a script evaluated in a browser frame may run before the wait is
        /// given up.
        /// </summary>
        private static readonly TimeSpan EvaluateScriptTimeout;

        private static readonly JsonSerializerSettings JsonArgumentSerializerSettings;
    }
}
