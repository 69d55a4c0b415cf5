using System;
using System.Threading;
using Formula.Core.Extensions;
using Formula.Data.GameServices;
using Formula.Services.Log.Models;
using Formula.Services.Log.Models.Logis.Params;
using Formula.Updaters.Data;
using ZalvoMex.Exceptions;
using ZalvoMex.Functions;
using ZalvoMex.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Models.Install;
using ZalvoMex.Models.UpdateRanking;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Game.Methods;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.Platform;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Services.UpdateSystem.Models;
using ZalvoMex.Services.WebViewProcess;
using ZalvoMex.Storages;

namespace ZalvoMex.Services.GameJobs
{
    using AppServices = ZalvoMex.AppServices;

    /// <summary>
    /// Silent download installer that also handles prerequisite packages. _ctsLock guards _cts so
    /// cancel and dispose do not race.
    /// </summary>
    public class GameSilentDownloadInstaller : GameDownloadInstallerBase, IDisposable
    {
        private readonly IAppsFlyerHandlerManager _appsFlyerHandlerManager;
        private readonly object _ctsLock;
        private readonly IGameUninstallRegistryService _gameUninstallRegistryService;
        private readonly IRequirementDownloadService _requirementDownloadService;
        private readonly IRequirementPackageService _requirementPackageService;
        private readonly IUpdateCenterContextSupplier _updateCenterContextSupplier;
        private StringProps _commonProps;
        private CancellationTokenSource _cts;
        private bool _disposed;
        private GameInstallContext _gameInstallContext;
        private GameUpdateParams _gameUpdateParams;
        /// <summary>
        /// Progress counters over prerequisite packages, as count out of total.
        /// </summary>
        private int _packageCount;
        private int _packageTotal;
        private IRequirementPackageProvider _requirementPackageProvider;
        private int _updateGlobalVersion;
    }
}
