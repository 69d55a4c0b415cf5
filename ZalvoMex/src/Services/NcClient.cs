/*
 * Client facade over the platform's two gates and related services for the signed-in user. Most
 * calls go straight to the API gate, the console API service or the role service. The token
 * getters turn a GateException into a logged empty string. The constructor subscribes to both
 * gates' session events and relays them, with this client as sender, through its own events;
 * Dispose removes those subscriptions and the subscribers. The update key is fetched from the API
 * gate and kept in file storage.
 */
using Formula.Core.Handlers;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Login;
using Formula.Services.Platform.Dto.NcId;
using Formula.Services.Platform.Services;
using Formula.Services.Platform.Sts;
using Formula.Storage;
using JetBrains.Annotations;
using ZalvoMex.Common;
using ZalvoMex.Models;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Properties;
using ZalvoMex.Services.SignIn;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Formula.Core.Extensions;
using Formula.Data.Game;
using Formula.Data.Models;
using Formula.Domain;
using Formula.Services.Platform.Data.PurpleConsole.Response;
using Formula.Services.Platform.Exceptions;
using Formula.Services.Platform.Sts.Data;

namespace ZalvoMex.Services
{
    /// <summary>
    /// NcClient를 나타냅니다.
    /// </summary>
    public class NcClient : IDisposable, INcClient
    {
        /// <summary>
        /// Key under which the update key is kept in the file storage.
        /// </summary>
        private const string UpdateKeyStorageKey = "UpdateKey";

        /// <summary>
        /// The currency group id that asks the platform for the user's own coin.
        /// </summary>
        private const int OwnCurrencyGroupId = 0;

        /// <summary>
        /// HasRoleAsync and its two variants all go through this service; the variants pass a null
        /// app id.
        /// </summary>
        private readonly RoleService _roleService;

        /// <summary>
        /// Set on dispose so that work is not repeated afterwards.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Access token info kept for the store flow.
        /// </summary>
        private NcIdOAuthAccessTokenInfo _storeAccessTokenInfo;

        // ----------------
        // Field
        // ------------
        private readonly ApiGate _apiGate;

        /// <summary>
        /// The second gate is used only for its sign-in state and its session events, while the
        /// data calls go to the API gate or the other services.
        /// </summary>
        private readonly CliGate _cliGate;

        private readonly ILogHandler _logHandler;

        /// <summary>
        /// Holds the update key under UpdateKeyStorageKey, which RefreshUpdateKeyAsync overwrites.
        /// </summary>
        private readonly IFileStorageService _fileStorageService;

        private readonly INcIdOAuthService _ncIdOAuthService;

        private readonly IGameCharacterDataService _gameCharacterDataService;

        private readonly ICloudUserService _cloudUserService;

        private readonly ITermsConsentService _termsConsentService;

        private readonly IAuthenticateService _authenticateService;

        private readonly Formula.Services.Platform.Services.IPurpleConsoleApiService _purpleConsoleApiService;

        private readonly ZalvoMex.PolicyValidator.IPolicyValidationService _policyValidationService;

        private readonly ZalvoMex.PolicyValidator.IBillingService _billingService;

        /// <summary>
        /// Backing delegates for the events; they are set to null on dispose so that subscribers
        /// are let go.
        /// </summary>
        private EventHandler<KickReason> _kicked;

        private EventHandler<MapPushMessageEventArgs> _mapPushMessageReceived;

        private EventHandler _signedOut;

        private EventHandler<LoginResult> _loginCompleted;

        private EventHandler<NotifyPlayEndedEventArgs> _playEnded;

        /// <summary>
        /// The session events of both gates reach the client's events: a kick is SignInKicked, an expired session
        /// NeedResignIn, and each sign-in of the API gate UserSessionUpdated.
        /// </summary>
        public NcClient(ApiGate apiGate, CliGate cliGate, ILogHandler logHandler, IFileStorageService fileStorageService, INcIdOAuthService ncIdOAuthService,
                        IGameCharacterDataService gameCharacterDataService, ICloudUserService cloudUserService, ITermsConsentService termsConsentService,
                        IAuthenticateService authenticateService, IPurpleConsoleApiService purpleConsoleApiService, IPolicyValidationService policyValidationService,
                        IBillingService billingService, IBuildPermissionApiService buildPermissionApiService, RoleService roleService)
        {
            _apiGate = apiGate;
            _cliGate = cliGate;
            _logHandler = logHandler;
            _fileStorageService = fileStorageService;
            _ncIdOAuthService = ncIdOAuthService;
            _gameCharacterDataService = gameCharacterDataService;
            _cloudUserService = cloudUserService;
            _termsConsentService = termsConsentService;
            _authenticateService = authenticateService;
            _purpleConsoleApiService = purpleConsoleApiService;
            _policyValidationService = policyValidationService;
            _billingService = billingService;
            BuildPermissionApiService = buildPermissionApiService;
            _roleService = roleService;

            // Both gates feed the same handlers, so a kick or expiry on either gate raises the
            // client's event once per gate event; only the API gate's login is relayed.
            _apiGate.SessionKicked += OnSessionKicked;
            _cliGate.SessionKicked += OnSessionKicked;
            _apiGate.SessionExpired += OnSessionExpired;
            _cliGate.SessionExpired += OnSessionExpired;
            _apiGate.LoginCompleted += OnLoginCompleted;
        }

        /// <summary>
        /// Counts as signed in only when both gates are; one gate with a session alone reads as
        /// signed out.
        /// </summary>
        public bool IsLogged => _apiGate.IsSignedIn && _cliGate.IsSignedIn;

        public INcIdOAuthService NcIdOAuthService => _ncIdOAuthService;

        public IGameCharacterDataService GameCharacterDataService => _gameCharacterDataService;

        public ICloudUserService CloudUserService => _cloudUserService;

        public ITermsConsentService TermsConsentService => _termsConsentService;

        public IAuthenticateService AuthenticateService => _authenticateService;

        public IPolicyValidationService PolicyValidationService => _policyValidationService;

        public IBillingService BillingService => _billingService;

        public IPurpleConsoleApiService PurpleConsoleApiService => _purpleConsoleApiService;

        /// <summary>
        /// Set once in the constructor with no backing field; Dispose leaves it as it is.
        /// </summary>
        public IBuildPermissionApiService BuildPermissionApiService { get; }

        /// <summary>
        /// The custom accessors add to and remove from the backing delegates; after Dispose no gate
        /// event reaches handlers added later.
        /// </summary>
        public event EventHandler<KickReason> SignInKicked
        {
            add => _kicked += value;
            remove => _kicked -= value;
        }

        public event EventHandler<MapPushMessageEventArgs> PushMessageReceived
        {
            add => _mapPushMessageReceived += value;
            remove => _mapPushMessageReceived -= value;
        }

        public event EventHandler NeedResignIn
        {
            add => _signedOut += value;
            remove => _signedOut -= value;
        }

        public event EventHandler<LoginResult> UserSessionUpdated
        {
            add => _loginCompleted += value;
            remove => _loginCompleted -= value;
        }

        public event EventHandler<NotifyPlayEndedEventArgs> NotifyPlayEnded
        {
            add => _playEnded += value;
            remove => _playEnded -= value;
        }

        /// <summary>
        /// Only a GateException is caught and turned into an empty string after logging; other
        /// exceptions still reach the caller, who has to treat the empty result as failure.
        /// </summary>
        public async Task<string> GetTokenOrEmptyAsync(string appId)
        {
            try
            {
                return await _apiGate.GetTokenAsync(appId);
            }
            catch (GateException e)
            {
                _logHandler.WriteError($"[{nameof(GetTokenOrEmptyAsync)}] {e.Message}");
                return string.Empty;
            }
        }

        /// <summary>
        /// Any one of the given roles is enough; the role service returns false when the roles
        /// cannot be read.
        /// </summary>
        public Task<bool> HasRoleAsync(string appId, params MyRoles[] roles) => _roleService.HasRoleAsync(appId, roles);

        /// <summary>
        /// A null app id asks the role service for roles outside any app, here for the given
        /// maintenance roles.
        /// </summary>
        public Task<bool> GetHasMaintenanceRoleAsync(MyRoles[] maintenanceRoles) => _roleService.HasRoleAsync(null, maintenanceRoles);

        public Task<bool> HasDgtRoleAsync() => _roleService.HasRoleAsync(null, MyRoles.DGT);

        public Task<UserProfile> GetUserProfileAsync() => _apiGate.GetUserProfileAsync();

        public Task<UserProfileState> GetUserProfileStateAsync(string callUserId) => _apiGate.GetUserProfileStateAsync(callUserId);

        public async Task<IEnumerable<LastPresenceService>> GetLastPresenceServicesAsync() => await _apiGate.GetLastPresenceServicesAsync();

        public Task<string> GetPushTokenAsync(string appId) => _apiGate.GetPushTokenAsync(appId);

        /// <summary>
        /// The key is fetched before anything is stored, so a failed fetch leaves the stored key as
        /// it was.
        /// </summary>
        public async Task RefreshUpdateKeyAsync() => _fileStorageService.Set(UpdateKeyStorageKey, await _apiGate.GetUpdateKeyAsync());

        /// <summary>
        /// Null while the API gate has no session.
        /// </summary>
        public UserSession GetApiGateUserSession()
        {
            // A new session object is built on each call from the gate's login result, stamped
            // with the current local time and not with the time of the login.
            var loginResult = _apiGate.LoginResult;
            return loginResult == null ? null : new UserSession(loginResult.SyncToken, loginResult.Nickname, DateTime.Now);
        }

        public Task<CurrentPlayStatusInfo> GetGamePlayStatusAsync(string appGroupCode) => _apiGate.GetGamePlayStatusAsync(appGroupCode);

        public Task<CurrentPlayTimeInfo> GetGamePlayTimeAsync(string appGroupCode) => _apiGate.GetGamePlayTimeAsync(appGroupCode);

        public Task<PurpleProfileInfoResponse> GetPurpleProfileAsync() => _apiGate.GetPurpleProfileAsync();

        public Task<ChatUnreadMessageCountResponse> GetChatUnreadMessageCountAsync() => _apiGate.GetChatUnreadMessageCountAsync();

        public async Task<IEnumerable<string>> GetReservedInstallationGamesAsync() => await _purpleConsoleApiService.GetReservedInstallationGamesAsync();

        public Task<ReservedInstallationGameInfo> GetReservedInstallationGameInfoAsync(string appGroupCode) => _purpleConsoleApiService.GetReservedInstallationGameInfoAsync(appGroupCode);

        public Task<bool> ReserveInstallationAsync(string appGroupCode) => _purpleConsoleApiService.ReserveInstallationAsync(appGroupCode);

        public Task SetReservedInstallationCompletedAsync(string appGroupCode) => _purpleConsoleApiService.SetReservedInstallationCompletedAsync(appGroupCode);

        public async Task<IEnumerable<PackageIdentifier>> GetUserGamePackagesAsync() => await _apiGate.GetUserGamePackagesAsync();

        /// <summary>
        /// Works like GetTokenOrEmptyAsync: a GateException is logged and gives an empty string,
        /// and any other exception propagates.
        /// </summary>
        public async Task<string> GetStoreExchangeTokenOrEmptyAsync(string gameClientId)
        {
            try
            {
                return await _apiGate.GetStoreExchangeTokenAsync(gameClientId);
            }
            catch (GateException e)
            {
                _logHandler.WriteError($"[{nameof(GetStoreExchangeTokenOrEmptyAsync)}] {e.Message}");
                return string.Empty;
            }
        }

        public Task<CoinBalanceInfo> GetCoinBalanceAsync(int currencyGroupId) => _apiGate.GetCoinBalanceAsync(currencyGroupId);

        /// <summary>
        /// Without an id the call asks for group 0, OwnCurrencyGroupId.
        /// </summary>
        public Task<CoinBalanceInfo> GetCoinBalanceAsync() => GetCoinBalanceAsync(OwnCurrencyGroupId);

        public void Dispose()
        {
            // A second Dispose returns at once, so the unsubscribing is not repeated.
            if (_disposed)
                return;

            // Mirrors the constructor's subscriptions, so the gates no longer reach this client
            // through its handlers.
            _apiGate.SessionKicked -= OnSessionKicked;
            _cliGate.SessionKicked -= OnSessionKicked;
            _apiGate.SessionExpired -= OnSessionExpired;
            _cliGate.SessionExpired -= OnSessionExpired;
            _apiGate.LoginCompleted -= OnLoginCompleted;
            _kicked = null;
            _mapPushMessageReceived = null;
            _signedOut = null;
            _loginCompleted = null;
            _playEnded = null;
            _disposed = true;
        }

        /// <summary>
        /// The handlers re-raise with this client as sender, so subscribers cannot tell which gate
        /// raised the event; an expiry's own EventArgs are replaced by EventArgs.Empty.
        /// </summary>
        private void OnSessionKicked(object sender, KickReason kickReason) => _kicked?.Invoke(this, kickReason);

        private void OnSessionExpired(object sender, EventArgs e) => _signedOut?.Invoke(this, EventArgs.Empty);

        private void OnLoginCompleted(object sender, LoginResult loginResult) => _loginCompleted?.Invoke(this, loginResult);
    }
}
