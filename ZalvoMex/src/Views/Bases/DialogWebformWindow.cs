using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Views.Bases
{
    /// <summary>
    /// A dialog hosting a web form whose view model must derive from WebformViewModel.
    /// </summary>
    public abstract class DialogWebformWindow<TViewModel> : DialogWindowBase<TViewModel>
        where TViewModel : WebformViewModel
    {
        private GeneralWebView _webViewContainer;
        /// <summary>
        /// The state, resize mode and bounds are saved before going fullscreen so they can be
        /// restored afterwards.
        /// </summary>
        private WindowState _previousWindowState;
        private ResizeMode _previousResizeMode;
        private Rect _previousBounds;
        private bool _isFullscreen;

        /// <summary>
        /// The window shows its view model's browser in a web view of its own, under the view
        /// model's title and at its size.
        /// </summary>
        protected DialogWebformWindow()
        {
            _webViewContainer = new GeneralWebView();
            Content = _webViewContainer;
            SetBinding(TitleProperty, nameof(WebformViewModel.Title));
            SetBinding(WidthProperty, nameof(WebformViewModel.Width));
            SetBinding(HeightProperty, nameof(WebformViewModel.Height));
            DataContextChanged += (sender, e) => (e.NewValue as TViewModel)?.BrowserContext?.Attach(_webViewContainer);
        }
    }
}
