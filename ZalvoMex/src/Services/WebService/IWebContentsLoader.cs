/*
 * Makes and loads a named browser; InitializeAsync reports whether the browser engine could start.
 */
using System;
using System.Threading.Tasks;
using CefSharp;

namespace ZalvoMex.Services.WebService
{
    public interface IWebContentsLoader
    {
        Task<bool> InitializeAsync(string browserContextName, bool needRefresh = true, string uri = null, Action<IWebBrowser> configureBeforeLoad = null);

        Task LoadAsync(string browserContextName, string uri = null);
    }
}
