using ZalvoMex.Models;
using Formula.Data.Menu;
using ZalvoMex.Managers;
using Formula.Core.IoC;
using ZalvoMex.Infrastructure;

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

        /// <summary>
        /// Set by SetEntryMenu, applied by ApplyEntryMenu and reset by Clear.
        /// </summary>
        private EntryFlow _entryFlow;

        public EntryMenuHandler(IEntryFlowNavigator entryFlowNavigator, IGameInfoManager gameInfoManager, INavigationViewContext navigationViewContext)
        {
            _entryFlowNavigator = entryFlowNavigator;
            _gameInfoManager = gameInfoManager;
            _navigationViewContext = navigationViewContext;
        }

        /// <summary>
        /// The entry of the command line: the game being uninstalled, else the store's app group and detail.
        /// </summary>
        public void SetEntryMenu()
        {
            var executingOptions = IoC.Resolve<IExecutingOptions>();
            var uninstallGameInfo = string.IsNullOrEmpty(executingOptions.UninstallGameId) ? null : _gameInfoManager.GetGameInfoByGameId(executingOptions.UninstallGameId);
            _entryFlow = uninstallGameInfo != null ? _entryFlowNavigator.ResolveUninstallEntryFlow(uninstallGameInfo)
                : string.IsNullOrEmpty(executingOptions.AppGroupCode) ? null
                : _entryFlowNavigator.ResolveStoreEntryFlow(executingOptions.AppGroupCode, executingOptions.GameDetail);
        }

        public void ApplyEntryMenu() => _entryFlowNavigator.Navigate(_entryFlow);

        public NavigationBarMenu GetEntryMenu() => _entryFlow?.NavigationBarMenu;

        public void Clear() => _entryFlow = null;
    }
}
