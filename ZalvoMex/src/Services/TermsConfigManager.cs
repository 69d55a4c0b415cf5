/*
 * Caches the platform's terms configurations by numeric id and refreshes them from the console
 * content service. Readers see a dictionary that each refresh or clear replaces whole, never
 * edited in place. Only one refresh runs at a time, and a refresh that overlaps a Clear discards
 * its result.
 */
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Contents;
using System;
using Formula.Services.Log.Handlers;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZalvoMex.Services.SignIn;

namespace ZalvoMex.Services
{
    /// <summary>
    /// 약관 설정을 관리하는 클래스입니다.
    /// </summary>
    public sealed class TermsConfigManager : ITermsConfigManager
    {
        private readonly object _updateLock;

        private readonly Lazy<IAppServiceContainer> _appServiceContainer;

        private readonly Lazy<ILogHandler> _logHandler;

        /// <summary>
        /// Replaced rather than changed in place; volatile so that readers see the latest
        /// dictionary reference.
        /// </summary>
        private volatile ConcurrentDictionary<long, TermsConfig> _termsConfigs;

        private volatile bool _isUpdating;

        /// <summary>
        /// Bumped by Clear and compared by a refresh before and after its request. Example: a
        /// refresh reads 4, then Clear makes it 5 during the await, so the fetched terms are
        /// dropped and the cache stays empty.
        /// </summary>
        private int _clearVersion;

        public TermsConfigManager(Lazy<IAppServiceContainer> appServiceContainer, Lazy<ILogHandler> logHandler)
        {
            _updateLock = new object();
            _appServiceContainer = appServiceContainer;
            _logHandler = logHandler;
            _termsConfigs = new ConcurrentDictionary<long, TermsConfig>();
        }

        public IReadOnlyCollection<TermsConfig> AllTermsConfigs => _termsConfigs.Values.ToArray();

        /// <summary>
        /// The cache is keyed by the numeric id the terms come with.
        /// </summary>
        public TermsConfig GetTermsConfig(string termsId) =>
            long.TryParse(termsId, out var id) && _termsConfigs.TryGetValue(id, out var termsConfig) ? termsConfig : null;

        public async Task<TermsConfig[]> GetTermsConfigsAsync(TermsType termsType)
        {
            // Only an empty cache triggers a refresh. If another refresh is already running, that
            // call returns at once and the filter below may still see an empty cache.
            if (_termsConfigs.IsEmpty)
                await UpdateConfigAsync();
            return _termsConfigs.Values.Where(x => x.TermsType == termsType).ToArray();
        }

        public async Task UpdateConfigAsync()
        {
            lock (_updateLock)
            {
                // A second caller returns at once without waiting for the refresh already running.
                if (_isUpdating)
                    return;
                _isUpdating = true;
            }

            try
            {
                var clearVersion = Volatile.Read(ref _clearVersion);
                var termsConfigs = await _appServiceContainer.Value.PurpleConsoleContentService.GetTermsInfoAsync();
                // ToDictionary throws on a duplicate id; the catch then logs the error and the old
                // cache stays.
                if (clearVersion == Volatile.Read(ref _clearVersion))
                    _termsConfigs = new ConcurrentDictionary<long, TermsConfig>(termsConfigs.ToDictionary(x => x.Id));
            }
            catch (Exception e)
            {
                _logHandler.Value.WriteError($"{nameof(UpdateConfigAsync)}: {e.Message}");
            }
            finally
            {
                // Reset in finally, so a failed request does not block later refreshes.
                _isUpdating = false;
            }
        }

        public void Clear()
        {
            Interlocked.Increment(ref _clearVersion);
            _termsConfigs = new ConcurrentDictionary<long, TermsConfig>();
        }
    }
}
