using Formula.Core;
using Formula.Core.Logging;
using Formula.Domain;
using Formula.Services.Platform.Helpers;
using MvvmDialogs;
using ZalvoMex.Extensions;
using ZalvoMex.Helpers;
using ZalvoMex.Helpers.Proxy;
using ZalvoMex.Managers;
using ZalvoMex.Properties;
using ZalvoMex.Services;
using System.Reactive.Linq;
using Externals;
using Formula.Core.Extensions;
using GongSolutions.Wpf.DragDrop;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Infrastructure
{
    public class ExecutingOptions : IExecutingOptions
    {
        private bool _allowMultiLauncher;

        private bool _useCefAccessibility;

        private bool _allowProxy;

        private string _autoLogin;

        private string _uninstallGameId;

        private string _userLanguage;

        private bool _root;

        private ServiceNetwork _serviceNetwork;

        private bool _clearCache;

        private bool _minorUpdate;

        private bool _noContentConfig;

        private bool _noServiceNetworkApi;

        private bool _disableWhitelist;

        private string _targetRef;

        private bool _autoRun;

        private bool _restartSignIn;

        private string _appGroupCode;

        private bool _showDevTools;

        private bool _debug;

        private bool _noModuleUpdate;
        private bool _disableGpu;
        private bool _disableGpuCompositing;
        private bool _noSelfUpdate;
        private string _gameDetail;
        private bool _disableRoleCheck;
        private string _pushCommand;

        private AccountMarketType _accountMarketType;
        private CompanyCode _accountCompanyCode;
        private string _accountCountryCode;
        private bool _background;
        private bool _noPurpleBox;
        private bool _noGroup;
        /// <summary>
        /// Null means the option was not given, which differs from false.
        /// </summary>
        private bool? _labZone;
        private bool _verbose;
    }
}
