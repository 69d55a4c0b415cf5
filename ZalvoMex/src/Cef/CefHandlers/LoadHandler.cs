/*
 * A CefSharp load handler subclass that keeps the URL being loaded.
 */
using CefSharp;
using CefSharp.Handler;
using ZalvoMex.Models;
using ZalvoMex.Properties;

namespace ZalvoMex.Cef.CefHandlers
{
    public class LoadHandler : CefSharp.Handler.LoadHandler
    {
        private string _loadingUrl;
    }
}
