/*
 * Installs the packages a game requires and keeps a stored record of that install, which can be
 * read, written or cleared.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Formula.Data.Game;

namespace ZalvoMex.Services.Game
{
    public interface IRequirementPackageService
    {
        Task<bool> InstallAsync(GameInfo gameInfo,
            Func<Task> startCallback = null,
            Action completeCallback = null);

        bool GetNeedsInstalled(GameInfo gameInfo);
        Task DeleteStorageObjectAsync(GameInfo gameInfo);
        void SetInstalledHistory(GameInfo gameInfo, IEnumerable<PackageRequirementFileInfo> installedPackages);
    }
}
