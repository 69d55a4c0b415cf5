using Formula.Data.Async;
using Formula.Data.Common.Game;
using Formula.Data.Game;
using Formula.Exceptions.Installers;
using Formula.Install;
using Formula.Services.Agent.RequestData;
using ZalvoMex.Enums;
using ZalvoMex.Handlers;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.ServiceProvider;
using ZalvoMex.Services.UpdateSystem;
using System;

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
        private static readonly bool _is64BitSupported;
    }
}
