/*
 * A download handler that keeps a check-before-download flag and a local file name.
 */
using CefSharp;
using CefSharp.Handler;
using ZalvoMex.Services;
using Splat;

namespace ZalvoMex.Cef.CefHandlers
{
    public class MainDownloadHandler : DownloadHandler
    {
        private bool _checkBeforeDownload;
        private string _localFileName;
    }
}
