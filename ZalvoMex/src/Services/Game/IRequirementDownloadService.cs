/*
 * Fetches the installer files for the packages a game needs and decides whether a given package
 * needs installing at all.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Formula.Data.Game;
using ZalvoMex.Exceptions;

namespace ZalvoMex.Services.Game
{
    public interface IRequirementDownloadService
    {
        /// <summary>
        /// Every parameter but the game is optional; leaving out the packages uses the game's
        /// server list.
        /// </summary>
        Task<PackageRequirementFileInfo[]> DownloadPackageInstallersAsync(GameInfo gameInfo,
            IEnumerable<PackageRequirement> instructionPackages = null,
            Action<string, RequirementPackageException> onFailure = null,
            CancellationToken? cancellationToken = null);

        bool GetNeedInstallation(PackageRequirement packageRequirement);
    }
}
