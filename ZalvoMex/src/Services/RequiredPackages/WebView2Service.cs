/*
 * Looks for an installed WebView2 runtime by reading its version value from the registry, for the
 * machine and then the user. Any real version in either means no download is needed; otherwise it
 * logs and answers true.
 */
using Microsoft.Win32;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.RequiredPackages
{
    /// <summary>
    /// A primary constructor: logHandler is captured for use in IsDownloadable.
    /// </summary>
    public class WebView2Service(ILogHandler logHandler) : IWebView2Service
    {
        #region Const Fields
        /// <summary>
        /// Relative to each hive; the runtime's key hangs below it.
        /// </summary>
        const string RegistryPath = @"SOFTWARE\Microsoft\EdgeUpdate\Clients";
        const string WebView2Key = "{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}";
        const string VersionKey = "pv";
        #endregion

        /// <summary>
        /// True when the WebView2 runtime is not installed for the machine or the user.
        /// </summary>
        public bool IsDownloadable()
        {
            foreach (var hive in new[] { Registry.LocalMachine, Registry.CurrentUser })
            {
                // OpenSubKey returns null for a missing key, so the null-conditional below yields
                // no version.
                using (var key = hive.OpenSubKey($@"{RegistryPath}\{WebView2Key}"))
                {
                    var version = key?.GetValue(VersionKey) as string;
                    if (!string.IsNullOrEmpty(version) && version != "0.0.0.0")
                    {
                        return false;
                    }
                }
            }

            logHandler.Debug("[WebView2Service] The WebView2 runtime is not installed.");
            return true;
        }
    }
}
