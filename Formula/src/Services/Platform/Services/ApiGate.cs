using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Formula.Core.Handlers;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Character;
using Formula.Services.Platform.Data.Login;
using Formula.Services.Platform.Data.PurpleConsole.KeySets;
using Formula.Services.Platform.Data.PurpleConsole.Response;

namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Gate to the platform API.
    /// </summary>
    public class ApiGate : PlatformGateBase
    {
        private const string SignIn = "/api/v1/login";
        private const string SessionSignIn = "/api/v1/login/session";
        private const string SignOut = "/api/v1/logout";
        private const string Session = "/api/v1/session";
        private const string Token = "/api/v1/token?appId={0}";
        private const string Roles = "/api/v1/roles?appId={0}";
        private const string Profile = "/api/v1/profile";
        private const string ProfileState = "/api/v1/profile/state?callUserId={0}";
        private const string LastPresences = "/api/v1/presences";
        private const string PushToken = "/api/v1/push-token?appId={0}";
        private const string UpdateKey = "/api/v1/update-key";
        private const string PlayStatus = "/api/v1/play/status?appGroupCode={0}";
        private const string PlayTime = "/api/v1/play/time?appGroupCode={0}";
        private const string PurpleProfile = "/api/v1/purple-profile";
        private const string ChatUnreadCount = "/api/v1/chat/unread-count";
        private const string UserGamePackages = "/api/v1/packages";
        private const string StoreExchangeToken = "/api/v1/store-token?gameClientId={0}";
        private const string CoinBalance = "/api/v1/coins?currencyGroupId={0}";
        private const string LastGameCharacter = "/api/v1/characters/last?appGroupCode={0}";
        private const string Playable = "/api/v1/billing/playable?appGroupCode={0}";
        private const string Subscribed = "/api/v1/billing/subscribed?appGroupCode={0}";
        private const string GradeAccess = "/api/v1/billing/grade-access?appGroupCode={0}&gradeKey={1}";
        private const string MultiCharge = "/api/v1/billing/multi-charge?appGroupCode={0}";
        private const string SetMultiCharge = "/api/v1/billing/multi-charge";
        private const string PlayAllowed = "/api/v1/policy/allowed?appGroupCode={0}";
        private const string Purchased = "/api/v1/purchases/{0}";
        private const string PurchasedGames = "/api/v1/purchases";
        private const string GamePackage = "/api/v1/packages/{0}";
        private const string TermsConsents = "/api/v1/terms/consents?appGroupCode={0}";
        private const string UpdateTermsConsents = "/api/v1/terms/consents";
        private const string Games = "/api/v1/games?country={0}&language={1}";
        private const string Game = "/api/v1/games/{0}?country={1}&language={2}";
        private const string BuildState = "/api/v1/builds/{0}/state?country={1}&language={2}";
        private const string BuildTooltip = "/api/v1/builds/{0}/tooltip?country={1}&language={2}";
        private const string Reservations = "/api/v1/reservations";
        private const string Reservation = "/api/v1/reservations/{0}";
        private const string ReservationCompleted = "/api/v1/reservations/{0}/completed";
        private const string UpdateSignedUrl = "/api/v1/games/{0}/update-signed-url";
        private const string InternetCafe = "/api/v1/internet-cafe";
        private const string CompassFeatures = "/api/v1/compass/features?userId={0}";
        private const string MapLog = "/api/v1/map-log";
        private const string WaitingRoom = "/api/v1/waiting-room?appId={0}";

        /// <param name="baseUri">Host of the API gate.</param>
        public ApiGate(string baseUri, ICorePropertyHandler corePropertyHandler = null) : base(baseUri, corePropertyHandler)
        {
        }

        #region Session

        public Task<LoginResult> SignInAsync(string token, bool staySignedIn) =>
            SignInAsync(SignIn, new { token, staySignedIn });

        /// <summary>
        /// Signs in again with the sync token of a saved session; an expired one answers with the session-expired error.
        /// </summary>
        public Task<LoginResult> SignInAsync(string userId, string syncToken) =>
            SignInAsync(SessionSignIn, new { userId, syncToken });

        public Task SignOutAsync() => SignOutAsync(SignOut);

        /// <summary>
        /// The session poll: an expired or kicked session answers with its error, which raises the gate's event.
        /// </summary>
        public Task<LoginResult> CheckSessionAsync() => GetAsync<LoginResult>(Session);

        /// <summary>
        /// A one-time token of the signed-in user for the app; without an app, for a sign-in to the other gate.
        /// </summary>
        public Task<string> GetTokenAsync(string appId = null) => GetValueAsync<string>(Format(Token, appId));

        #endregion

        #region User

        /// <summary>
        /// Without an app, the roles the user holds outside any app (maintenance roles).
        /// </summary>
        public Task<GetRolesResult> GetRolesAsync(string appId = null) => GetAsync<GetRolesResult>(Format(Roles, appId));

        public Task<UserProfile> GetUserProfileAsync() => GetAsync<UserProfile>(Profile);

        public Task<UserProfileState> GetUserProfileStateAsync(string callUserId) => GetValueAsync<UserProfileState>(Format(ProfileState, callUserId));

        public Task<LastPresenceService[]> GetLastPresenceServicesAsync() => GetAsync<LastPresenceService[]>(LastPresences);

        public Task<string> GetPushTokenAsync(string appId) => GetValueAsync<string>(Format(PushToken, appId));

        public Task<string> GetUpdateKeyAsync() => GetValueAsync<string>(UpdateKey);

        public Task<CurrentPlayStatusInfo> GetGamePlayStatusAsync(string appGroupCode) => GetAsync<CurrentPlayStatusInfo>(Format(PlayStatus, appGroupCode));

        public Task<CurrentPlayTimeInfo> GetGamePlayTimeAsync(string appGroupCode) => GetAsync<CurrentPlayTimeInfo>(Format(PlayTime, appGroupCode));

        public Task<PurpleProfileInfoResponse> GetPurpleProfileAsync() => GetAsync<PurpleProfileInfoResponse>(PurpleProfile);

        public Task<ChatUnreadMessageCountResponse> GetChatUnreadMessageCountAsync() => GetAsync<ChatUnreadMessageCountResponse>(ChatUnreadCount);

        public Task<PackageIdentifier[]> GetUserGamePackagesAsync() => GetAsync<PackageIdentifier[]>(UserGamePackages);

        public Task<string> GetStoreExchangeTokenAsync(string gameClientId) => GetValueAsync<string>(Format(StoreExchangeToken, gameClientId));

        public Task<CoinBalanceInfo> GetCoinBalanceAsync(int currencyGroupId) => GetAsync<CoinBalanceInfo>(Format(CoinBalance, currencyGroupId.ToString()));

        public Task<GameCharacterData> GetLastGameCharacterAsync(string appGroupCode) => GetAsync<GameCharacterData>(Format(LastGameCharacter, appGroupCode));

        #endregion

        #region Billing, policy, purchase, terms

        public Task<bool> IsPlayableAsync(string appGroupCode) => GetValueAsync<bool>(Format(Playable, appGroupCode));

        public Task<bool> IsGameSubscribedAsync(string appGroupCode) => GetValueAsync<bool>(Format(Subscribed, appGroupCode));

        public Task<bool> HasGradeAccessAsync(string appGroupCode, string gradeKey) => GetValueAsync<bool>(Format(GradeAccess, appGroupCode, gradeKey));

        public Task<InternetCafeMultiChargeInfo> GetInternetCafeMultiChargeInfoAsync(string appGroupCode) =>
            GetAsync<InternetCafeMultiChargeInfo>(Format(MultiCharge, appGroupCode));

        public async Task<bool> SetInternetCafeMultiChargeAsync(bool isCharge) =>
            (await PostAsync<ValueResult<bool>>(SetMultiCharge, new { isCharge }).ConfigureAwait(false)).Value;

        /// <summary>
        /// Whether the platform's policy lets the user play the app group.
        /// </summary>
        public Task<bool> IsPlayAllowedAsync(string appGroupCode) => GetValueAsync<bool>(Format(PlayAllowed, appGroupCode));

        public Task<bool> GetIsPurchaseAsync(string gameId) => GetValueAsync<bool>(Format(Purchased, gameId));

        /// <summary>
        /// Ids of the games the user has bought.
        /// </summary>
        public Task<string[]> GetPurchasedGameIdsAsync() => GetAsync<string[]>(PurchasedGames);

        public Task<UserGamePackageInfo> GetGamePackageInfoAsync(string appGroupCode) => GetAsync<UserGamePackageInfo>(Format(GamePackage, appGroupCode));

        /// <summary>
        /// Ids of the terms of the app group the user has consented to.
        /// </summary>
        public Task<string[]> GetConsentedTermsAsync(string appGroupCode) => GetAsync<string[]>(Format(TermsConsents, appGroupCode));

        public async Task<bool> UpdateConsentAsync(string appGroupCode, IEnumerable<string> termsIds) =>
            (await PostAsync<ValueResult<bool>>(UpdateTermsConsents, new { appGroupCode, termsIds }).ConfigureAwait(false)).Value;

        #endregion

        #region Games and reservations

        public Task<GameResponse[]> GetGamesAsync(string country, string language) => GetAsync<GameResponse[]>(Format(Games, country, language));

        public Task<GameResponse> GetGameAsync(string gameCode, string country, string language) => GetAsync<GameResponse>(Format(Game, gameCode, country, language));

        public Task<GameBuildStateOperator> GetBuildStateAsync(string buildId, string country, string language) =>
            GetAsync<GameBuildStateOperator>(Format(BuildState, buildId, country, language));

        public Task<GameBuildTooltipOperator> GetBuildTooltipAsync(string buildId, string country, string language) =>
            GetAsync<GameBuildTooltipOperator>(Format(BuildTooltip, buildId, country, language));

        /// <summary>
        /// App group codes of the games the user reserved for installation.
        /// </summary>
        public Task<string[]> GetReservedInstallationGamesAsync() => GetAsync<string[]>(Reservations);

        public Task<ReservedInstallationGameInfo> GetReservedInstallationGameInfoAsync(string appGroupCode) =>
            GetAsync<ReservedInstallationGameInfo>(Format(Reservation, appGroupCode));

        public async Task<bool> ReserveInstallationAsync(string appGroupCode) =>
            (await PostAsync<ValueResult<bool>>(Format(Reservation, appGroupCode)).ConfigureAwait(false)).Value;

        public Task SetReservedInstallationCompletedAsync(string appGroupCode) => PostAsync<object>(Format(ReservationCompleted, appGroupCode));

        /// <summary>
        /// A signed address of the game's update files, for a game the user may download.
        /// </summary>
        public Task<string> GetUpdateSignedUrlAsync(string gameId) => GetValueAsync<string>(Format(UpdateSignedUrl, gameId));

        #endregion

        #region Without a session

        public Task<InternetCafeResult> GetInternetCafeAsync() => GetAsync<InternetCafeResult>(InternetCafe);

        public Task<CompassUserFeatureResponse[]> GetCompassUserFeaturesAsync(string userId) =>
            GetAsync<CompassUserFeatureResponse[]>(Format(CompassFeatures, userId));

        public Task WriteMapLogAsync(object log) => PostAsync<object>(MapLog, log);

        /// <summary>
        /// The user's place in the app's waiting room; the request carries the ticket of an earlier answer.
        /// </summary>
        public Task<T> GetWaitingRoomAsync<T>(string appId, object request) => PostAsync<T>(Format(WaitingRoom, appId), request);

        /// <summary>
        /// Gets content at a path its caller writes, in the language given, within the timeout.
        /// </summary>
        public Task<T> GetContentAsync<T>(string pathAndQuery, string acceptLanguage, TimeSpan timeout) =>
            GetAsync<T>(pathAndQuery, request => {
                request.AddHeader("Accept-Language", acceptLanguage);
                request.Timeout = (int)timeout.TotalMilliseconds;
            });

        #endregion

        #region The user's games in testing and the order of the user's games

        private const string TestingGames = "/api/v1/testing-games";
        private const string GameOrders = "/api/v1/game-orders";

        /// <summary>
        /// Ids of the games the user applied to test.
        /// </summary>
        public Task<string[]> GetTestingGameIdsAsync() => GetAsync<string[]>(TestingGames);

        /// <summary>
        /// App group codes of the user's games, in the order the user set.
        /// </summary>
        public Task<string[]> GetGameOrdersAsync() => GetAsync<string[]>(GameOrders);

        public async Task<bool> UpdateGameOrdersAsync(IEnumerable<string> appGroupCodes) =>
            (await PostAsync<ValueResult<bool>>(GameOrders, new { appGroupCodes }).ConfigureAwait(false)).Value;

        #endregion

        private async Task<T> GetValueAsync<T>(string path) => (await GetAsync<ValueResult<T>>(path).ConfigureAwait(false)).Value;

        private static string Format(string path, params string[] values) =>
            string.Format(path, Array.ConvertAll(values, x => Uri.EscapeDataString(x ?? string.Empty)));

        #region Play time, opening date and minimum age, for the policy check before play

        private const string PlayTimeAllowed = "/api/v1/policy/play-time?appGroupCode={0}";
        private const string OpenDate = "/api/v1/policy/open-date?appGroupCode={0}";
        private const string MinimumAge = "/api/v1/policy/minimum-age?appGroupCode={0}";

        /// <summary>
        /// Whether the user's play-time limits let the user play the app group now.
        /// </summary>
        public Task<bool> IsPlayTimeAllowedAsync(string appGroupCode) => GetValueAsync<bool>(Format(PlayTimeAllowed, appGroupCode));

        /// <summary>
        /// When the app group opens to players; null when it names no date.
        /// </summary>
        public Task<DateTime?> GetOpenDateAsync(string appGroupCode) => GetValueAsync<DateTime?>(Format(OpenDate, appGroupCode));

        /// <summary>
        /// The age the policy asks of the app group's players; 0 when it asks none.
        /// </summary>
        public Task<int> GetMinimumAgeAsync(string appGroupCode) => GetValueAsync<int>(Format(MinimumAge, appGroupCode));

        #endregion

        #region Boards, shops and the chat bot

        private const string BoardArticles = "/api/v1/boards/{0}/{1}/articles?locale={2}";
        private const string DisplayGoods = "/api/v1/shops/goods?shopCodes={0}";

        /// <summary>
        /// The recent posts of the service's board in the locale, newest first; the options go along as query values.
        /// </summary>
        public Task<BoardArticle[]> GetBoardArticlesAsync(string serviceAlias, string boardAlias, string locale, IEnumerable<KeyValuePair<string, string>> options)
        {
            var path = Format(BoardArticles, serviceAlias, boardAlias, locale);
            foreach (var option in options)
                path += "&" + Uri.EscapeDataString(option.Key) + "=" + Uri.EscapeDataString(option.Value);
            return GetAsync<BoardArticle[]>(path);
        }

        public Task<GoodsInfo[]> GetDisplayGoodsAsync(IEnumerable<string> shopCodes) => GetAsync<GoodsInfo[]>(Format(DisplayGoods, string.Join(",", shopCodes)));

        private const string ChatBotUnreadCount = "/api/v1/chatbot/unread-count";

        /// <summary>
        /// The messages of the customer center's chat bot that the user has not read.
        /// </summary>
        public Task<ChatUnreadMessageCountResponse> GetChatBotUnreadMessageCountAsync() => GetAsync<ChatUnreadMessageCountResponse>(ChatBotUnreadCount);

        #endregion

        #region The accounts Purple On shows, kept on the server

        private const string PurpleOnAccounts = "/api/v1/purple-on/accounts";

        public Task SyncPurpleOnAccountsAsync(Formula.Agents.PurpleOn.Models.MultiAccountsResult accounts) => PostAsync<object>(PurpleOnAccounts, accounts);

        #endregion

        #region The purple data of an app's configuration (maintenance, the launcher's switch version), without a session

        private const string AppConfigPurpleData = "/api/v1/app-config/purple?appId={0}";

        public Task<AppConfigPurpleDataResult> GetAppConfigPurpleDataAsync(string appId) => GetAsync<AppConfigPurpleDataResult>(Format(AppConfigPurpleData, appId));

        #endregion
    }
}
