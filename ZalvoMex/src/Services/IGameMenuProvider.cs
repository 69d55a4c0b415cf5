/*
 * Turns game responses into home menu items, either in a batch that returns them or one game at a
 * time, and refreshes those menus' titles.
 */
using Formula.Services.Platform.Data.PurpleConsole.Response;
using ZalvoMex.Models;
using System.Collections.Generic;

namespace ZalvoMex.Services
{
    public interface IGameMenuProvider
    {
        IEnumerable<PurpleHomeMenuItem> AddOrUpdatePurpleHomeMenuItems(GameResponse[] games);

        void UpdatePurpleHomeMenuItems(GameResponse game);

        void UpdatePurpleHomeMenusTitle();
    }
}
