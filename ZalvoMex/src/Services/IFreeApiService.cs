/*
 * Disposable contract for asynchronous platform API calls covering internet cafés, app roles, user
 * features, waiting rooms and app configuration data, plus a role request run as a connection test
 * under a timeout. Besides Dispose, RenewApiHost is its only synchronous member.
 */
using Formula.Services.Platform.Data;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvoMex.Services
{
    public interface IFreeApiService : IDisposable
    {
        void RenewApiHost();

        Task<InternetCafeResult> GetInternetCafeAsync();

        Task<GetRolesResult> GetRolesAsync(string appId);

        Task WriteInstallToMapLogAsync();

        Task<ApiGateConnectionTestResult> TryGetRolesAsync(TimeSpan timeout);

        Task<IEnumerable<CompassUserFeatureResponse>> GetCompassUserFeaturesAsync(string userId);

        Task<WaitingRoomResult> GetWaitingRoomAsync(string appId, string waitingToken = null);

        /// <summary>
        /// The purple data of the app's configuration.
        /// </summary>
        Task<AppConfigPurpleDataResult> GetAppConfigPurpleDataAsync(string appId);
    }
}
