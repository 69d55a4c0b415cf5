/*
 * Owns the process-wide CEF startup and one browser context per WebBrowserKey. InitializeAsync
 * runs CEF initialization at most once, registering the custom scheme with the
 * SchemeHandlerFactory from Splat, and every caller gets the same task. GetOrCreate makes a
 * WinForms or WPF context on a key's first use and returns that same context afterwards. Remove
 * and Clear take contexts out of the dictionary and dispose them.
 */
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using CefSharp;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services;
using Splat;
using ZalvoMex.Cef.CefHandlers;
using ZalvoMex.Services.Agent;
using Formula.Storage;
using System.IO.Compression;
using CefSharp.WinForms;
using MessageBox = System.Windows.MessageBox;
using ZalvoMex.Properties;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using Path = System.IO.Path;
using System.Reactive;
using System.Net.NetworkInformation;
using System.Reactive.Linq;
using ZalvoMex.Models;
using System.Reactive.Disposables;
using ZalvoMex.Helpers;
using ZalvoMex.Extensions;
using ZalvoMex.Services.Modules;
using ReactiveUI.Legacy;
using UserControl = System.Windows.Controls.UserControl;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Windows.Interop;

namespace ZalvoMex.Cef
{
    /// <summary>
    /// ChromiumWebBrowser 컨텍스트 별 관리자
    /// </summary>
    public class ChromiumWebBrowserManager
    {
        private const string WebLanguagesKey = "intl.accept_languages";
        /// <summary>
        /// Static, so every manager in the process shares one result. It completes once, with true
        /// or false.
        /// </summary>
        private static readonly TaskCompletionSource<bool> _cefInitializationSource;
        private static int _firewallAuthorizationStarted;
        private readonly ConcurrentDictionary<WebBrowserKey, WebBrowserContext> _webBrowserContexts;

        static ChromiumWebBrowserManager()
        {
            _cefInitializationSource = new TaskCompletionSource<bool>();
        }

        public ChromiumWebBrowserManager()
        {
            _webBrowserContexts = new ConcurrentDictionary<WebBrowserKey, WebBrowserContext>();
        }

        /// <summary>
        /// Initializes CEF once per process, with the custom scheme the web pages return to and the
        /// program's scheme handler factory for it.
        /// </summary>
        public Task<bool> InitializeAsync()
        {
            // The lock stops two callers from both initializing: the second one finds the task
            // already complete.
            lock (_cefInitializationSource)
            {
                if (!_cefInitializationSource.Task.IsCompleted)
                {
                    var settings = new CefSettings();
                    settings.RegisterScheme(new CefCustomScheme { SchemeName = SchemeHandlerFactory.CustomScheme, SchemeHandlerFactory = Locator.Current.GetService<SchemeHandlerFactory>() });
                    // If CEF is already initialized, these settings are not applied and the result
                    // is true. A false result from Initialize is kept, and later calls return the
                    // same false.
                    _cefInitializationSource.SetResult(CefSharp.Cef.IsInitialized || CefSharp.Cef.Initialize(settings));
                }
            }

            return _cefInitializationSource.Task;
        }

        /// <summary>
        /// The key's context, made on first use; a WPF browser reports its address changes through
        /// the main display handler.
        /// </summary>
        public WebBrowserContext GetOrCreate(WebBrowserKey key)
        {
            // Keys compare by name, popup flag and platform, so equal keys share one context.
            return _webBrowserContexts.GetOrAdd(key, x =>
            {
                var settings = new WebBrowserSettings(x);
                if (x.Platform == BrowserPlatform.Winform)
                    return new WinformWebBrowserContext(settings);

                var context = new WpfWebBrowserContext(settings);
                // Only WPF contexts get the main display handler, which is built around the
                // context it reports for.
                settings.DisplayHandler = new MainDisplayHandler(context);
                return context;
            });
        }

        public void Remove(WebBrowserKey key)
        {
            // A key that is not present does nothing.
            if (_webBrowserContexts.TryRemove(key, out var context))
                context.Dispose();
        }

        public void Clear()
        {
            // Keys returns a snapshot, so Remove can change the dictionary during the loop.
            foreach (var key in _webBrowserContexts.Keys)
                Remove(key);
        }
    }
}
