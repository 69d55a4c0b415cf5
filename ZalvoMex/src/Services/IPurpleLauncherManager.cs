/*
 * Handles the local launcher: its latest path from an updated list file, setting it from a game,
 * version checks, deletion of old versions and of that file, and activation info.
 */
using Formula.Data.Game;
using ZalvoMex.Models;
using System.Threading.Tasks;

namespace ZalvoMex.Services
{
    public interface IPurpleLauncherManager
    {
        string GetLatestPurplePathFromUpdatedList();

        void SetPurpleLauncher(GameInfo gameInfo);

        void SetPurpleLauncherIfNotExists();

        bool IsLatestVersion();

        bool IsUpdatedListFileExists();

        void DeleteUpdatedListFile();

        void DeleteOldVersionAll();

        Task<AppActivationInfo> GetAppActivationInfoAsync();
    }
}
