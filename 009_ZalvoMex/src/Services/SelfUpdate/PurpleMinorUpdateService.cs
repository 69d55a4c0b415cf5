using Formula.Core;
using Formula.Data;
using Formula.Data.GameServices;
using ZalvoMex.AppSetting;
using ZalvoMex.Properties;
using ZalvoMex.Services.Encryption;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Presenters;
using ZalvoMex.Utils;
using ZalvoMex.Services.SignIn;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Infrastructure.Domain.Messus;
using Formula.Data.Game;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using Formula.Core.Handlers;
using ZalvoMex.Services.Purple;
using ZalvoMex.Models;
using FormulaHelpers = ZalvoMex.Services.FormulaHelpers;
using ZalvoMex.Services.Notifications;
using ZalvoMex.Services.Agent;
using Formula.Data.Purple;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Compatibility;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Custom.Controls;

namespace ZalvoMex.Services.SelfUpdate
{
    /// <summary>
    /// Minor update path run through the game job pipeline; it also serves the update center.
    /// </summary>
    public class PurpleMinorUpdateService : PurpleUpdateServiceBase, IPurpleUpdateCenterManager
    {
        #region Private Fields
        private readonly IGameJobBuilderFactory _gameJobBuilderFactory;
        private readonly IGameJobPipeline _gameJobPipeline;
        /// <summary>
        /// Service status of the launcher.
        /// </summary>
        private GameServiceStatus _purpleServiceStatus;
        #endregion
    }
}
