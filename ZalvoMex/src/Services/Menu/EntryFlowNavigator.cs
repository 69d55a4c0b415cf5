using System;
using System.Linq;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;
using ZalvoMex.Managers;
using Formula.Data.Game;

namespace ZalvoMex.Services.Menu
{
    /// <summary>
    /// Works out where to navigate when entry comes from uninstall, shortcuts or the store.
    /// </summary>
    public class EntryFlowNavigator : IEntryFlowNavigator
    {
        /// <summary>
        /// App group code that selects all games rather than one group.
        /// </summary>
        private const string AppGroupCodeAll = "all";

        private readonly IGameChecker _gameChecker;
        private readonly IGameContext _gameContext;
        private readonly IGameInfoManager _gameInfoManager;
        /// <summary>
        /// Used to check membership in My Games before choosing a route.
        /// </summary>
        private readonly IMyGameService _myGameService;
        private readonly INavigationViewContext _navigationViewContext;

        public EntryFlowNavigator(IGameChecker gameChecker, IGameContext gameContext, IGameInfoManager gameInfoManager, IMyGameService myGameService,
                                  INavigationViewContext navigationViewContext)
        {
            _gameChecker = gameChecker;
            _gameContext = gameContext;
            _gameInfoManager = gameInfoManager;
            _myGameService = myGameService;
            _navigationViewContext = navigationViewContext;
        }

        public EntryFlow ResolveUninstallEntryFlow(GameInfo gameInfo) => CreateGameEntryFlow(gameInfo);

        /// <summary>
        /// A game's shortcut leads to the game while it is installed, else as the launcher's shortcut does.
        /// </summary>
        public EntryFlow ResolveGameShortcutEntryFlow(GameInfo gameInfo) => _gameChecker.CheckInstallation(gameInfo) ? CreateGameEntryFlow(gameInfo) : ResolvePurpleShortcutEntryFlow();

        /// <summary>
        /// All games lead to the menu of that code; an app group to its game, the one of the detail's game id if
        /// the group has it.
        /// </summary>
        public EntryFlow ResolveStoreEntryFlow(string appGroupCode, string gameDetail)
        {
            if (string.Equals(appGroupCode, AppGroupCodeAll, StringComparison.OrdinalIgnoreCase))
                return CreateEntryFlow(_navigationViewContext.GetBadgedMenu(AppGroupCodeAll), null);

            var gameGroupInfo = _gameInfoManager.GetGameGroupInfoByAppGroupCode(appGroupCode);
            return gameGroupInfo == null ? null : CreateGameEntryFlow(gameGroupInfo.GameInfos.FirstOrDefault(x => x.GameId == gameDetail) ?? gameGroupInfo.GameDataInfo);
        }

        /// <summary>
        /// The launcher's shortcut leads to the first installed game of My Games, else to all games.
        /// </summary>
        public EntryFlow ResolvePurpleShortcutEntryFlow()
        {
            var gameInfo = _myGameService.AllInstalledGames.Select(x => x.GameDataInfo).FirstOrDefault(x => x != null);
            return gameInfo == null ? CreateEntryFlow(_navigationViewContext.GetBadgedMenu(AppGroupCodeAll), null) : CreateGameEntryFlow(gameInfo);
        }

        /// <summary>
        /// The flow's game becomes the selected one, and its menu the current one.
        /// </summary>
        public void Navigate(EntryFlow entryFlow)
        {
            if (entryFlow == null)
                return;
            if (entryFlow.GameInfo != null)
                _gameContext.SetCurrentSelectedGameInfo(entryFlow.GameInfo);
            _navigationViewContext.SetCurrentMenu(entryFlow.NavigationBarMenu.LastMenuItem, true, entityButtonType: entryFlow.NavigationBarMenu.EntityButtonType);
        }

        private EntryFlow CreateGameEntryFlow(GameInfo gameInfo) => gameInfo == null ? null : CreateEntryFlow(_navigationViewContext.GetGameMenu(gameInfo.GroupId), gameInfo);

        private static EntryFlow CreateEntryFlow(PurpleBadgedMenuItem menu, GameInfo gameInfo) => menu == null ? null : new EntryFlow(new NavigationBarMenu(menu), gameInfo);
    }
}
