// Stands in for the Chromium renderer behind both ChromiumWebBrowser controls: it draws nothing; it keeps the address it
// is told to load (with the back and forward history), tells its display handler and raises AddressChanged, FrameLoadStart and FrameLoadEnd, hands a
// custom scheme's request to the scheme handler factory Cef.Initialize was given, and takes the status of an http(s) page from a GET of it. It runs no
// script: it keeps each it is given to evaluate (EvaluatedScripts) and answers it as done for the page loaded, with no result; with no page, as failed.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace CefSharp.Internals
{
    public sealed class HeadlessBrowser : IBrowser, IFrame
    {
        private readonly IWebBrowser _owner;
        private readonly List<string> _history = new List<string>();
        private int _historyIndex = -1;

        public HeadlessBrowser(IWebBrowser owner) => _owner = owner;

        public event EventHandler<FrameLoadStartEventArgs> FrameLoadStart;

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        public event EventHandler<AddressChangedEventArgs> AddressChanged;

        public string Address { get; private set; }

        public JavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();

        public IFrame MainFrame => this;

        /// <summary>
        /// The scripts the page was sent, in order.
        /// </summary>
        public List<string> EvaluatedScripts { get; } = new List<string>();

        public Task<JavascriptResponse> EvaluateScriptAsync(string script, string scriptUrl = "about:blank", int startLine = 1, TimeSpan? timeout = null,
                                                            bool useImmediatelyInvokedFuncExpression = false)
        {
            lock (EvaluatedScripts)
                EvaluatedScripts.Add(script);
            return Task.FromResult(Address != null ? new JavascriptResponse { Success = true } : new JavascriptResponse { Message = "no page is loaded" });
        }

        public void Load(string url)
        {
            _history.RemoveRange(_historyIndex + 1, _history.Count - _historyIndex - 1);
            _history.Add(url);
            _historyIndex++;
            Navigate(url);
        }

        public void Reload()
        {
            if (Address != null)
                Navigate(Address);
        }

        public void Back()
        {
            if (_historyIndex > 0)
                Navigate(_history[--_historyIndex]);
        }

        public void Forward()
        {
            if (_historyIndex < _history.Count - 1)
                Navigate(_history[++_historyIndex]);
        }

        private void Navigate(string url)
        {
            if (Address != url)
            {
                Address = url;
                var args = new AddressChangedEventArgs(url);
                _owner.DisplayHandler?.OnAddressChanged(_owner, args);
                AddressChanged?.Invoke(_owner, args);
            }
            FrameLoadStart?.Invoke(_owner, new FrameLoadStartEventArgs(url));

            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                FrameLoadEnd?.Invoke(_owner, new FrameLoadEndEventArgs(url, 0));
                return;
            }
            if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
            {
                Task.Run(() => FrameLoadEnd?.Invoke(_owner, new FrameLoadEndEventArgs(url, GetStatusCode(uri))));
                return;
            }

            Cef.IsCustomScheme(uri.Scheme, out var factory);
            factory?.Create(this, this, uri.Scheme, new Request { Url = url });
            FrameLoadEnd?.Invoke(_owner, new FrameLoadEndEventArgs(url, factory != null ? 200 : 0));
        }

        private static int GetStatusCode(Uri uri)
        {
            try
            {
                using (var response = (HttpWebResponse)WebRequest.Create(uri).GetResponse())
                    return (int)response.StatusCode;
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse response)
            {
                return (int)response.StatusCode;
            }
            catch (WebException)
            {
                return 0;
            }
        }
    }

    public sealed class JavascriptObjectRepository : IJavascriptObjectRepository
    {
        private readonly Dictionary<string, object> _objects = new Dictionary<string, object>();

        public void Register(string name, object objectToBind, bool isAsync = false)
        {
            lock (_objects)
                _objects.Add(name, objectToBind);
        }

        public bool IsBound(string name)
        {
            lock (_objects)
                return _objects.ContainsKey(name);
        }
    }
}
