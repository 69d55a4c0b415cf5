/*
 * Answers update questions by asking the updater manager, resolved lazily from the service
 * locator, for an UpdateInfo's company service info and reading its fields. Each method that needs
 * that info fetches it again, so nothing is cached. The manager's blocking calls run on the thread
 * pool through Task.Run. When the fetched info reports no success, the methods return null,
 * ConnectionFailed (-1) or false instead of reading its fields.
 */
#pragma warning disable CS0612

using System;
using System.IO;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Formula.Data.Game;
using ZalvoMex.Managers;
using Formula.Services.Log.Handlers;
using Formula.Updaters;
using Formula.Updaters.Data;
using Splat;

namespace ZalvoMex.Services.UpdateSystem
{
    public class UpdateInfoChecker : IUpdateInfoChecker
    {
        /// <summary>
        /// Returned in place of a version when the server info reports no success or the version
        /// can't be parsed.
        /// </summary>
        public const int ConnectionFailed = -1;
        private readonly Lazy<ILogHandler> _lazyLogHandler;
        private readonly Lazy<ITinyUpdaterManager> _lazyTinyUpdaterManager;

        public UpdateInfoChecker()
        {
            // Each service is looked up on first use, not at construction.
            _lazyLogHandler = new Lazy<ILogHandler>(() => Locator.Current.GetService<ILogHandler>());
            _lazyTinyUpdaterManager = new Lazy<ITinyUpdaterManager>(() => Locator.Current.GetService<ITinyUpdaterManager>());
        }

        /// <summary>
        /// The version of the launcher's full package on the server; null when the server can't be asked.
        /// </summary>
        public async Task<string> GetPurpleUpdateVersionAsync(UpdateInfo updateInfo)
        {
            return (await GetInstallPackageInfoAsync(updateInfo).ConfigureAwait(false))?.FullDownloadVersion;
        }

        public async Task<int> GetPurpleMajorVersionAsync(UpdateInfo updateInfo)
        {
            // Example: "3.1.45" gives 3; a null or unparsable version gives ConnectionFailed.
            return Version.TryParse(await GetPurpleUpdateVersionAsync(updateInfo).ConfigureAwait(false), out var version) ? version.Major : ConnectionFailed;
        }

        /// <summary>
        /// True when the server can be asked and its global version is above the local one.
        /// </summary>
        public async Task<bool> NeedsUpdateAsync(UpdateInfo updateInfo)
        {
            var latestVersion = await GetLatestGlobalVersionAsync(updateInfo).ConfigureAwait(false);
            // A failed fetch never asks for an update, and the local version is read only when the
            // server answered. Example: latest 12 and local 10 give true; 10 and 10 give false.
            return latestVersion != ConnectionFailed && latestVersion > await GetLocalGlobalVersionAsync(updateInfo).ConfigureAwait(false);
        }

        public async Task<GameExecutionInfo> GetGameExecutionInfoAsync(UpdateInfo updateInfo)
        {
            var companyServiceInfo = await GetCompanyServiceInfoAsync(updateInfo).ConfigureAwait(false);
            // Null when the info reports no success, so callers reach its fields with ?.
            return companyServiceInfo.Success ? companyServiceInfo.ExecutionInfo : null;
        }

        public async Task<string> GetInstallArgumentsAsync(UpdateInfo updateInfo)
        {
            return (await GetGameExecutionInfoAsync(updateInfo).ConfigureAwait(false))?.ExeArgument;
        }

        /// <summary>
        /// The file name of the full installer's URL.
        /// </summary>
        public async Task<string> GetInstallFileNameAsync(UpdateInfo updateInfo)
        {
            var fullDownloadUrl = (await GetInstallPackageInfoAsync(updateInfo).ConfigureAwait(false))?.FullDownloadUrl;
            // Only the unescaped path is used, so a query is dropped and %20 becomes a space; a
            // null or relative URL gives null.
            return Uri.TryCreate(fullDownloadUrl, UriKind.Absolute, out var uri) ? Path.GetFileName(Uri.UnescapeDataString(uri.AbsolutePath)) : null;
        }

        public Task<bool> ValidFilesHashAsync(UpdateInfo updateInfo)
        {
            // Runs the blocking hash check on the thread pool.
            return Task.Run(() => _lazyTinyUpdaterManager.Value.CheckFilesHash(updateInfo));
        }

        public Task<bool> ValidFilesHashAsync(UpdateInfo updateInfo, string path)
        {
            // The same check, with the given path passed to the manager.
            return Task.Run(() => _lazyTinyUpdaterManager.Value.CheckFilesHash(updateInfo, path));
        }

        /// <summary>
        /// 0 when nothing is installed in the target folder.
        /// </summary>
        public Task<int> GetLocalGlobalVersionAsync(UpdateInfo updateInfo)
        {
            // The manager's value is cast to int.
            return Task.Run(() => (int)_lazyTinyUpdaterManager.Value.GetLocalVersion(updateInfo));
        }

        /// <summary>
        /// True when the game has a language pack whose folders differ from the manifest.
        /// </summary>
        public async Task<bool> NeedsLanguagePakUpdateAsync(UpdateInfo updateInfo)
        {
            var languagePack = (await GetGameExecutionInfoAsync(updateInfo).ConfigureAwait(false))?.GameLanguagePack;
            // No language pack, or no execution info, means no update. Otherwise the folders are
            // checked on the thread pool, and a failed check means an update is needed.
            return !string.IsNullOrEmpty(languagePack)
                   && !await Task.Run(() => _lazyTinyUpdaterManager.Value.CheckSelectedFolders(updateInfo, languagePack)).ConfigureAwait(false);
        }

        public async Task<int> GetLatestGlobalVersionAsync(UpdateInfo updateInfo, bool writeConnectionFailedLog = false)
        {
            var companyServiceInfo = await GetCompanyServiceInfoAsync(updateInfo).ConfigureAwait(false);
            // Logs the failure only when the caller passes true.
            if (!companyServiceInfo.Success && writeConnectionFailedLog)
            {
                _lazyLogHandler.Value.WriteError($"[UpdateInfoChecker] {updateInfo.GameId}: the update server can't be reached: {companyServiceInfo.Message}");
            }

            // The server's global version is cast to int.
            return companyServiceInfo.Success ? (int)companyServiceInfo.GlobalVersion : ConnectionFailed;
        }

        /// <summary>
        /// Null when the server can't be asked or the timeout ends first.
        /// </summary>
        public async Task<string> GetFullDownloadSizeAsync(UpdateInfo updateInfo, int? timeoutSeconds = null)
        {
            var installPackageInfoTask = GetInstallPackageInfoAsync(updateInfo);
            // Example: with 5 seconds and a server that takes 8, the delay wins and null is
            // returned; the fetch keeps running and its result is dropped.
            if (timeoutSeconds.HasValue && await Task.WhenAny(installPackageInfoTask, Task.Delay(TimeSpan.FromSeconds(timeoutSeconds.Value))).ConfigureAwait(false) != installPackageInfoTask)
            {
                return null;
            }

            return (await installPackageInfoTask.ConfigureAwait(false))?.FullDownloadSize;
        }

        /// <summary>
        /// A game whose update method code is set has its files checked by hash.
        /// </summary>
        public bool IsUseValidFilesHash(CompanyServiceInfo companyServiceInfo)
        {
            // Example: a failed fetch or a code of 0 means no hash check.
            return companyServiceInfo.Success && companyServiceInfo.UpdateMethodCode != 0;
        }

        public async Task<InstallPackageInfo> GetInstallPackageInfoAsync(UpdateInfo updateInfo)
        {
            var companyServiceInfo = await GetCompanyServiceInfoAsync(updateInfo).ConfigureAwait(false);
            // Null when the info reports no success.
            return companyServiceInfo.Success ? companyServiceInfo.InstallPackageInfo : null;
        }

        public Task<CompanyServiceInfo> GetCompanyServiceInfoAsync(UpdateInfo updateInfo)
        {
            // Each call fetches again on the thread pool.
            return Task.Run(() => _lazyTinyUpdaterManager.Value.GetCompanyServiceInfo(updateInfo));
        }
    }
}
