// Stands in for CefSharp.Handler's handler bases, which the program's handlers derive from.
namespace CefSharp.Handler
{
    public class DisplayHandler : IDisplayHandler
    {
        void IDisplayHandler.OnAddressChanged(IWebBrowser chromiumWebBrowser, AddressChangedEventArgs addressChangedArgs) => OnAddressChanged(chromiumWebBrowser, addressChangedArgs);

        protected virtual void OnAddressChanged(IWebBrowser chromiumWebBrowser, AddressChangedEventArgs addressChangedArgs)
        {
        }
    }

    public class LifeSpanHandler : ILifeSpanHandler
    {
    }

    public class LoadHandler
    {
    }

    public class DownloadHandler
    {
    }

    public class RequestHandler
    {
    }

    public class ResourceRequestHandler : IResourceRequestHandler
    {
    }
}
