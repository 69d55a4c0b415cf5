using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Formula.Data.Models;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Services;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// The signed-in user, with the services that user needs.
    /// </summary>
    public interface IPurpleUser
    {
        /// <summary>
        /// 로그인 여부입니다.
        /// </summary>
        bool IsLogged { get; }

        /// <summary>
        /// 로그인 정보입니다.
        /// </summary>
        ZalvoMex.Models.UserInfo Info { get; }
        IGameCharacterDataService GameCharacterDataService { get; }
        ICloudUserService CloudUserService { get; }

        ITermsConsentService TermsConsentService { get; }
        IAuthenticateService AuthenticateService { get; }
        ZalvoMex.PolicyValidator.IPolicyValidationService PolicyValidationService { get; }
        ZalvoMex.PolicyValidator.IBillingService BillingService { get; }
        IBuildPermissionApiService BuildPermissionApiService { get; }

        Task<UserProfile> GetUserProfileAsync();
        /// <summary>
        /// The profile state is fetched for the given caller id.
        /// </summary>
        Task<UserProfileState> GetUserProfileStateAsync(string callUserId);
        /// <summary>
        /// 사용자 토큰을 취득합니다.
        /// </summary>
        /// <returns>사용자 토큰입니다.</returns>
        Task<string> GetTokenAsync(string appId);

        /// <summary>
        /// 게임스토어 토큰을 가져옵니다.
        /// </summary>
        /// <param name="gameClientId">클라이언트 아이디</param>
        /// <returns>게임스토어 토큰</returns>
        Task<string> GetStoreExchangeTokenAsync(string gameClientId);

        /// <summary>
        /// 특정 권한을 가지고 있는지를 반환합니다.
        /// </summary>
        /// <param name="appId">어플리케이션 아이디 </param>
        /// <param name="roles">권한 목록입니다.</param>
        /// <returns>특정 권한을 가지고 있으면 true. 그렇지 않으면 false.</returns>
        Task<bool> HasRoleAsync(string appId, params Formula.Data.Models.MyRoles[] roles);

        /// <summary>
        ///  로그아웃 합니다.
        /// </summary>
        Task SignOutAsync();

        /// <summary>
        /// 상태를 초기화 합니다.
        /// </summary>
        void Reset();

        /// <summary>
        /// Services the user was last present in.
        /// </summary>
        Task<IEnumerable<LastPresenceService>> GetLastPresenceServicesAsync();

        /// <summary>
        /// Push token for an app.
        /// </summary>
        Task<string> GetPushTokenAsync(string appId);

        /// <summary>
        /// 게임 실행에 필요한 보안 키를 갱신합니다.
        /// </summary>
        Task RefreshUpdateKeyAsync();

        /// <summary>
        /// 사용자가 특정 권한(Maintenance 권한)을 가지고 있는지를 반환합니다.
        /// </summary>
        /// <param name="maintenanceRoles">매개변수 비우면 Admin,GM,GA 권한조회 </param>
        Task<bool> GetHasMaintenanceRoleAsync(Formula.Data.Models.MyRoles[] maintenanceRoles = null);

        /// <summary>
        /// Lists the policies the user lacks for a build; the given types are skipped.
        /// </summary>
        Task<ZalvoMex.PolicyValidator.PolicyValidationResult> GetDeficientPolicyAsync(Formula.Data.Game.BuildId buildId, IEnumerable<Type> excludeTypes = null);
        Task<bool> GetIsCBTInternetCafeRoleAsync(string appId);
        Task<CurrentPlayStatusInfo> GetGamePlayStatusAsync(string appGroupCode);
        Task<Formula.Services.Platform.Data.Character.GameCharacterData> GetLastGameCharacterDataAsync(Formula.Data.Game.GameInfo gameInfo);
        Task<PurpleProfileInfoResponse> GetPurpleProfileAsync();
        Task<ChatUnreadMessageCountResponse> GetChatUnreadMessageCountAsync();
        Task<CurrentPlayTimeInfo> GetGamePlayTimeAsync(string appGroupCode);
        Task<bool> HasDgtRoleAsync(bool refresh = false);
        Task<IEnumerable<PackageIdentifier>> GetUserGamePackagesAsync();

        Task<CoinBalanceInfo> GetCoinBalanceAsync();
    }
}
