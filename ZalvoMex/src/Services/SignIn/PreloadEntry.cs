/*
 * Holds a preloaded web form's view model and whether it finished loading.
 */
using ZalvoMex.ViewModels;

namespace ZalvoMex.Services.SignIn
{
    internal class PreloadEntry
    {
        private WebformViewModel _webformViewModel;
        private bool _isLoaded;
    }
}
