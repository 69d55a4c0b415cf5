// Stands in for CefSharp's browser interfaces and event arguments: only the members the program calls.
using System;
using System.Threading.Tasks;

namespace CefSharp
{
    public interface IWebBrowser : IDisposable
    {
        event EventHandler<FrameLoadStartEventArgs> FrameLoadStart;

        event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        event EventHandler<AddressChangedEventArgs> AddressChanged;

        string Address { get; }

        ILifeSpanHandler LifeSpanHandler { get; set; }

        IKeyboardHandler KeyboardHandler { get; set; }

        IDisplayHandler DisplayHandler { get; set; }

        IJavascriptObjectRepository JavascriptObjectRepository { get; }

        void Load(string url);

        void Reload();

        void Back();

        void Forward();

        IBrowser GetBrowser();
    }

    public interface IBrowser
    {
        IFrame MainFrame { get; }
    }

    public interface IFrame
    {
        Task<JavascriptResponse> EvaluateScriptAsync(string script, string scriptUrl = "about:blank", int startLine = 1, TimeSpan? timeout = null,
                                                     bool useImmediatelyInvokedFuncExpression = false);
    }

    public class JavascriptResponse
    {
        public bool Success { get; set; }

        public string Message { get; set; }
    }

    public interface IRequest
    {
        string Url { get; }
    }

    public class Request : IRequest
    {
        public string Url { get; set; }
    }

    public interface IResourceHandler
    {
    }

    public interface ISchemeHandlerFactory
    {
        IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request);
    }

    public interface IJavascriptObjectRepository
    {
        void Register(string name, object objectToBind, bool isAsync = false);

        bool IsBound(string name);
    }

    public interface ILifeSpanHandler
    {
    }

    public interface IDisplayHandler
    {
        void OnAddressChanged(IWebBrowser chromiumWebBrowser, AddressChangedEventArgs addressChangedArgs);
    }

    public interface IResourceRequestHandler
    {
    }

    public enum KeyType
    {
        RawKeyDown
    }

    [Flags]
    public enum CefEventFlags
    {
        None = 0
    }

    public interface IKeyboardHandler
    {
        bool OnPreKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut);

        bool OnKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey);
    }

    public class FrameLoadStartEventArgs : EventArgs
    {
        public FrameLoadStartEventArgs(string url) => Url = url;

        public string Url { get; }
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(string url, int httpStatusCode)
        {
            Url = url;
            HttpStatusCode = httpStatusCode;
        }

        public string Url { get; }

        public int HttpStatusCode { get; }
    }

    public class AddressChangedEventArgs : EventArgs
    {
        public AddressChangedEventArgs(string address) => Address = address;

        public string Address { get; }
    }
}
