using System;
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Menu;
using ZalvoMex.Services.PurpleOn;

namespace ZalvoMex.Handlers
{
    public abstract class ArgumentHandlerBase
    {
        #region Fields

        private readonly Lazy<AppManager> _appManager;

        private readonly Lazy<IEntryFlowNavigator> _entryFlowNavigator;

        private readonly Lazy<IGameInfoManager> _gameInfoManager;

        private readonly Lazy<IGameRequestService> _gameRequestService;

        private readonly Lazy<INavigationViewContext> _navigationViewContext;

        private readonly Lazy<IPurpleOnService> _purpleOnService;

        private readonly Lazy<ISystemTrayService> _systemTrayService;

        #endregion

        protected ArgumentHandlerBase(Lazy<AppManager> appManager, Lazy<IEntryFlowNavigator> entryFlowNavigator, Lazy<IGameInfoManager> gameInfoManager,
                                      Lazy<IGameRequestService> gameRequestService, Lazy<INavigationViewContext> navigationViewContext,
                                      Lazy<IPurpleOnService> purpleOnService, Lazy<ISystemTrayService> systemTrayService)
        {
            _appManager = appManager;
            _entryFlowNavigator = entryFlowNavigator;
            _gameInfoManager = gameInfoManager;
            _gameRequestService = gameRequestService;
            _navigationViewContext = navigationViewContext;
            _purpleOnService = purpleOnService;
            _systemTrayService = systemTrayService;
        }

        /// <summary>
        /// Brings the launcher forward and takes it where the arguments point: the uninstall of a
        /// game, the store page of an app group (with its game detail), a game's shortcut (the game selected through the game requests), else (a
        /// game id the catalogue doesn't hold as well) the launcher's own; a push command names the menu it opens.
        /// </summary>
        public void HandleArguments(IExecutingOptions options)
        {
            _systemTrayService.Value?.Normalize();
            var entryFlowNavigator = _entryFlowNavigator.Value;
            EntryFlow entryFlow;
            var gameInfo = string.IsNullOrEmpty(options.GameId) ? null : _gameInfoManager.Value.GetGameInfoByGameId(options.GameId);
            if (!string.IsNullOrEmpty(options.UninstallGameId))
                entryFlow = entryFlowNavigator.ResolveUninstallEntryFlow(_gameInfoManager.Value.GetGameInfoByGameId(options.UninstallGameId));
            else if (!string.IsNullOrEmpty(options.AppGroupCode))
                entryFlow = entryFlowNavigator.ResolveStoreEntryFlow(options.AppGroupCode, options.GameDetail);
            else if (gameInfo != null)
            {
                _gameRequestService.Value.Request(new GameIdCheckRequest(gameInfo.GroupId, gameInfo));
                entryFlow = entryFlowNavigator.ResolveGameShortcutEntryFlow(gameInfo);
            }
            else
                entryFlow = entryFlowNavigator.ResolvePurpleShortcutEntryFlow();
            entryFlowNavigator.Navigate(entryFlow);

            if (!string.IsNullOrEmpty(options.PushCommand))
                _navigationViewContext.Value.SetCurrentMenu(options.PushCommand);
        }
    }
}
