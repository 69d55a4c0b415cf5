using System;
using System.Windows.Input;
using ZalvoMex.Core.Enums;
using ZalvoMex.Services;
using ZalvoMex.Services.SignIn;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// Top shell that switches among splash, sign-in, guide and main shells by app phase.
    /// </summary>
    public class IntegratedShellViewModel : PurpleShellViewModelBase
    {
        /// <summary>
        /// Factories create a new shell for each phase entry rather than reusing one.
        /// </summary>
        private readonly Func<SplashShellViewModel> _splashShellFactory;
        private readonly Func<SignInShellViewModel> _signInShellFactory;
        private readonly Func<GuideShellViewModel> _guideShellFactory;
        private readonly Func<MainShellViewModel> _mainShellFactory;
        private readonly Lazy<AppSettingProcessor> _appSettingProcessor;
        private readonly Lazy<SignInWebPreloadService> _signInWebPreloadService;

        private SplashShellViewModel _splashShell;

        private SignInShellViewModel _signInShell;

        private GuideShellViewModel _guideShell;

        private MainShellViewModel _mainShell;

        /// <summary>
        /// The main shell being replaced, kept until it can be closed after a new one is shown.
        /// </summary>
        private MainShellViewModel _retiredMainShell;

        private AppShellPhase _currentPhase;

        private readonly ICommand loginCommand;
    }
}
