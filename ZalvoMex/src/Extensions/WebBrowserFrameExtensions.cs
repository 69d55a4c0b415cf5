using System;
using System.Linq;
using System.Threading.Tasks;
using CefSharp;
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

        /// <summary>
        /// The code names neither value: ten seconds and the default settings are the launcher's own choice.
        /// </summary>
        static WebBrowserFrameExtensions()
        {
            EvaluateScriptTimeout = TimeSpan.FromSeconds(10);
            JsonArgumentSerializerSettings = new JsonSerializerSettings();
        }

        /// <summary>
        /// Calls the page's method in the frame with the arguments as JSON.
        /// </summary>
        public static Task<JavascriptResponse> EvaluateScriptAsync(this IFrame frame, string methodName, params object[] args)
        {
            var arguments = string.Join(",", args.Select(x => JsonConvert.SerializeObject(x, JsonArgumentSerializerSettings)));
            return frame.EvaluateScriptAsync($"{methodName}({arguments})", timeout: EvaluateScriptTimeout);
        }
    }
}
