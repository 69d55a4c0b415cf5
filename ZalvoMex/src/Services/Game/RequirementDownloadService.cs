/*
 * Finds which prerequisite packages a game needs and downloads their installers into a folder for
 * that game. The package list comes from the game's patch server, read within a time limit, unless
 * the caller passes packages. Every package then goes through GetNeedInstallation, and only the
 * packages left are downloaded. A download that yields no path goes to onFailure while the rest
 * continue, so the result may hold fewer files than packages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Formula.Updaters.Data;
using ZalvoMex.Helpers;
using Formula.Core;
using Formula.Core.Extensions;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models;
using ZalvoMex.Exceptions;
using ZalvoMex.Managers;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.RequiredPackages;
using ZalvoMex.Services.UpdateSystem;

namespace ZalvoMex.Services.Game
{
    public class RequirementDownloadService : IRequirementDownloadService
    {
        /// <summary>
        /// The number of seconds GetPackageRequirementsAsync waits for the list before treating it
        /// as absent.
        /// </summary>
        private const int TimeoutSeconds = 30;

        private readonly IUpdateInfoChecker _updateInfoChecker;
        private readonly IDownloadService _downloadService;
        private readonly IWebView2Service _webView2Service;
        private readonly ILogHandler _logHandler;

        /// <summary>
        /// The list of the packages a game needs, on its patch server: a line a package, as
        /// name|fileName|arguments; the installers beside it.
        /// </summary>
        private const string RequirementListPath = "{0}/{1}/requirements/list";
        /// <summary>
        /// Filled with the server address, the game id and the escaped file name; for example, a
        /// file named 'a b.exe' is requested as 'a%20b.exe'.
        /// </summary>
        private const string RequirementFilePath = "{0}/{1}/requirements/{2}";
        private const string WebView2PackageName = "WebView2";

        public RequirementDownloadService(IUpdateInfoChecker updateInfoChecker, IDownloadService downloadService, IWebView2Service webView2Service, ILogHandler logHandler)
        {
            _updateInfoChecker = updateInfoChecker;
            _downloadService = downloadService;
            _webView2Service = webView2Service;
            _logHandler = logHandler;
        }

        /// <summary>
        /// Downloads the installers of the packages the game needs and lacks (the given ones, else
        /// those its patch server lists); a package that can't be had goes to onFailure.
        /// </summary>
        public async Task<PackageRequirementFileInfo[]> DownloadPackageInstallersAsync(GameInfo gameInfo,
            IEnumerable<PackageRequirement> instructionPackages = null,
            Action<string, RequirementPackageException> onFailure = null,
            CancellationToken? cancellationToken = null)
        {
            var updateInfo = gameInfo.UpdateInfo;
            var packages = instructionPackages ?? await GetPackageRequirementsAsync(updateInfo).ConfigureAwait(false);
            // One folder per game id under the shared packages path.
            var directory = Path.Combine(PurpleDirectoryHelper.RequirementPackagesPath, gameInfo.GameId);
            var files = new List<PackageRequirementFileInfo>();
            // Packages the caller gives are filtered here too, so the WebView2PackageName package
            // may be dropped whichever way the list came.
            foreach (var package in packages.Where(GetNeedInstallation))
            {
                // Checked only before each download; a cancel throws, and files already fetched
                // are not returned.
                cancellationToken?.ThrowIfCancellationRequested();
                var path = await _downloadService.DownloadFileToDirectoryAsync(string.Format(RequirementFilePath, updateInfo.Address, updateInfo.GameId, Uri.EscapeDataString(package.FileName)), directory)
                                                 .ConfigureAwait(false);
                // A null path counts as a failed download; the package is reported and skipped.
                if (path == null)
                {
                    onFailure?.Invoke(package.Name, new RequirementPackageException(package.Name));
                    continue;
                }

                files.Add(new PackageRequirementFileInfo(path, package, package.FileName));
            }

            return files.ToArray();
        }

        /// <summary>
        /// WebView2 is needed only where the system lacks it; any other package always.
        /// </summary>
        public bool GetNeedInstallation(PackageRequirement packageRequirement)
        {
            return packageRequirement.Name != WebView2PackageName || _webView2Service.IsDownloadable();
        }

        /// <summary>
        /// None when the patch server lists none or can't be reached in time.
        /// </summary>
        private async Task<IEnumerable<PackageRequirement>> GetPackageRequirementsAsync(UpdateInfo updateInfo)
        {
            var download = _downloadService.DownloadFileToMemoryAsync(string.Format(RequirementListPath, updateInfo.Address, updateInfo.GameId));
            // The list download races a 30-second delay; losing the race or getting a null stream
            // both give an empty list.
            if (await Task.WhenAny(download, Task.Delay(TimeSpan.FromSeconds(TimeoutSeconds))).ConfigureAwait(false) != download || download.Result == null)
            {
                _logHandler.Debug($"[RequirementDownloadService] {updateInfo.GameId} lists no packages.");
                return new PackageRequirement[0];
            }

            using (var reader = new StreamReader(download.Result))
            {
                // Each non-empty line is trimmed, which also removes a trailing carriage return,
                // and split on '|'. For example, 'Tool|tool.exe|/quiet' gives Name Tool, FileName
                // tool.exe and Arguments /quiet, while 'Tool|tool.exe' leaves Arguments null.
                // Every line needs at least one '|'.
                return reader.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)
                             .Select(line => line.Trim().Split('|'))
                             .Select(parts => new PackageRequirement { Name = parts[0], FileName = parts[1], Arguments = parts.Length > 2 ? parts[2] : null })
                             .ToArray();
            }
        }
    }
}
