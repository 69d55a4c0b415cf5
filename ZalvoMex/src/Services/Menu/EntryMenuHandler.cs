using ZalvoMex.Models;
using Formula.Data.Menu;
using ZalvoMex.Managers;
using Formula.Core.IoC;
using ZalvoMex.Infrastructure;
using ZalvoMex.Services.Game;

namespace ZalvoMex.Services.Menu
{
    /// <summary>
    /// Builds and applies the entry menu from the resolved entry flow.
    /// </summary>
    public class EntryMenuHandler : IEntryMenuHandler
    {
        private readonly IEntryFlowNavigator _entryFlowNavigator;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly INavigationViewContext _navigationViewContext;
        private readonly IGameRequestService _gameRequestService;

        /// <summary>
        /// Set by SetEntryMenu, applied by ApplyEntryMenu and reset by Clear.
        /// </summary>
        private EntryFlow _entryFlow;

        /// <summary>
        /// The menu that the start's push names, applied after the entry flow.
        /// </summary>
        private string _pushCommand;

        /// <summary>
        /// The start's command line leads once, at the first sign-in.
        /// </summary>
        private bool _isCommandLineTaken;

        public EntryMenuHandler(IEntryFlowNavigator entryFlowNavigator, IGameInfoManager gameInfoManager, INavigationViewContext navigationViewContext,
                                IGameRequestService gameRequestService)
        {
            _gameRequestService = gameRequestService;
            _entryFlowNavigator = entryFlowNavigator;
            _gameInfoManager = gameInfoManager;
            _navigationViewContext = navigationViewContext;
        }

        /// <summary>
        /// The entry of the start's command line, as a later start's arguments lead: a game id's game is selected; the
        /// entry is the game being uninstalled, else the store's app group and detail, else a game's shortcut, with the
        /// menu of its push. Taken once. The menus are the view side's: without it there is no entry menu.
        /// </summary>
        public void SetEntryMenu()
        {
            if (_isCommandLineTaken)
                return;
            _isCommandLineTaken = true;
            var executingOptions = IoC.Resolve<IExecutingOptions>();
            var gameInfo = string.IsNullOrEmpty(executingOptions.GameId) ? null : _gameInfoManager.GetGameInfoByGameId(executingOptions.GameId);
            if (gameInfo != null)
                _gameRequestService.Request(new GameIdCheckRequest(gameInfo.GroupId, gameInfo));
            if (_navigationViewContext == null)
                return;
            var uninstallGameInfo = string.IsNullOrEmpty(executingOptions.UninstallGameId) ? null : _gameInfoManager.GetGameInfoByGameId(executingOptions.UninstallGameId);
            _entryFlow = uninstallGameInfo != null ? _entryFlowNavigator.ResolveUninstallEntryFlow(uninstallGameInfo)
                : !string.IsNullOrEmpty(executingOptions.AppGroupCode) ? _entryFlowNavigator.ResolveStoreEntryFlow(executingOptions.AppGroupCode, executingOptions.GameDetail)
                : gameInfo == null ? null : _entryFlowNavigator.ResolveGameShortcutEntryFlow(gameInfo);
            _pushCommand = executingOptions.PushCommand;
        }

        public void ApplyEntryMenu()
        {
            _entryFlowNavigator.Navigate(_entryFlow);
            if (!string.IsNullOrEmpty(_pushCommand))
                _navigationViewContext.SetCurrentMenu(_pushCommand);
        }

        public NavigationBarMenu GetEntryMenu() => _entryFlow?.NavigationBarMenu;

        public void Clear()
        {
            _entryFlow = null;
            _pushCommand = null;
        }
    }
}
