using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using ZalvoMex.ViewModels;
using ZalvoMex.Windows.Interops;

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
    }
}
