/*
 * Declares one check: whether the WebView2 runtime must still be downloaded.
 */
namespace ZalvoMex.Services.RequiredPackages
{
    public interface IWebView2Service
    {
        bool IsDownloadable();
    }
}
