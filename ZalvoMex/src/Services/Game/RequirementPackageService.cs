/*
 * Links downloading and installing a game's prerequisite packages to a stored record for each
 * game. InstallAsync downloads through IRequirementDownloadService and runs the installers through
 * a new RequirementPackageProvider. It writes the record only when nothing failed.
 * GetNeedsInstalled reads that record, and DeleteStorageObjectAsync clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Formula.Core;
using Formula.Core.Extensions;
using Formula.Data.Game;
using Formula.Install.Executor;
using Formula.Services.Log.Handlers;
using Formula.Storage;
using ZalvoMex.Exceptions;
using ZalvoMex.Models;
using ZalvoMex.Services.Dialog;

namespace ZalvoMex.Services.Game
{
    public class RequirementPackageService : IRequirementPackageService
    {
        private readonly IDialogMessageService _dialogMessageService;
        private readonly IFileStorageService _fileStorageService;
        private readonly ILogHandler _logHandler;
        private readonly IRequirementDownloadService _requirementDownloadService;

        /// <summary>
        /// The file storage key of a game's installed packages.
        /// </summary>
        private const string InstalledHistoryKey = "RequirementPackages-{0}";

        public RequirementPackageService(IDialogMessageService dialogMessageService, IFileStorageService fileStorageService, ILogHandler logHandler,
            IRequirementDownloadService requirementDownloadService)
        {
            _dialogMessageService = dialogMessageService;
            _fileStorageService = fileStorageService;
            _logHandler = logHandler;
            _requirementDownloadService = requirementDownloadService;
        }

        /// <summary>
        /// Downloads and installs the packages the game lacks; startCallback comes before the first
        /// and completeCallback after the last. False, with the user told, when one failed: then
        /// nothing is recorded, so that they are tried again.
        /// </summary>
        public async Task<bool> InstallAsync(GameInfo gameInfo, Func<Task> startCallback = null, Action completeCallback = null)
        {
            // Download and install failures both add names to this list, so a single list decides
            // the result.
            var failedPackages = new List<string>();
            // No packages are passed, so the game's server list is used.
            var packages = await _requirementDownloadService.DownloadPackageInstallersAsync(gameInfo, onFailure: (name, e) => failedPackages.Add(name)).ConfigureAwait(false);
            // With nothing to install, no callback runs, yet download failures still make the call
            // return false.
            if (packages.Length > 0)
            {
                if (startCallback != null)
                {
                    await startCallback().ConfigureAwait(false);
                }

                try
                {
                    // A new provider for each call, so ExitAsync on another provider doesn't stop
                    // this run.
                    await new RequirementPackageProvider(_logHandler).InstallAllAsync(packages, onFailure: (name, e) => failedPackages.Add(name)).ConfigureAwait(false);
                }
                catch (RequirementPackageException e)
                {
                    // The fatal code ends the remaining installs; its package joins the failure
                    // list.
                    failedPackages.Add(e.PackageName);
                }

                if (failedPackages.Count == 0)
                {
                    SetInstalledHistory(gameInfo, packages);
                }

                // Also runs after failures, once the installers were attempted.
                completeCallback?.Invoke();
            }

            if (failedPackages.Count == 0)
            {
                return true;
            }

            _logHandler.WriteError($"[RequirementPackageService] {gameInfo.GameId}: {string.Join(", ", failedPackages)} not installed.");
            await _dialogMessageService.ShowAlertMessageAsync(string.Join(", ", failedPackages)).ConfigureAwait(false);
            return false;
        }

        /// <summary>
        /// True while no package install is on record for the game.
        /// </summary>
        public bool GetNeedsInstalled(GameInfo gameInfo)
        {
            // Any non-empty stored value counts as installed, whatever package names it holds.
            return string.IsNullOrEmpty(_fileStorageService.Get(string.Format(InstalledHistoryKey, gameInfo.GameId)));
        }

        public Task DeleteStorageObjectAsync(GameInfo gameInfo)
        {
            // An empty value reads as no record, so the next GetNeedsInstalled returns true.
            _fileStorageService.Set(string.Format(InstalledHistoryKey, gameInfo.GameId), string.Empty);
            return Task.CompletedTask;
        }

        public void SetInstalledHistory(GameInfo gameInfo, IEnumerable<PackageRequirementFileInfo> installedPackages)
        {
            // Stores the names joined with '|', for example 'A|B'; an empty package list stores an
            // empty string, which GetNeedsInstalled treats as no record.
            _fileStorageService.Set(string.Format(InstalledHistoryKey, gameInfo.GameId), string.Join("|", installedPackages.Select(package => package.PackageRequirement.Name)));
        }
    }
}
