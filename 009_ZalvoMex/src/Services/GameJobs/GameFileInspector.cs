using Formula.Core;
using Formula.Core.Extensions;
using Formula.Core.Security;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Functions;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Params;
using Formula.Services.Platform.Functions;
using ZalvoMex.Domains;
using ZalvoMex.Functions;
using ZalvoMex.Helpers;
using ZalvoMex.Infrastructure.LogD;
using ZalvoMex.Managers;
using ZalvoMex.Managers.Log;
using ZalvoMex.Models;
using ZalvoMex.Models.Install;
using ZalvoMex.Models.SoldierContents;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.GameStatistics;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.Platform;
using ZalvoMex.Services.Scan.Left.Base.Functions;
using ZalvoMex.Services.Scan.Left.Base.Models;
using ZalvoMex.Services.UpdateSystem;
using ZalvoMex.Services.UpdateSystem.Models;
using ZalvoMex.Storages;
using AppServices = ZalvoMex.AppServices;
using GameUpdater = Formula.Updaters.GameUpdater;
using UpdateProgressInfo = Formula.Updaters.Data.UpdateProgressInfo;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// GameUpdater subclass that checks game files. Its errors are mapped through _errorMapper.
    /// </summary>
    public class GameFileInspector : GameUpdater
    {
        private StringProps _commonProps;
        private GameUpdateParams _gameUpdateParams;
        private readonly Helpers.ErrorMapperBase _errorMapper;
    }
}
