using System;
using ZalvoMex.Cef;
using ZalvoMex.Core.Enums;
using ZalvoMex.Services;
using ZalvoMex.Services.WebService;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// Home web page view model that can switch to a simple start page.
    /// </summary>
    public class HomeWebContentViewModel : PurpleWebContentViewModelBase
    {
        /// <summary>
        /// The current state; the other flag says whether simple start may be used at all.
        /// </summary>
        private bool _isSimpleStart;
        private bool _useSimpleStart;
        private WebContentState _webContentState;

        private string _homeUri;

        private readonly Lazy<ChromiumWebBrowserManager> _chromiumWebBrowserManager;
        private readonly Lazy<IWebContentsController> _webContentsController;
        private readonly Lazy<ISystemTrayService> _systemTrayService;

        /// <summary>
        /// Page to open next; the home address is used when no target is set.
        /// </summary>
        private string _targetUri;
    }
}
