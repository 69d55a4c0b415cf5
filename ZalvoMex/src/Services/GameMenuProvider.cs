/*
 * Keeps the game home menus of the navigation in step with catalogue responses. A game's menu is
 * found by its app group code in the navigation, or made new with the static view-model type as
 * its content. Update then copies the game code, the name and the group's development or live type
 * onto it.
 */
namespace ZalvoMex.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Formula.Core;
    using Formula.Data.Game;
    using Formula.Data.Menu;
    using Formula.Services.Platform.Data.PurpleConsole.Response;
    using Formula.Services.Log.Handlers;
    using Formula.View.Core;

    using ZalvoMex.Managers;
    using ZalvoMex.Models;
    using ZalvoMex.Properties;
    using ZalvoMex.Services.Menu;

    /// <summary>
    /// Creates game menus; the static view-model type is shared by all instances.
    /// </summary>
    public class GameMenuProvider : IGameMenuProvider
    {
        /// <summary>
        /// A menu made while this is null gets a null Type.
        /// </summary>
        public static Type GameContentViewModelType;

        private readonly IGameInfoManager _gameInfoManager;

        private readonly ILogHandler _logHandler;

        private readonly INavigationViewContext _navigationViewContext;

        public GameMenuProvider(IGameInfoManager gameInfoManager, ILogHandler logHandler, INavigationViewContext navigationViewContext)
        {
            _gameInfoManager = gameInfoManager;
            _logHandler = logHandler;
            _navigationViewContext = navigationViewContext;
        }

        /// <summary>
        /// Each game's home menu, the one the navigation holds for its group or a new one.
        /// </summary>
        public IEnumerable<PurpleHomeMenuItem> AddOrUpdatePurpleHomeMenuItems(GameResponse[] games) => games.Select(game =>
        {
            var groupId = GroupId.FromValue(game.AppGroupCode);
            // A new menu is only returned, not added here; GameDataService passes the list on to
            // the navigation.
            var menu = _navigationViewContext.GetGameMenu(groupId)
                       ?? new PurpleHomeMenuItem { Id = game.AppGroupCode, GroupId = groupId, MenuGroup = MenuGroup.Game, IsEnable = true, Type = GameContentViewModelType };
            Update(menu, game);
            return menu;
        }).ToList();

        public void UpdatePurpleHomeMenuItems(GameResponse game)
        {
            // Matched by game code, so every menu with that code is updated, not only the one for
            // its group.
            foreach (var menu in _navigationViewContext.GetGameMenus(game.GameCode))
                Update(menu, game);
        }

        /// <summary>
        /// A home menu's title is its game's name in the catalogue.
        /// </summary>
        public void UpdatePurpleHomeMenusTitle()
        {
            foreach (var menu in _navigationViewContext.GetAllGameMenus())
            {
                var gameInfo = _gameInfoManager.GetGameGroupInfo(menu.GroupId)?.GameDataInfo;
                if (gameInfo == null)
                    _logHandler.Debug($"[GameMenuProvider] no game info for {menu.GroupId}");
                else
                    menu.LabelId = gameInfo.Name;
            }
        }

        private void Update(PurpleHomeMenuItem menu, GameResponse game)
        {
            menu.GameCode = game.GameCode;
            menu.LabelId = game.Name;
            // A group unknown to the game info manager is treated as Live.
            menu.GameGroupType = _gameInfoManager.GetGameGroupInfo(menu.GroupId)?.GameGroupType ?? GameGroupType.Live;
        }
    }
}
