using Formula.Core;
using Formula.Core.Handlers;
using Formula.Core.Types;
using Formula.Data;
using Formula.Data.GameServices;
using Formula.Data.Models;
using ZalvoMex.AppSetting;
using ZalvoMex.Properties;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Encryption;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Presenters;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ZalvoMex.Services.SignIn;
using ZalvoMex.PolicyValidator;
using Formula.Data.Game;
using ZalvoMex.Services.Game.Options;
using ZalvoMex.Services.Notifications;
using ZalvoMex.Utils;
using ZalvoMex.Services.PurpleOn;
using FormulaHelpers = ZalvoMex.Services.FormulaHelpers;
using Formula.Core.Pipeline;
using ZalvoMex.Services.GameJobs;
using AsyncAwaitBestPractices;
using Formula.Data.Purple;

namespace ZalvoMex.Services.SelfUpdate
{
    /// <summary>
    /// Major update path, which deals with the zone agent, the scheduler, dialogs and the game
    /// checker.
    /// </summary>
    public class PurpleMajorUpdateService : PurpleUpdateServiceBase
    {
        #region Private Fields
        private readonly AppManager _appManager;
        private readonly IDialogMessageService _dialogMessageService;
        private readonly CompositeDisposable _events;
        private readonly IGameChecker _gameChecker;
        private readonly IPurpleZoneAgentService _purpleZoneAgentService;
        private readonly ISchedulingService _schedulingService;
        /// <summary>
        /// Set once disposed so the subscriptions in _events are released only once.
        /// </summary>
        private bool _disposed;
        private bool _isUpdating;
        #endregion
    }
}
