/*
 * Gets uninstall registry info for an install path, with or without a game. It also backs up and
 * reads back a game's uninstall info, creates its uninstall registry entry and tells whether the
 * game is uninstalling.
 */
using Formula.Data.Game;
using ZalvoMex.Models;

namespace ZalvoMex.Services.Game
{
    public interface IGameUninstallRegistryService
    {
        UninstallRegistryInfo GetUninstallRegistryInfo(string gameInstalledPath, GameInfo gameInfo);
        UninstallRegistryInfo GetUnsupportedUninstallRegistryInfo(string gameInstalledPath);
        void BackupGameUninstallInfos(GameUninstallInfo gameUninstallInfo);
        bool IsGameUninstalling(GameInfo gameInfo);
        GameUninstallInfo GetBackupGameUninstallInfo(GameInfo gameInfo);
        string GetPath(string data);
        void CreateUninstallRegistry(GameInfo gameInfo);
    }
}
