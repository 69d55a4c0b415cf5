/*
 * Top-level shell that moves the app between the splash, sign-in, guide and main phases, building
 * a fresh shell from its factory on each entry. EnterPhaseAsync recreates the phase's shell and
 * then sets CurrentPhase. Splash signs in and continues to Main or SignIn, and Logout logs out and
 * closes the main shell before entering SignIn. LoginCommand, from the sign-in shell, and
 * ChangeAccountAsync, from the main shell, are the two outside entry points that drive these
 * moves.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalvoMex.Core.Enums;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.SignIn;
using Formula.View.Core;
using ReactiveUI;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.ViewModels
{
    public class IntegratedShellViewModel : PurpleShellViewModelBase, IChangeAccountHandler
    {
        private readonly Func<SplashShellViewModel> _splashShellFactory;
        private readonly Func<SignInShellViewModel> _signInShellFactory;
        private readonly Func<GuideShellViewModel> _guideShellFactory;
        private readonly Func<MainShellViewModel> _mainShellFactory;
        private readonly Lazy<AppSettingProcessor> _appSettingProcessor;
        private readonly Lazy<SignInWebPreloadService> _signInWebPreloadService;
        private readonly Lazy<MainSignInService> _mainSignInService;

        private SplashShellViewModel _splashShell;

        private SignInShellViewModel _signInShell;

        private GuideShellViewModel _guideShell;

        private MainShellViewModel _mainShell;

        private MainShellViewModel _retiredMainShell;

        private AppShellPhase _currentPhase;

        private readonly ICommand loginCommand;

        public IntegratedShellViewModel(Func<SplashShellViewModel> splashShellFactory, Func<SignInShellViewModel> signInShellFactory,
                                        Func<GuideShellViewModel> guideShellFactory, Func<MainShellViewModel> mainShellFactory,
                                        Lazy<AppSettingProcessor> appSettingProcessor, Lazy<SignInWebPreloadService> signInWebPreloadService,
                                        Lazy<MainSignInService> mainSignInService)
        {
            _splashShellFactory = splashShellFactory;
            _signInShellFactory = signInShellFactory;
            _guideShellFactory = guideShellFactory;
            _mainShellFactory = mainShellFactory;
            _appSettingProcessor = appSettingProcessor;
            _signInWebPreloadService = signInWebPreloadService;
            _mainSignInService = mainSignInService;
            // Wraps LoginAsync so the command awaits the whole sign-in and any move into the main
            // phase.
            loginCommand = CommandFactory.Create(async ct => await LoginAsync());
        }

        public AppShellPhase CurrentPhase
        {
            get => _currentPhase;
            private set => this.RaiseAndSetIfChanged(ref _currentPhase, value);
        }

        public SplashShellViewModel SplashShell
        {
            get => _splashShell;
            private set => this.RaiseAndSetIfChanged(ref _splashShell, value);
        }

        public SignInShellViewModel SignInShell
        {
            get => _signInShell;
            private set => this.RaiseAndSetIfChanged(ref _signInShell, value);
        }

        public GuideShellViewModel GuideShell
        {
            get => _guideShell;
            private set => this.RaiseAndSetIfChanged(ref _guideShell, value);
        }

        public MainShellViewModel MainShell
        {
            get => _mainShell;
            private set => this.RaiseAndSetIfChanged(ref _mainShell, value);
        }

        /// <summary>
        /// The sign-in shell's sign-in; once signed in, the main shell.
        /// </summary>
        public ICommand LoginCommand => loginCommand;

        public void RecreateSplashShell() => SplashShell = _splashShellFactory();

        public void RecreateSignInShell() => SignInShell = _signInShellFactory();

        public void RecreateGuideShell() => GuideShell = _guideShellFactory();

        /// <summary>
        /// The new main shell is shown before the one it replaces is closed.
        /// </summary>
        public void RecreateMainShell()
        {
            // The old shell is kept aside so it can be closed after the new one is opened.
            _retiredMainShell = _mainShell;
            MainShell = _mainShellFactory();
            // Opening the new shell before closing the old one means MainShell is never left null
            // during the swap.
            MainShell.OnOpened();
            _retiredMainShell?.OnClosed();
            _retiredMainShell = null;
        }

        /// <summary>
        /// Enters a phase with a new shell for it. The splash signs in with what was saved and goes
        /// on to the main shell, or to the sign-in when that fails; the logout leaves the main shell
        /// for the sign-in.
        /// </summary>
        public async Task EnterPhaseAsync(AppShellPhase phase)
        {
            // A phase not listed here is ignored, and CurrentPhase stays as it was.
            switch (phase)
            {
                case AppShellPhase.Splash:
                    // Each shell is recreated before CurrentPhase changes, so a view switching on
                    // the phase finds the new shell already in place.
                    RecreateSplashShell();
                    CurrentPhase = phase;
                    // The result of the splash's sign-in picks the next phase: true goes to Main,
                    // false to SignIn.
                    await EnterPhaseAsync(await SplashShell.SignInAsync() ? AppShellPhase.Main : AppShellPhase.SignIn);
                    break;
                case AppShellPhase.SignIn:
                    RecreateSignInShell();
                    CurrentPhase = phase;
                    break;
                case AppShellPhase.Guide:
                    RecreateGuideShell();
                    CurrentPhase = phase;
                    break;
                case AppShellPhase.Main:
                    RecreateMainShell();
                    CurrentPhase = phase;
                    break;
                case AppShellPhase.Logout:
                    // The phase is set first so the view shows the logout while it runs. This case
                    // expects MainShell to be set and calls it directly.
                    CurrentPhase = phase;
                    await MainShell.LogoutAsync();
                    // The shell is closed only after its logout finishes, then dropped so the next
                    // Main entry starts fresh.
                    MainShell.OnClosed();
                    MainShell = null;
                    await EnterPhaseAsync(AppShellPhase.SignIn);
                    break;
            }
        }

        /// <summary>
        /// The main user logs out of the main shell to the sign-in; a saved account given then signs in with its
        /// saved session and the main shell opens for it. The account signed in already stays signed in.
        /// </summary>
        public async Task ChangeAccountAsync(UserInfo userInfo)
        {
            // Works only in the main phase. A user equal to the current main user's info does
            // nothing. A null user logs out to the sign-in, and another saved user logs out and
            // then signs in.
            if (CurrentPhase != AppShellPhase.Main || userInfo != null && userInfo.Equals(UserContext.MainUser?.Info))
                return;
            await EnterPhaseAsync(AppShellPhase.Logout);
            // A failed sign-in with the saved session leaves the app in the sign-in phase.
            if (userInfo != null && (await _mainSignInService.Value.SignInAsync(userInfo)).IsSuccess)
                await EnterPhaseAsync(AppShellPhase.Main);
        }

        private async Task LoginAsync()
        {
            // Ignored outside the sign-in phase; a failed sign-in keeps the sign-in shell shown.
            if (CurrentPhase == AppShellPhase.SignIn && await SignInShell.SignInAsync())
                await EnterPhaseAsync(AppShellPhase.Main);
        }
    }
}
