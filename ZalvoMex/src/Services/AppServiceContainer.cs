/*
 * Holds the services built on the signed-in user's API gate and swaps them as one set. Update
 * first runs Cleanup, then sends logging through a MAP logger for the gate and builds each API
 * service, the game service, the partner game data manager and the mobile push handler on that
 * gate. Cleanup disposes the push handler and the data manager, sends logging back to the plain
 * handler and nulls every service. Between Cleanup and the next Update, each service property
 * returns null.
 */
namespace ZalvoMex.Services
{
    using System;

    using Formula.Core;
    using Formula.Services.Log.Handlers;
    using Formula.Services.Platform.Services;
    using Formula.View.Core;

    using ZalvoMex.Handlers;
    using ZalvoMex.Helpers;
    using ZalvoMex.Infrastructure;
    using ZalvoMex.Managers;

    using Splat;

    /// <summary>
    /// Builds the API services for the signed-in user; Update replaces them for a new gate and
    /// Cleanup drops them.
    /// </summary>
    public class AppServiceContainer : IAppServiceContainer
    {
        /// <summary>
        /// How long the partner game data stays in the user's cache; the code names none, this is the launcher's own choice.
        /// </summary>
        private static readonly TimeSpan PartnersDataCacheExpiration = TimeSpan.FromDays(1);

        private readonly ILogHandler _logHandler;

        private readonly IActivationProcessor<ILogHandler> _logHandlerProcessor;

        private readonly IMapLoggerFactory _mapLoggerFactory;

        private readonly IMobilePushFactory _mobilePushFactory;

        private ApiGate _apiGate;

        private IPurpleOnApiService _purpleOnApiService;

        private IMobilePushHandler _mobilePushHandler;

        private IPurpleWorksApiService _purpleWorksApiService;

        private IPurpleConsoleContentService _purpleConsoleContentService;

        private IPartnersGameDataManager _partnersGameDataManager;

        public AppServiceContainer(ILogHandler logHandler, IActivationProcessor<ILogHandler> logHandlerProcessor, IMapLoggerFactory mapLoggerFactory, IMobilePushFactory mobilePushFactory)
        {
            _logHandler = logHandler;
            _logHandlerProcessor = logHandlerProcessor;
            _mapLoggerFactory = mapLoggerFactory;
            _mobilePushFactory = mobilePushFactory;
        }

        public IPurpleOnApiService PurpleOnApiService => _purpleOnApiService;

        public IMobilePushHandler MobilePushHandler => _mobilePushHandler;

        public IPurpleWorksApiService PurpleWorksApiService => _purpleWorksApiService;

        public IPurpleConsoleContentService PurpleConsoleContentService => _purpleConsoleContentService;

        public IPartnersGameDataManager PartnersGameDataManager => _partnersGameDataManager;

        /// <summary>
        /// The services of the user of the gate: the MAP log goes through it, and the user's push starts.
        /// </summary>
        public void Update(ApiGate apiGate, string userGuid)
        {
            // Cleanup runs first so the previous user's push handler and partner data manager are
            // disposed before they are replaced.
            Cleanup();
            _apiGate = apiGate;
            // Log output goes through the MAP logger made for this gate until Cleanup reactivates
            // the plain handler.
            _logHandlerProcessor.Activate(_mapLoggerFactory.Create(apiGate));
            _purpleOnApiService = new PurpleOnApiService(apiGate);
            _purpleWorksApiService = new PurpleWorksApiService(apiGate);
            _purpleConsoleContentService = new PurpleConsoleContentService(apiGate);
            // The game info manager is resolved from the locator on the first Update, not at
            // construction.
            _gameService = new GameService(apiGate, _lazyGameInfoManager.Value, _purpleConsoleContentService, _logHandler);
            // The partner data is cached under the app's root path for this user's guid and
            // expires after one day.
            _partnersGameDataManager = new PartnersGameDataManager(new PurpleConsoleApiService(apiGate), PurpleDirectoryHelper.RootPath, userGuid,
                                                                   PartnersDataCacheExpiration, _logHandler);
            _mobilePushHandler = _mobilePushFactory.Create(new MobilePushApiService(apiGate));
            // Not awaited, so Update returns while the handler starts; a failure while starting is
            // not seen here.
            _mobilePushHandler.StartAsync();
        }

        public void Cleanup()
        {
            // The null-conditional calls let Cleanup run before any Update and run twice in a row.
            _mobilePushHandler?.Dispose();
            _partnersGameDataManager?.Dispose();
            _logHandlerProcessor.Activate(_logHandler);
            _apiGate = null;
            _purpleOnApiService = null;
            _mobilePushHandler = null;
            _purpleWorksApiService = null;
            _purpleConsoleContentService = null;
            _partnersGameDataManager = null;
            _gameService = null;
        }

        #region The user's games and the log, which MyGameService reads

        /// <summary>
        /// Resolved on first access, so the container can be built before the game info manager is
        /// registered.
        /// </summary>
        private readonly Lazy<IGameInfoManager> _lazyGameInfoManager = new Lazy<IGameInfoManager>(() => Locator.Current.GetService<IGameInfoManager>());

        private IGameService _gameService;

        public IGameService GameService => _gameService;

        public ILogHandler LogHandler => _logHandler;

        #endregion
    }
}
