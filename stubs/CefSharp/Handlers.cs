// Stands in for CefSharp.Handler's handler bases, which the program's handlers derive from.
namespace CefSharp.Handler
{
    public class DisplayHandler : IDisplayHandler
    {
    }

    public class LifeSpanHandler : ILifeSpanHandler
    {
    }

    public class LoadHandler : ILoadHandler
    {
    }

    public class DownloadHandler : IDownloadHandler
    {
    }

    public class RequestHandler : IRequestHandler
    {
    }

    public class ResourceRequestHandler : IResourceRequestHandler
    {
    }
}
