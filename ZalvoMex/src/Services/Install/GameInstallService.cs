/*
 * Answers two questions before an install: how big the full download is, and how much free space
 * the target drive has. The size comes from the update system, with up to three tries. Both
 * methods return NoSize, -1, when no answer can be had, so callers compare against NoSize rather
 * than zero.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Formula.Core.Handlers;
using Formula.Data.Game;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services.UpdateSystem;
using Formula.Services.Log.Models.Logis.Params;

namespace ZalvoMex.Services.Install
{
    public class GameInstallService : IGameInstallService
    {
        /// <summary>
        /// Passed through to the update info checker as its timeout, in whatever unit that method
        /// uses.
        /// </summary>
        private const int DefaultTimeout = 10;
        private const int UpdateSystemReconnectCountLimit = 3;

        private readonly ILogHandler _logHandler;
        private readonly IUpdateInfoChecker _updateInfoChecker;

        public GameInstallService(ILogHandler logHandler, IUpdateInfoChecker updateInfoChecker)
        {
            _logHandler = logHandler;
            _updateInfoChecker = updateInfoChecker;
        }

        public long NoSize => -1;

        /// <summary>
        /// The size of the game's full download, as the update system gives it.
        /// </summary>
        public async Task<long> GetInstalledFullSizeWithTimeOutAsync(GameInfo gameInfo)
        {
            // Only a null answer is retried. Nulls on the first two tries and a value on the third
            // return that value; three nulls return NoSize.
            for (var count = 1; count <= UpdateSystemReconnectCountLimit; count++)
            {
                var fullDownloadSize = await _updateInfoChecker.GetFullDownloadSizeAsync(gameInfo.UpdateInfo, DefaultTimeout).ConfigureAwait(false);
                if (fullDownloadSize != null)
                {
                    // A non-numeric answer is not retried; it returns NoSize at once.
                    return long.TryParse(fullDownloadSize, out var size) ? size : NoSize;
                }

                _logHandler.Debug($"[GameInstallService] {gameInfo.GameId}: no answer from the update system ({count}/{UpdateSystemReconnectCountLimit})");
            }

            return NoSize;
        }

        /// <summary>
        /// Free bytes of the drive that holds the path; NoSize when none does.
        /// </summary>
        public long GetAvailableDiskSize(string path)
        {
            var fullPath = Path.GetFullPath(path);
            // Among ready drives whose root starts the path (compared ignoring case), the longest
            // root wins, so the most specific match is taken.
            var drive = DriveInfo.GetDrives()
                                 .Where(x => x.IsReady && fullPath.StartsWith(x.RootDirectory.FullName, StringComparison.OrdinalIgnoreCase))
                                 .OrderByDescending(x => x.RootDirectory.FullName.Length)
                                 .FirstOrDefault();
            return drive?.AvailableFreeSpace ?? NoSize;
        }
    }
}
