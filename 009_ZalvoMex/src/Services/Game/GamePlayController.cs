using Formula.Services.Log.Handlers;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.Logging;
using ZalvoMex.UI.ViewModels;
using ZalvoMex.UI.Views.Dialogs;
using PurpleSdk.Interfaces;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using ZalvoMex.Services.Logging.Data.GameLog;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Sends install, update, check, run and uninstall jobs to the job pipeline.
    /// </summary>
    public class GamePlayController : IGamePlayController
    {
        private readonly IDialogMessageService _dialogMessageService;
        private readonly IGameArgumentsFactory _gameArgumentsFactory;
        private readonly IGameJobBuilderFactory _gameJobBuilderFactory;
        private readonly IGameJobPipeline _gameJobPipeline;
        private readonly IGameLogger _gameLogger;
        private readonly IGameServiceStatusProvider _gameServiceStatusProvider;
        /// <summary>
        /// _isStarted is read and written under _lock so Start and Stop do not race.
        /// </summary>
        private readonly object _lock;
        private bool _isStarted;
    }
}
