/*
 * Base of a signed-in user: it keeps the user's info and platform client, exposes the client's
 * services and forwards most queries to the client. The constructor attaches the derived class's
 * OnUserSessionUpdated to the client's session updates, so a subclass handles renewed sessions
 * there. The DGT role is the only answer cached here, and it stays cached until Reset or a
 * refresh.
 */
using System;
using System.Collections.Generic;
using Formula.Data.Game;
using Formula.Data.Models;
using Formula.Services.Platform.Data.Character;
using Formula.Services.Platform.Data.Login;
using Formula.Services.Platform.Services;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Models;
using System.Threading.Tasks;
using Formula.Services.Platform.Data;
using ZalvoMex.Services.WebService;

namespace ZalvoMex.Services.SignIn
{
    public abstract class PurpleUserBase : IPurpleUser
    {
        public abstract Task<IEnumerable<LastPresenceService>> GetLastPresenceServicesAsync();

        public abstract Task<string> GetPushTokenAsync(string appId);

        public abstract Task RefreshUpdateKeyAsync();

        /// <summary>
        /// Called for each UserSessionUpdated event of the client; the constructor subscribes it,
        /// and nothing here removes the subscription.
        /// </summary>
        protected abstract void OnUserSessionUpdated(object sender, LoginResult e);

        /// <summary>
        /// Cached DGT role: null until it is looked up, and cleared again by Reset.
        /// </summary>
        private bool? _hasDgtRole;
        private INcClient _ncClient;
        private UserInfo _userInfo;

        /// <summary>
        /// The user's services come from the signed-in client, whose session updates reach
        /// OnUserSessionUpdated.
        /// </summary>
        protected PurpleUserBase(INcClient ncClient, UserInfo userInfo)
        {
            _ncClient = ncClient;
            _userInfo = userInfo;
            // Subscribing here gives each derived user the session updates without wiring its own
            // handler.
            _ncClient.UserSessionUpdated += OnUserSessionUpdated;
        }

        /// <summary>
        /// The user's signed-in client.
        /// </summary>
        public INcClient NcClient => _ncClient;

        public bool IsLogged => _ncClient.IsLogged;

        public UserInfo Info => _userInfo;

        public IGameCharacterDataService GameCharacterDataService => _ncClient.GameCharacterDataService;

        public ICloudUserService CloudUserService => _ncClient.CloudUserService;

        public ITermsConsentService TermsConsentService => _ncClient.TermsConsentService;

        public IAuthenticateService AuthenticateService => _ncClient.AuthenticateService;

        public IPolicyValidationService PolicyValidationService => _ncClient.PolicyValidationService;

        public IBillingService BillingService => _ncClient.BillingService;

        public IBuildPermissionApiService BuildPermissionApiService => _ncClient.BuildPermissionApiService;

        public Task<UserProfile> GetUserProfileAsync() => _ncClient.GetUserProfileAsync();

        public Task<UserProfileState> GetUserProfileStateAsync(string callUserId) => _ncClient.GetUserProfileStateAsync(callUserId);

        public Task<string> GetTokenAsync(string appId) => _ncClient.GetTokenOrEmptyAsync(appId);

        public Task<string> GetStoreExchangeTokenAsync(string gameClientId) => _ncClient.GetStoreExchangeTokenOrEmptyAsync(gameClientId);

        public Task<bool> HasRoleAsync(string appId, params MyRoles[] roles) => _ncClient.HasRoleAsync(appId, roles);

        /// <summary>
        /// Virtual so that MainUser can delete its saved session before this sign-out runs.
        /// </summary>
        public virtual Task SignOutAsync() => AuthenticateService.SignOutAsync();

        /// <summary>
        /// Forgets the cached role and resets the authentication state.
        /// </summary>
        public void Reset()
        {
            // With the cache cleared, the next HasDgtRoleAsync asks the client again.
            _hasDgtRole = null;
            AuthenticateService.Reset();
        }

        /// <summary>
        /// Without roles, Admin, GM and GA are looked up.
        /// </summary>
        public Task<bool> GetHasMaintenanceRoleAsync(MyRoles[] maintenanceRoles = null) =>
            _ncClient.GetHasMaintenanceRoleAsync(maintenanceRoles ?? new[] { MyRoles.Admin, MyRoles.GM, MyRoles.GA });

        /// <summary>
        /// Checks the policies for this user's info and the build; excludeTypes may be left null.
        /// </summary>
        public Task<PolicyValidationResult> GetDeficientPolicyAsync(BuildId buildId, IEnumerable<Type> excludeTypes = null) =>
            PolicyValidationService.GetDeficientPolicyAsync(_userInfo, buildId, excludeTypes);

        /// <summary>
        /// Same as HasRoleAsync with the single CBTInternetCafe role.
        /// </summary>
        public Task<bool> GetIsCBTInternetCafeRoleAsync(string appId) => HasRoleAsync(appId, MyRoles.CBTInternetCafe);

        public Task<CurrentPlayStatusInfo> GetGamePlayStatusAsync(string appGroupCode) => _ncClient.GetGamePlayStatusAsync(appGroupCode);

        public Task<GameCharacterData> GetLastGameCharacterDataAsync(GameInfo gameInfo) => GameCharacterDataService.GetLastGameCharacterDataAsync(gameInfo);

        public Task<PurpleProfileInfoResponse> GetPurpleProfileAsync() => _ncClient.GetPurpleProfileAsync();

        public Task<ChatUnreadMessageCountResponse> GetChatUnreadMessageCountAsync() => _ncClient.GetChatUnreadMessageCountAsync();

        public Task<CurrentPlayTimeInfo> GetGamePlayTimeAsync(string appGroupCode) => _ncClient.GetGamePlayTimeAsync(appGroupCode);

        /// <summary>
        /// The role is looked up once and then cached until a refresh is asked for.
        /// </summary>
        public async Task<bool> HasDgtRoleAsync(bool refresh = false)
        {
            // Example: the first call (cache null) and any call with refresh set to true query the
            // client; later calls return the stored value without a call.
            if (refresh || _hasDgtRole == null)
            {
                _hasDgtRole = await _ncClient.HasDgtRoleAsync();
            }

            // Never null at this point, because the branch above fills it whenever it was null.
            return _hasDgtRole.Value;
        }

        public Task<IEnumerable<PackageIdentifier>> GetUserGamePackagesAsync() => _ncClient.GetUserGamePackagesAsync();

        public Task<CoinBalanceInfo> GetCoinBalanceAsync() => _ncClient.GetCoinBalanceAsync();
    }
}
