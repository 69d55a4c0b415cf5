using System;
using System.Threading;
using System.Threading.Tasks;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using NSubstitute;
using PlatformApi;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Core.Enums;
using ZalvoMex.Handlers;
using ZalvoMex.Infrastructure;
using ZalvoMex.Infrastructure.IPC;
using ZalvoMex.Services;
using ZalvoMex.Services.Menu;
using ZalvoMex.Services.SignIn;
using ZalvoMex.ViewModels;

namespace Security.Tests
{
    /// <summary>
    /// The shell's phases and the activation path, as AppBootstrapper joins them; the data folder
    /// is the test's own (Mono takes it from XDG_DATA_HOME).
    /// </summary>
    public class ShellTests : IDisposable
    {
        private readonly TestSettings _settings = new TestSettings();

        public void Dispose() => _settings.Dispose();

        /// <summary>
        /// Without a saved session the splash goes on to the sign-in; the sign-in shell stays signed
        /// in, so at the next start the splash signs in with the saved session and goes to the main shell.
        /// </summary>
        [Fact]
        public async Task SplashGoesToSignInWithoutSessionAndToMainWhenAutoSignInSucceeds()
        {
            using (var server = new PlatformApiServer())
            {
                server.AddAccount("user1", "secret", "One");
                Start(server);
                var shell = Locator.Current.GetService<IntegratedShellViewModel>();

                await shell.EnterPhaseAsync(AppShellPhase.Splash);

                Assert.Equal(AppShellPhase.SignIn, shell.CurrentPhase);
                Assert.True(await shell.SignInShell.SignInAsync());

                Start(server);
                shell = Locator.Current.GetService<IntegratedShellViewModel>();
                await shell.EnterPhaseAsync(AppShellPhase.Splash);

                Assert.Equal(AppShellPhase.Main, shell.CurrentPhase);
                Assert.NotNull(shell.MainShell);
                Assert.Equal("user1", UserContext.MainUser.Info.UserId);
            }
        }

        /// <summary>
        /// The main shell's open shows the tutorial through the front view controller until it is skipped;
        /// the kept flag keeps the next main shell's tutorial from showing.
        /// </summary>
        [Fact]
        public async Task MainShellShowsTheTutorialOnce()
        {
            using (var server = new PlatformApiServer())
            {
                server.AddAccount("user1", "secret", "One");
                Start(server);
                var shell = Locator.Current.GetService<IntegratedShellViewModel>();
                var frontViewController = Locator.Current.GetService<IFrontViewController>();
                await shell.EnterPhaseAsync(AppShellPhase.Splash);
                shell.LoginCommand.Execute(null);
                await GameJobsTests.Until(() => shell.CurrentPhase == AppShellPhase.Main);

                var tutorial = shell.MainShell.Tutorial;
                await GameJobsTests.Until(() => tutorial.IsShowing);
                Assert.Equal(FrontViewStatus.Showing, frontViewController.Status);
                tutorial.TutorialNextCommand.Execute(null);
                Assert.Equal(2, tutorial.CurrentDisplayStep);
                tutorial.TutorialSkipCommand.Execute(null);
                Assert.False(tutorial.IsShowing);
                await GameJobsTests.Until(() => frontViewController.Status == FrontViewStatus.Finished);

                await shell.EnterPhaseAsync(AppShellPhase.Logout);
                shell.LoginCommand.Execute(null);
                await GameJobsTests.Until(() => shell.CurrentPhase == AppShellPhase.Main);
                await GameJobsTests.Until(() => frontViewController.Status == FrontViewStatus.Skip);
                Assert.NotSame(tutorial, shell.MainShell.Tutorial);
                Assert.False(shell.MainShell.Tutorial.IsShowing);
            }
        }

        /// <summary>
        /// A later start's arguments and push reach the entry flows and the menus.
        /// </summary>
        [Fact]
        public async Task ActivationHandsTheArgumentsToTheNavigation()
        {
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
            var entryFlowNavigator = Substitute.For<IEntryFlowNavigator>();
            Locator.CurrentMutable.RegisterConstant(entryFlowNavigator);
            var navigationViewContext = Substitute.For<INavigationViewContext>();
            Locator.CurrentMutable.RegisterConstant(navigationViewContext);

            var handled = await Locator.Current.GetService<IIpcCommandHandler>().HandleAsync(
                new IpcCommand(IpcCommandType.Activate, "--app-group-code tl --game-detail 7", "notice"), CancellationToken.None);

            Assert.True(handled);
            entryFlowNavigator.Received().ResolveStoreEntryFlow("tl", "7");
            entryFlowNavigator.Received().Navigate(Arg.Any<ZalvoMex.Models.EntryFlow>());
            navigationViewContext.Received().SetCurrentMenu("notice");
        }

        /// <summary>
        /// A start on the platform stand-in's hosts; the web sign-in page (played here) ends with a
        /// login token the stand-in issued.
        /// </summary>
        private static void Start(PlatformApiServer server)
        {
            TestSettings.WriteLauncherAppConfig(TestSettings.PlatformHosts(server.Host));
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
            var signInWebViewController = Substitute.For<ISignInWebViewController>();
            signInWebViewController.ShowAsync(Arg.Any<AccountType>()).Returns(_ => new LoginWebSignInResult(server.IssueToken("user1", "secret"), 0, null));
            Locator.CurrentMutable.RegisterConstant(signInWebViewController);
        }
    }
}
