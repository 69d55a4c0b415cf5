using System;
using System.Reactive.Linq;
using Formula.Core.Diagnostics;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.AppConfig;
using Formula.Services.Platform.Data;
using JetBrains.Annotations;
using ZalvoMex.Common;
using ZalvoMex.PolicyValidator;
using Akavache;
using Formula.Services.Platform.Services;
using ZalvoMex.Services.Host.LifetimeService;
using System.Windows;
using System.Reactive.Subjects;

namespace ZalvoMex.Services
{
    /// <summary>
    /// How partner data uses the cache: not at all, cache first, or only when the request fails.
    /// </summary>
    public enum PartnersDataCachePolicy
    {
        Disabled, PreferCache, FallbackOnFailure,
    }

    /// <summary>
    /// 파트너사 데이터 캐시를 담당하고있는 클래스입니다.
    /// 메모리 캐시 전용 하위DB는 이곳에서만 사용됩니다.
    /// .
    /// </summary>
    public sealed class PartnersGameDataManager : IPartnersGameDataManager, IDisposable
    {
        private const string DatabaseNameFormat = "{0}.db";

        /// <summary>
        /// Cache keys: one entry for all games and one per game, keyed by its id through
        /// GameKeyFormat.
        /// </summary>
        private const string AllGameKey = "AllGame";

        private const string GameKeyFormat = "Game-{0}";

        /// <summary>
        /// Timestamp format for the last-updated value; a change makes values already stored
        /// unreadable under the new format.
        /// </summary>
        private const string LastUpdatedKeyFormat = "yyyy-MM-dd HH:mm:ssss";

        /// <summary>
        /// Marks that no status has been recorded yet for the all-games request.
        /// </summary>
        private const int StatusNotSet = -1;

        private readonly IPurpleConsoleApiService _consoleApiService;

        private readonly IBlobCache _blobCache;

        private readonly TimeSpan _cacheExpiration;

        private ILogHandler _logHandler;

        private int _allGameResponseStatus;

        /// <summary>
        /// Volatile so a dispose done on another thread is seen at once by pending cache callbacks.
        /// </summary>
        private volatile bool _isDisposed;
    }
}
