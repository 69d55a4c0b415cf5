/*
 * Platform client contract for a signed-in user. It exposes platform services as properties
 * (OAuth, characters, cloud user, terms consent, authentication, policy validation, billing,
 * console API and build permissions). It adds asynchronous calls for tokens, roles, profiles,
 * presence, play status and time, chat counts, reserved installations, game packages and coin
 * balances. Its events cover a kick with its reason, push messages, a need to sign in again,
 * session updates and ended play. It is disposable and reports IsLogged.
 */
using Formula.Services.Platform.Sts;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Login;
using Formula.Services.Platform.Data.PurpleConsole.Response;
using Formula.Services.Platform.Services;
using Formula.Services.Platform.Sts.Data;
using ZalvoMex.Models;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Services;
using ZalvoMex.Services.SignIn;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Formula.Data.Models;

namespace ZalvoMex.Services
{
    public interface INcClient : IDisposable
    {
        bool IsLogged { get; }

        INcIdOAuthService NcIdOAuthService { get; }

        IGameCharacterDataService GameCharacterDataService { get; }

        ICloudUserService CloudUserService { get; }

        ITermsConsentService TermsConsentService { get; }

        IAuthenticateService AuthenticateService { get; }

        IPolicyValidationService PolicyValidationService { get; }

        IBillingService BillingService { get; }

        IPurpleConsoleApiService PurpleConsoleApiService { get; }

        IBuildPermissionApiService BuildPermissionApiService { get; }

        Task<string> GetTokenOrEmptyAsync(string appId);

        /// <summary>
        /// params lets callers pass any number of roles, including none.
        /// </summary>
        Task<bool> HasRoleAsync(string appId, params MyRoles[] roles);

        /// <summary>
        /// Checks the user's maintenance roles, which belong to no one app.
        /// </summary>
        Task<bool> GetHasMaintenanceRoleAsync(MyRoles[] maintenanceRoles);

        Task<bool> HasDgtRoleAsync();

        event EventHandler<KickReason> SignInKicked;

        event EventHandler<MapPushMessageEventArgs> PushMessageReceived;

        event EventHandler NeedResignIn;

        event EventHandler<LoginResult> UserSessionUpdated;

        event EventHandler<NotifyPlayEndedEventArgs> NotifyPlayEnded;

        Task<UserProfile> GetUserProfileAsync();

        Task<UserProfileState> GetUserProfileStateAsync(string callUserId);

        Task<IEnumerable<LastPresenceService>> GetLastPresenceServicesAsync();

        Task<string> GetPushTokenAsync(string appId);

        Task RefreshUpdateKeyAsync();

        /// <summary>
        /// Apart from Dispose, the one method here that returns a value directly rather than a
        /// Task.
        /// </summary>
        UserSession GetApiGateUserSession();

        /// <summary>
        /// Play status and play time are looked up by app group code, as are the reserved
        /// installation calls below.
        /// </summary>
        Task<CurrentPlayStatusInfo> GetGamePlayStatusAsync(string appGroupCode);

        Task<CurrentPlayTimeInfo> GetGamePlayTimeAsync(string appGroupCode);

        Task<PurpleProfileInfoResponse> GetPurpleProfileAsync();

        Task<ChatUnreadMessageCountResponse> GetChatUnreadMessageCountAsync();

        Task<IEnumerable<string>> GetReservedInstallationGamesAsync();

        Task<ReservedInstallationGameInfo> GetReservedInstallationGameInfoAsync(string appGroupCode);

        Task<bool> ReserveInstallationAsync(string appGroupCode);

        Task SetReservedInstallationCompletedAsync(string appGroupCode);

        Task<IEnumerable<PackageIdentifier>> GetUserGamePackagesAsync();

        /// <summary>
        /// Takes a game client id, unlike the app id that GetTokenOrEmptyAsync takes.
        /// </summary>
        Task<string> GetStoreExchangeTokenOrEmptyAsync(string gameClientId);

        /// <summary>
        /// The currency group id picks the currency; the parameterless overload below takes none.
        /// </summary>
        Task<CoinBalanceInfo> GetCoinBalanceAsync(int currencyGroupId);

        /// <summary>
        /// Balance of the user's own coin, whose currency group the client knows.
        /// </summary>
        Task<CoinBalanceInfo> GetCoinBalanceAsync();
    }
}
