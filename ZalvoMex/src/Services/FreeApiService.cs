/*
 * Sends platform API calls through one shared ApiGate that is created on first use on a
 * thread-pool task. Every call awaits the same creation task, taken under a lock, so concurrent
 * first calls make only one gate. RenewApiHost drops the task so the next call makes a new gate.
 * Dispose marks the service and disposes the current gate, after which calls throw
 * ObjectDisposedException.
 */
namespace ZalvoMex.Services
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Formula.Core.Extensions;
    using Formula.Data.Game;
    using Formula.Domain;
    using Formula.Services.Platform.Data;
    using Formula.Services.Platform.Exceptions;
    using Formula.Services.Platform.Services;
    using Formula.Core;

    using ZalvoMex.Helpers;
    using ZalvoMex.Infrastructure;
    using ZalvoMex.Common.Shared;

    public class FreeApiService : IFreeApiService, IDisposable
    {
        private readonly object _gateLock = new object();

        private readonly IGateFactory _gateFactory;

        private readonly IMapLoggerFactory _mapLoggerFactory;

        /// <summary>
        /// Written by the creation task on the thread pool and read by Dispose; volatile so that
        /// write is seen there.
        /// </summary>
        private volatile ApiGate _sharedApiGate;

        private volatile Task _gateInitTask;

        private CompanyCode _currentCompany;

        private bool _disposed;

        public FreeApiService(IGateFactory gateFactory, IMapLoggerFactory mapLoggerFactory)
        {
            _gateFactory = gateFactory;
            _mapLoggerFactory = mapLoggerFactory;
        }

        /// <summary>
        /// The next call makes a new gate, on the host the configuration names then.
        /// </summary>
        public void RenewApiHost()
        {
            // Uses the same lock as GetGateAsync, so a caller there takes either the old task or
            // none.
            lock (_gateLock)
            {
                _sharedApiGate = null;
                _gateInitTask = null;
            }
        }

        /// <summary>
        /// The first await gets the gate and the second gets the call's result.
        /// </summary>
        public async Task<InternetCafeResult> GetInternetCafeAsync() => await (await GetGateAsync()).GetInternetCafeAsync();

        public async Task<GetRolesResult> GetRolesAsync(string appId) => await (await GetGateAsync()).GetRolesAsync(appId);

        public async Task WriteInstallToMapLogAsync() => await (await GetGateAsync()).WriteMapLogAsync(new { name = "Install", version = VersionHelper.Version });

        /// <summary>
        /// A failed probe goes to the MAP log too.
        /// </summary>
        public async Task<ApiGateConnectionTestResult> TryGetRolesAsync(TimeSpan timeout)
        {
            // Outside the try, so a failure to create the gate propagates instead of becoming a
            // failed result.
            var gate = await GetGateAsync();
            try
            {
                await gate.GetRolesAsync(null).WithTimeout(timeout);
                return new ApiGateConnectionTestResult(true, false, null, null);
            }
            catch (Exception e)
            {
                _mapLoggerFactory.Create(gate).WriteError($"[{nameof(TryGetRolesAsync)}] {e.Message}");
                // Timed out is set only for a TaskCanceledException, and the error context only
                // for a GateException; otherwise it is null.
                return new ApiGateConnectionTestResult(false, e is TaskCanceledException, (e as GateException)?.ErrorContext, e);
            }
        }

        public async Task<IEnumerable<CompassUserFeatureResponse>> GetCompassUserFeaturesAsync(string userId) => await (await GetGateAsync()).GetCompassUserFeaturesAsync(userId);

        /// <summary>
        /// An error of the platform comes back in the result, with its code and message.
        /// </summary>
        public async Task<WaitingRoomResult> GetWaitingRoomAsync(string appId, string waitingToken = null)
        {
            try
            {
                return await (await GetGateAsync()).GetWaitingRoomAsync<WaitingRoomResult>(appId, new WaitingRoomRequest(waitingToken));
            }
            catch (GateException e)
            {
                // Only gate errors become a result; other exceptions propagate.
                return new WaitingRoomResult(e.ErrorContext.Code, e.ErrorContext.Message, null);
            }
        }

        public async Task<AppConfigPurpleDataResult> GetAppConfigPurpleDataAsync(string appId) => await (await GetGateAsync()).GetAppConfigPurpleDataAsync(appId);

        public void Dispose()
        {
            _disposed = true;
            _sharedApiGate?.Dispose();
        }

        private async Task<ApiGate> GetGateAsync()
        {
            if (_disposed)
                throw new ObjectDisposedException(nameof(FreeApiService));

            Task<ApiGate> gateInitTask;
            lock (_gateLock)
                gateInitTask = (Task<ApiGate>)(_gateInitTask ?? (_gateInitTask = Task.Run(() => _sharedApiGate = _gateFactory.CreateApiGate())));
            return await gateInitTask;
        }
    }
}
