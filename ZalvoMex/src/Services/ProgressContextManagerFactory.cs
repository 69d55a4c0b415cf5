/*
 * Hands out one shared progress context manager, built on the first Create, and registers it with
 * the manager reload handler so that a reload calls its RemoveAll.
 */
using System;
using Formula.Services.Log.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Services.Game;

namespace ZalvoMex.Services
{
    public class ProgressContextManagerFactory
    {
        /// <summary>
        /// Lazy, so the reload handler is resolved only when the first Create registers the
        /// manager.
        /// </summary>
        private readonly Lazy<IManagerReloadHandler> _lazyManagerReloadHandler;
        private readonly Lazy<IGameContentsController> _lazyGameContentsController;
        private ProgressContextManager _progressContextManager;

        public ProgressContextManagerFactory(Lazy<IManagerReloadHandler> lazyManagerReloadHandler, Lazy<IGameContentsController> lazyGameContentsController)
        {
            _lazyManagerReloadHandler = lazyManagerReloadHandler;
            _lazyGameContentsController = lazyGameContentsController;
        }

        /// <summary>
        /// The one manager, made on first call; a reload of the managers drops its contexts.
        /// </summary>
        public ProgressContextManager Create(Lazy<IGameInfoManager> lazyGameInfoManager, Lazy<ILogHandler> lazyLogHandler)
        {
            // Only the first call's arguments are used; later calls return the same manager
            // whatever game info manager and log handler they pass, and add no second initializer.
            if (_progressContextManager == null)
            {
                _progressContextManager = new ProgressContextManager(_lazyGameContentsController, lazyGameInfoManager, lazyLogHandler);
                _lazyManagerReloadHandler.Value.Add(new ManagerInitializer<ProgressContextManager>(_progressContextManager, manager => manager.RemoveAll()));
            }

            return _progressContextManager;
        }
    }
}
