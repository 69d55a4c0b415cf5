using Formula.Data.Game;
using ZalvoMex.Handlers;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.UpdateSystem;
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.VisualBasic.Devices;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Resolves client paths, install info and language pack info for games.
    /// </summary>
    public class GameInfoService : IGameInfoService
    {
        private const string Game64BitClientDefaultPath = "bin64\\Client.exe";
        /// <summary>
        /// 4294967296 bytes is 4 GiB, the least memory for the 64-bit client path to be chosen.
        /// </summary>
        private const ulong Game64BitMinimumRequiredMemory = 4294967296UL;
        private readonly Lazy<IUpdateInfoChecker> _lazyUpdateInfoChecker;
        private readonly Lazy<IGameChecker> _lazyGameChecker;
        /// <summary>
        /// Static, so 64-bit support is worked out once per process.
        /// </summary>
        private static readonly bool _is64BitSupported = Environment.Is64BitOperatingSystem && new ComputerInfo().TotalPhysicalMemory >= Game64BitMinimumRequiredMemory;

        public GameInfoService(Lazy<IUpdateInfoChecker> lazyUpdateInfoChecker, Lazy<IGameChecker> lazyGameChecker)
        {
            _lazyUpdateInfoChecker = lazyUpdateInfoChecker;
            _lazyGameChecker = lazyGameChecker;
        }

        /// <summary>
        /// The 64-bit client when the machine runs it and the build has one, else the named exe.
        /// </summary>
        public string GetGameClientPath(GameInfo gameInfo, string exeFileName)
        {
            var installPath = gameInfo.EmConfigInfo.InstallPath ?? string.Empty;
            var client64Path = Path.Combine(installPath, Game64BitClientDefaultPath);
            return _is64BitSupported && File.Exists(client64Path) ? client64Path : Path.Combine(installPath, exeFileName);
        }

        public Task UpdateGameInfoAsync(GameInfo gameInfo)
        {
            SetGameInstallInfo(gameInfo);
            SetGameLanguagePakInfo(gameInfo);
            return Task.CompletedTask;
        }

        /// <summary>
        /// A build is installed in the folder its update info names; one without update info has none, so the
        /// game checker is not asked.
        /// </summary>
        public void SetGameInstallInfo(GameInfo gameInfo)
        {
            gameInfo.EmConfigInfo.InstallPath = gameInfo.UpdateInfo?.TargetDirectory;
            gameInfo.EmConfigInfo.IsInstalled = gameInfo.UpdateInfo != null && _lazyGameChecker.Value.CheckInstallation(gameInfo);
        }

        /// <summary>
        /// A build takes the language pack of its catalogue locale.
        /// </summary>
        public void SetGameLanguagePakInfo(GameInfo gameInfo) => gameInfo.EmConfigInfo.LanguagePak = gameInfo.Locale?.Name;
    }
}
