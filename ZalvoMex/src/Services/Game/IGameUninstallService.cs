/*
 * Uninstalls a game, taking an ignore-error flag and a keep-file pattern, with changes raised
 * through StatusChanged.
 */
using System;
using Formula.Data.Game;

namespace ZalvoMex.Services.Game
{
    public interface IGameUninstallService
    {
        event EventHandler<GameUninstallEventArgs> StatusChanged;

        bool Uninstall(GameInfo gameInfo, bool isIgnoreError, string keepFilePattern);
    }
}
