/*
 * Dialog window base for web-form view models, holding a web view container, an address, a title
 * and a title-bar height.
 */
using ZalvoMex.ViewModels;

namespace ZalvoMex.Views.Bases
{
    public abstract class DialogWebformWindowBase<TViewModel> : DialogMetroWindowBase<TViewModel>
        where TViewModel : WebformViewModel
    {
        private int _titlebarHeight;
        private GeneralWebView _webViewContainer;
        private string _address;
        private string _title;
    }
}
