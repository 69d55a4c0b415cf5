/*
 * Holds the launcher's command-line options for one start. AppCommandLine checks the raw arguments
 * with ArgumentValueValidator, then the CommandLine library fills an instance, matching each
 * property by the long name on its Option attribute. Plain bool properties are bare switches;
 * string properties take the value that follows them; enum properties take a member name. An
 * option that is absent leaves its property at the type's default: false, null or the enum's zero
 * value. GateFactory and MobilePushFactory later read ServiceNetwork and AllowProxy from it.
 */
using CommandLine;
using Formula.Core;
using Formula.Domain;
using ZalvoMex.Extensions;
using ZalvoMex.Managers;
using ZalvoMex.Properties;
using ZalvoMex.Services;
using System.Reactive.Linq;
using Formula.Core.Extensions;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Infrastructure
{
    public class ExecutingOptions : IExecutingOptions
    {
        private bool _allowMultiLauncher;

        private bool _useCefAccessibility;

        /// <summary>
        /// Passed on to every MobilePushHandler that MobilePushFactory creates.
        /// </summary>
        private bool _allowProxy;

        private string _autoLogin;

        private string _uninstallGameId;

        private string _userLanguage;

        private bool _root;

        /// <summary>
        /// Chooses which LauncherAppConfig GateFactory and MobilePushFactory load; without
        /// --service-network it stays default(ServiceNetwork).
        /// </summary>
        private ServiceNetwork _serviceNetwork;

        private bool _clearCache;

        private bool _minorUpdate;

        private bool _noContentConfig;

        private bool _noServiceNetworkApi;

        private bool _disableWhitelist;

        private string _targetRef;

        private bool _autoRun;

        /// <summary>
        /// Set only when --restart-sign-in is on this command line. ArgumentHelper leaves that flag
        /// out of the arguments it passes on to a restart, so a restart does not copy it from here.
        /// </summary>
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

        // Long names are those of ExecutingOptionNames and ArgumentHelper without the "--" that
        // CommandLineParser puts before them; an attribute can't strip it from the constants.
        [Option("allow-multi-launcher")]
        public bool AllowMultiLauncher { get => _allowMultiLauncher; set => _allowMultiLauncher = value; }
        [Option("use-cef-accessibility")]
        public bool UseCefAccessibility { get => _useCefAccessibility; set => _useCefAccessibility = value; }
        [Option("allow-proxy")]
        public bool AllowProxy { get => _allowProxy; set => _allowProxy = value; }
        /// <summary>
        /// String options only ever receive values that ArgumentValueValidator accepts. One
        /// argument outside its character set empties the whole command line before parsing, which
        /// leaves every option at its default.
        /// </summary>
        [Option("auto-login")]
        public string AutoLogin { get => _autoLogin; set => _autoLogin = value; }
        [Option("uninstall-gameid")]
        public string UninstallGameId { get => _uninstallGameId; set => _uninstallGameId = value; }
        [Option("root")]
        public bool Root { get => _root; set => _root = value; }
        /// <summary>
        /// The library turns the text after --service-network into an enum member by its name.
        /// </summary>
        [Option("service-network")]
        public ServiceNetwork ServiceNetwork { get => _serviceNetwork; set => _serviceNetwork = value; }
        [Option("clear-cache")]
        public bool ClearCache { get => _clearCache; set => _clearCache = value; }
        [Option("minor-update")]
        public bool MinorUpdate { get => _minorUpdate; set => _minorUpdate = value; }
        [Option("no-content-config")]
        public bool NoContentConfig { get => _noContentConfig; set => _noContentConfig = value; }
        [Option("no-service-network-api")]
        public bool NoServiceNetworkApi { get => _noServiceNetworkApi; set => _noServiceNetworkApi = value; }
        [Option("disable-whitelist")]
        public bool DisableWhitelist { get => _disableWhitelist; set => _disableWhitelist = value; }
        [Option("target-ref")]
        public string TargetRef { get => _targetRef; set => _targetRef = value; }
        [Option("auto-run")]
        public bool AutoRun { get => _autoRun; set => _autoRun = value; }
        [Option("restart-sign-in")]
        public bool RestartSignIn { get => _restartSignIn; set => _restartSignIn = value; }
        [Option("app-group-code")]
        public string AppGroupCode { get => _appGroupCode; set => _appGroupCode = value; }
        [Option("show-devtools")]
        public bool ShowDevTools { get => _showDevTools; set => _showDevTools = value; }
        [Option("no-module-update")]
        public bool NoModuleUpdate { get => _noModuleUpdate; set => _noModuleUpdate = value; }
        [Option("no-self-update")]
        public bool NoSelfUpdate { get => _noSelfUpdate; set => _noSelfUpdate = value; }
        [Option("game-detail")]
        public string GameDetail { get => _gameDetail; set => _gameDetail = value; }
        [Option("disable-role-check")]
        public bool DisableRoleCheck { get => _disableRoleCheck; set => _disableRoleCheck = value; }
        /// <summary>
        /// Takes the value after --push; ArgumentHelper's option table also marks --push as taking
        /// a value.
        /// </summary>
        [Option("push")]
        public string PushCommand { get => _pushCommand; set => _pushCommand = value; }
        [Option("account-market-type")]
        public AccountMarketType AccountMarketType { get => _accountMarketType; set => _accountMarketType = value; }
        [Option("account-company-code")]
        public CompanyCode AccountCompanyCode { get => _accountCompanyCode; set => _accountCompanyCode = value; }
        [Option("account-country-code")]
        public string AccountCountryCode { get => _accountCountryCode; set => _accountCountryCode = value; }
        [Option("background")]
        public bool Background { get => _background; set => _background = value; }
        /// <summary>
        /// Nullable, so the library reads it as a value option: --lab-zone must be followed by true
        /// or false, and leaving it out gives null.
        /// </summary>
        [Option("lab-zone")]
        public bool? LabZone { get => _labZone; set => _labZone = value; }
        [Option("verbose")]
        public bool Verbose { get => _verbose; set => _verbose = value; }
        /// <summary>
        /// The auto-properties from here on behave for the parser just like the field-backed ones
        /// above.
        /// </summary>
        [Option("game-id")]
        public string GameId { get; set; }
        [Option("no-purple-mobile-config")]
        public bool NoPurpleMobileConfig { get; set; }
        [Option("clear-storage")]
        public bool ClearStorage { get; set; }
        [Option("disable-auto-update")]
        public bool DisableAutoUpdate { get; set; }
        [Option("disable-auto-run")]
        public bool DisableAutoRun { get; set; }
        [Option("gpg")]
        public bool GPG { get; set; }
    }
}
