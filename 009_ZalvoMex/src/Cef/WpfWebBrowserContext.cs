using System.Reactive.Disposables;

namespace ZalvoMex.Cef
{
    public partial class WpfWebBrowserContext : WebBrowserContext
    {
        /// <summary>
        /// 96 is the baseline DPI, where one WPF unit is one pixel.
        /// </summary>
        private const int Dpi = 96;
        private readonly object _lock;
        private bool _disposed;
        private CompositeDisposable _subscribes;
    }
}
