/*
 * The program's single shell window. It hosts its view model's splash, sign-in, guide and main
 * shells and shows one phase's overlay at a time. The constructor follows the view model through
 * ReactiveUI: each shell change goes to its host, and each phase change runs ShowPhase. Closing is
 * cancelled and passed to AppSettingProcessor unless AppManager has begun exiting. Services come
 * from Splat lazily, on first use.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using ReactiveUI;
using Splat;
using Formula.Services.Log.Handlers;
using Formula.Storage;
using Formula.View.Core;
using ZalvoMex.Controls;
using ZalvoMex.Cef;
using ZalvoMex.Core.Enums;
using ZalvoMex.Services;
using ZalvoMex.ViewModels;

using ZalvoMex.Views.Bases;

namespace ZalvoMex
{
    public partial class IntegratedShellWindow : IAppShellWindow
    {
        private readonly Lazy<AppSettingProcessor> _appSettingProcessor = new Lazy<AppSettingProcessor>(() => Locator.Current.GetService<AppSettingProcessor>());
        private readonly Lazy<ILogHandler> _logHandler = new Lazy<ILogHandler>(() => Locator.Current.GetService<ILogHandler>());
        private readonly Lazy<ISpecialTooltipService> _specialTooltipService = new Lazy<ISpecialTooltipService>(() => Locator.Current.GetService<ISpecialTooltipService>());
        private readonly Lazy<IFileStorageService> _fileStorageService = new Lazy<IFileStorageService>(() => Locator.Current.GetService<IFileStorageService>());
        private readonly Lazy<INavigateService> _navigateService = new Lazy<INavigateService>(() => Locator.Current.GetService<INavigateService>());
        private readonly Lazy<IWindowLayoutController> _windowLayoutController = new Lazy<IWindowLayoutController>(() => Locator.Current.GetService<IWindowLayoutController>());

        private Rect? _restoreRect;
        private bool _applyWindowLayout;
        private bool _isApplyingWindowPlacement;

        public IntegratedShellWindow(IntegratedShellViewModel viewModel)
        {
            InitializeComponent();
            ViewModel = viewModel;
            // WhenAnyValue emits the current value at once, so the hosts are filled before the
            // window shows. A null shell clears its router.
            this.WhenAnyValue(x => x.ViewModel.MainShell).Subscribe(x => MainShellHost.ViewModel = x);
            this.WhenAnyValue(x => x.ViewModel.SplashShell).Subscribe(x => SplashRoutedViewHost.Router = x?.Router);
            this.WhenAnyValue(x => x.ViewModel.SignInShell).Subscribe(x => SignInRoutedViewHost.Router = x?.Router);
            this.WhenAnyValue(x => x.ViewModel.GuideShell).Subscribe(x => GuideRoutedViewHost.Router = x?.Router);
            // Phase changes affect visibility only, and the shells stay in their hosts.
            this.WhenAnyValue(x => x.ViewModel.CurrentPhase).Subscribe(ShowPhase);
            MinimizeButton.Click += (sender, e) => WindowState = WindowState.Minimized;
            // Switches between maximized and normal, so a minimized window becomes maximized.
            MaximizeButton.Click += (sender, e) => WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
            Closing += OnClosing;
        }

        /// <summary>
        /// The close button goes through AppSettingProcessor, which follows the general setting (the tray, or the
        /// exit); once the program exits (there, or from the tray), its end of the application closes the window.
        /// </summary>
        private async void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // During exit the close is let through, which is how AppManager's shutdown closes the
            // window.
            if (AppManager.IsExiting)
                return;
            // Set before the await: the handler returns to WPF at its first await, so a later
            // assignment would have no effect.
            e.Cancel = true;
            // The decision between hiding to the tray and exiting the program is made there.
            await _appSettingProcessor.Value.CloseAsync();
        }

        public IScreen SplashShell => ViewModel.SplashShell;

        public IScreen SignInShell => ViewModel.SignInShell;

        public IScreen MainShell => ViewModel.MainShell;

        public IScreen GuideShell => ViewModel.GuideShell;

        /// <summary>
        /// These rebuild a shell on the view model. If the view model raises the change, the
        /// subscriptions above hand the new shell to its host.
        /// </summary>
        public void RecreateSplashShell() => ViewModel.RecreateSplashShell();

        public void RecreateSignInShell() => ViewModel.RecreateSignInShell();

        public void RecreateGuideShell() => ViewModel.RecreateGuideShell();

        public void RecreateMainShell() => ViewModel.RecreateMainShell();

        /// <summary>
        /// Each phase shows its overlay over the main shell; the splash placeholder goes once the
        /// splash is over.
        /// </summary>
        private void ShowPhase(AppShellPhase phase)
        {
            // Each of the four named phases shows only its own overlay. Any other phase collapses
            // them all and leaves the main shell showing beneath.
            SplashOverlay.Visibility = phase == AppShellPhase.Splash ? Visibility.Visible : Visibility.Collapsed;
            SignInOverlay.Visibility = phase == AppShellPhase.SignIn ? Visibility.Visible : Visibility.Collapsed;
            GuideOverlay.Visibility = phase == AppShellPhase.Guide ? Visibility.Visible : Visibility.Collapsed;
            LogoutView.Visibility = phase == AppShellPhase.Logout ? Visibility.Visible : Visibility.Collapsed;
            // Runs on every phase change after the splash, not only the first one.
            if (phase != AppShellPhase.Splash)
                Views.SplashPlaceholder.DestorySplash();
        }
    }
}
