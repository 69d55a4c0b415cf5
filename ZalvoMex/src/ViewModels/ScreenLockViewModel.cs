/*
 * Backs a lock screen that asks for a PIN before closing its host. Authenticate compares the entry
 * with the PIN stored in the injected ScreenLockContext, or stores the first acceptable entry as
 * that PIN. On success it clears the entry, marks the context unlocked and runs the host's close
 * command. Mismatches raise a counter capped at ten, and restart and exit go through AppManager.
 */
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using MvvmDialogs;
using ZalvoMex.Handlers;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services;
using ZalvoMex.Services.ContextSupplier;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.Views;
using ReactiveUI;
using Splat;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using Formula.View.Core;
using Formula.Infrastructure.ApplicationInsights;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// 스크린락 기본 모델 클래스
    /// </summary>
    public class ScreenLockViewModel : CALVENIXViewModelBase
    {
        /// <summary>
        /// At a count of 10 the first check in Authenticate returns before any comparison, and this
        /// class only ever raises the count.
        /// </summary>
        private const int UnlockTriedCountLimit = 10;
        private readonly IAppInsights _appInsights;

        private readonly AppManager _appManager;

        /// <summary>
        /// Both patterns are applied only when a new PIN is being set, never to an unlock attempt.
        /// </summary>
        private readonly Regex _consecutiveRegex;

        private readonly IDialogService _dialogService;

        private readonly IAdornerHostViewModel _hostScreen;

        private readonly INavigateService _navigateService;

        private readonly IPurpleZoneAgentService _purpleZoneAgentService;

        private readonly Regex _repeatedRegex;

        private string _password;

        private string _passwordMismatchMessage;
        private int _unlockTriedCount;
        private readonly ICommand _authenticateCommand;
        private readonly ICommand _exitCommand;
        private readonly ICommand _restartCommand;
        private readonly ScreenLockContext _screenLockContext;

        public ScreenLockViewModel(IAppInsights appInsights, AppManager appManager, IDialogService dialogService, IAdornerHostViewModel hostScreen, INavigateService navigateService, IPurpleZoneAgentService purpleZoneAgentService, ScreenLockContext screenLockContext)
        {
            _appInsights = appInsights;
            _appManager = appManager;
            _dialogService = dialogService;
            _hostScreen = hostScreen;
            _navigateService = navigateService;
            _purpleZoneAgentService = purpleZoneAgentService;
            _screenLockContext = screenLockContext;
            // IsMatch is unanchored, so a run anywhere counts: "91234" is caught by "1234", while
            // a run wrapping past 9 such as "8901" is not listed.
            _consecutiveRegex = new Regex("0123|1234|2345|3456|4567|5678|6789|9876|8765|7654|6543|5432|4321|3210");
            // A digit followed by three copies of itself, anywhere in the entry: "5555" and
            // "12222" match, "1122" does not.
            _repeatedRegex = new Regex(@"(\d)\1\1\1");
            _authenticateCommand = CommandFactory.Create(Authenticate);
            // Both commands hand the work to AppManager; the cancellation token they receive is
            // not passed on.
            _restartCommand = CommandFactory.Create(ct => _appManager.RestartAsync());
            _exitCommand = CommandFactory.Create(ct => _appManager.ShutdownAsync());
        }

        /// <summary>
        /// The PIN entered.
        /// </summary>
        public string Password { get => _password; set => this.RaiseAndSetIfChanged(ref _password, value); }

        public string PasswordMismatchMessage { get => _passwordMismatchMessage; private set => this.RaiseAndSetIfChanged(ref _passwordMismatchMessage, value); }

        public int UnlockTriedCount { get => _unlockTriedCount; private set => this.RaiseAndSetIfChanged(ref _unlockTriedCount, value); }

        public ICommand AuthenticateCommand => _authenticateCommand;

        /// <summary>
        /// Starts the program again, signed in as now.
        /// </summary>
        public ICommand RestartCommand => _restartCommand;

        public ICommand ExitCommand => _exitCommand;

        public override void OnOpened()
        {
            base.OnOpened();
            // Records one page view each time the lock view opens, after the base handling.
            _appInsights.TrackPageView("ScreenLockView");
        }

        /// <summary>
        /// Unlocks with the lock's PIN; a wrong one counts against the limit, after which only
        /// restart and exit are left. With no PIN yet, the one entered becomes the lock's PIN
        /// unless its digits are consecutive or repeated.
        /// </summary>
        private void Authenticate()
        {
            // An empty entry or an exhausted count ends the call without touching the message, the
            // entry or the counter.
            if (_unlockTriedCount >= UnlockTriedCountLimit || string.IsNullOrEmpty(_password))
            {
                return;
            }

            // With no PIN stored yet, this entry becomes it and then falls through to unlock in
            // the same call.
            if (_screenLockContext.Password == null)
            {
                if (_consecutiveRegex.IsMatch(_password) || _repeatedRegex.IsMatch(_password))
                {
                    PasswordMismatchMessage = "A PIN of consecutive or repeated digits can't be used.";
                    // Clearing the entry after a rejection means the next attempt starts from an
                    // empty box.
                    Password = null;
                    return;
                }

                // Stored exactly as typed, and later calls compare against it with ordinal string
                // equality.
                _screenLockContext.Password = _password;
            }
            else if (_password != _screenLockContext.Password)
            {
                // The setter updates _unlockTriedCount before the message is built, so the first
                // mismatch reads (1/10) and the tenth reads (10/10). After the tenth, every
                // further try stops at the first check.
                UnlockTriedCount = _unlockTriedCount + 1;
                PasswordMismatchMessage = $"The PIN does not match ({_unlockTriedCount}/{UnlockTriedCountLimit}).";
                Password = null;
                return;
            }

            // Clearing the message and the entry on success leaves no PIN text in the view model
            // once the host closes.
            PasswordMismatchMessage = null;
            Password = null;
            // The context is marked unlocked before the host's close command runs.
            _screenLockContext.IsLocked = false;
            _hostScreen.CloseCommand.Execute(null);
        }
    }
}
