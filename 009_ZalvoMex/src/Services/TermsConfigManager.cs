using Formula.Services.Platform.Data.AppConfig;
using Formula.Services.Platform.Data.Contents;
using System;
using Formula.Services.Log.Handlers;
using System.Collections.Concurrent;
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
        /// Volatile so a swapped-in dictionary is seen by readers without taking the lock.
        /// </summary>
        private volatile ConcurrentDictionary<long, TermsConfig> _termsConfigs;

        /// <summary>
        /// Set while an update runs so overlapping updates are not started.
        /// </summary>
        private volatile bool _isUpdating;

        /// <summary>
        /// Compared before and after an update so an update that overlaps a clear does not bring
        /// back cleared entries.
        /// </summary>
        private int _clearVersion;
    }
}
