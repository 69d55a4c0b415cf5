/*
 * Asks whether to remove games whose service has ended, and removes them one after another through
 * the game play manager. UninstallCommand runs UninstallAsync, which blocks closing of the adorner
 * host while it works. After a run, only the games that failed stay in the list, and an error
 * message names them, so pressing the same command again retries just those. Completion resolves
 * true once every game is removed, just before the host is told to close, or false when the view
 * closes first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using Formula.View.Core.Adorner;
using ZalvoMex.Services.Game;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    public class EosGameUninstallViewModel : CALVENIXViewModelBase
    {
        private readonly INavigateService _navigateService;
        private readonly IGamePlayManager _gamePlayManager;
        private readonly IAdornerContentHostViewModel _adornerContentHost;
        private readonly ILogHandler _logHandler;

        private EosGameUninstallStatus _uninstallStatus;

        private string _normalMessage;
        private string _errorMessage;

        private System.Threading.Tasks.TaskCompletionSource<bool> _tcs;
        private System.Collections.Generic.IEnumerable<Formula.Data.Game.GameInfo> _gameInfos;

        private readonly ICommand helpCommand;

        private ICommand _uninstallCommand;

        public EosGameUninstallViewModel(INavigateService navigateService, IGamePlayManager gamePlayManager, IAdornerContentHostViewModel adornerContentHost, ILogHandler logHandler,
            IEnumerable<GameInfo> gameInfos)
        {
            _navigateService = navigateService;
            _gamePlayManager = gamePlayManager;
            _adornerContentHost = adornerContentHost;
            _logHandler = logHandler;
            // Copied to an array because the list is enumerated both by Names and by each removal
            // pass; the copy is later replaced by the list of failures.
            _gameInfos = gameInfos.ToArray();
            // The task's result is set by the first of two paths: a successful removal (true) or
            // OnClosed (false).
            _tcs = new TaskCompletionSource<bool>();
            // Built once from the starting list and not rebuilt after failures. For games named
            // "Alpha" and one with no name and id "g2", it reads "The service of Alpha, g2 has
            // ended…".
            _normalMessage = $"The service of {Names} has ended. Remove it from this PC?";
        }

        public EosGameUninstallStatus UninstallStatus { get => _uninstallStatus; private set => this.RaiseAndSetIfChanged(ref _uninstallStatus, value); }

        public string NormalMessage { get => _normalMessage; private set => this.RaiseAndSetIfChanged(ref _normalMessage, value); }

        public string ErrorMessage { get => _errorMessage; private set => this.RaiseAndSetIfChanged(ref _errorMessage, value); }

        /// <summary>
        /// True once the games' removal has begun; false when the view closed before.
        /// </summary>
        public Task<bool> Completion => _tcs.Task;

        /// <summary>
        /// Removes every game; the host can't be closed meanwhile. The same command retries after an error.
        /// </summary>
        public ICommand UninstallCommand => _uninstallCommand ?? (_uninstallCommand = CommandFactory.Create(ct => UninstallAsync()));

        /// <summary>
        /// TrySetResult does nothing once a result is set, so a close that follows a successful
        /// removal leaves Completion true.
        /// </summary>
        public override void OnClosed() => _tcs.TrySetResult(false);

        /// <summary>
        /// A game with a null Name is listed by its GameId instead.
        /// </summary>
        private string Names => string.Join(", ", _gameInfos.Select(x => x.Name ?? x.GameId));

        private async Task UninstallAsync()
        {
            UninstallStatus = EosGameUninstallStatus.Uninstalling;
            // Closing is blocked for the whole loop and allowed again at the step below, before
            // either outcome is handled.
            _adornerContentHost.CanClose = false;
            var failed = new List<GameInfo>();
            foreach (var gameInfo in _gameInfos)
            {
                // Games are removed one at a time, each awaited; a false return marks the game as
                // failed and the loop moves on to the next one.
                if (!await _gamePlayManager.UninstallGameAsync(gameInfo))
                {
                    failed.Add(gameInfo);
                }
            }

            _adornerContentHost.CanClose = true;
            if (failed.Any())
            {
                _logHandler.Debug($"[EosGameUninstallViewModel] not removed: {string.Join(", ", failed.Select(x => x.GameId))}");
                // Only the failed games are kept, so Names and the next run of UninstallCommand
                // cover just those.
                _gameInfos = failed;
                ErrorMessage = $"{Names} could not be removed. Close the game or wait for its work to end, then retry.";
                UninstallStatus = EosGameUninstallStatus.Error;
                return;
            }

            // The result is set before the close command runs, so the false set by OnClosed cannot
            // win.
            _tcs.TrySetResult(true);
            _adornerContentHost.CloseCommand.Execute(null);
        }
    }
}
