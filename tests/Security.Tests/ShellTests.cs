using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Formula.Controller;
using Formula.Controller.GamePads;
using Formula.Data.GameServices;
using Formula.Domain;
using Formula.Infrastructure.Logis;
using Formula.Services.Log.Handlers;
using Formula.Agents.PurpleOn.Models;
using Formula.Data.Game;
using Formula.Services.Platform.Exceptions;
using NSubstitute;
using PlatformApi;
using Splat;
using ReactiveUI;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Core.Enums;
using ZalvoMex.Handlers;
using ZalvoMex.Infrastructure;
using ZalvoMex.Infrastructure.IPC;
using ZalvoMex.Messages;
using ZalvoMex.Managers;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Menu;
using ZalvoMex.Services.SignIn;
using ZalvoMex.ViewModels;
using ZalvoMex.ViewModels.Settings;

namespace Security.Tests
{
    /// <summary>
    /// The shell's phases and the activation path, and what the main shell's open and logout start and
    /// end, as AppBootstrapper joins them; the data folder is the test's own (Mono takes it from XDG_DATA_HOME).
    /// </summary>
    public class ShellTests : IDisposable
    {
        private readonly TestSettings _settings = new TestSettings();

        /// <summary>
        /// The account the web sign-in page signs in.
        /// </summary>
        private string _webSignInUserId = "user1";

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
                Assert.Equal(PurpleRunStatus.NotSignedIn, ReadRunStatus());
                Assert.True(await shell.SignInShell.SignInAsync());

                Start(server);
                shell = Locator.Current.GetService<IntegratedShellViewModel>();
                await shell.EnterPhaseAsync(AppShellPhase.Splash);

                Assert.Equal(AppShellPhase.Main, shell.CurrentPhase);
                Assert.Equal(PurpleRunStatus.SignedIn, ReadRunStatus());
                Assert.NotNull(shell.MainShell);
                Assert.Equal("user1", UserContext.MainUser.Info.UserId);
            }
        }

        /// <summary>
        /// The run state in the overlay's shared memory, read as the overlay agent reads it.
        /// </summary>
        private static PurpleRunStatus ReadRunStatus()
        {
            using (var memory = MemoryMappedFile.OpenExisting(PurpleOnSharedMemoryHandler.Name))
            using (var view = memory.CreateViewAccessor(0, sizeof(int)))
                return (PurpleRunStatus)view.ReadInt32(0);
        }

        /// <summary>
        /// A kick from the platform, seen at the next platform call, is told to the user, and the shell goes through
        /// its logout to the sign-in on the window's thread (played here: the test runs what is sent to it).
        /// </summary>
        [Fact]
        public async Task KickFromThePlatformEndsInTheSignInOnTheWindowsThread()
        {
            using (var server = new PlatformApiServer())
            {
                var shell = await OpenMainShellAsync(server);
                var messages = new ConcurrentQueue<string>();
                Locator.CurrentMutable.RegisterConstant<Func<MessageBoxViewModel, Task>>(box =>
                {
                    messages.Enqueue(box.Message);
                    return Task.CompletedTask;
                });
                var windowsThread = new BlockingCollection<Action>();
                Locator.CurrentMutable.RegisterConstant<Action<Action>>(windowsThread.Add);
                server.Kick("user1", "Admin");

                try
                {
                    await Assert.ThrowsAsync<GateException>(() => UserContext.MainUser.GetUserProfileAsync());
                    Assert.True(windowsThread.TryTake(out var logout, TimeSpan.FromSeconds(10)));
                    Assert.Equal(AppShellPhase.Main, shell.CurrentPhase);
                    logout();
                }
                finally
                {
                    // The played window's thread is this test's only.
                    Locator.CurrentMutable.UnregisterCurrent<Action<Action>>();
                }

                await GameJobsTests.Until(() => shell.CurrentPhase == AppShellPhase.SignIn);
                Assert.Null(UserContext.MainUser);
                Assert.Contains(messages, x => x.Contains("Admin"));
            }
        }

        /// <summary>
        /// The build the user chooses for a game is kept with the user's settings and read back at a new start's sign-in.
        /// </summary>
        [Fact]
        public async Task ChosenBuildIsReadBackAfterANewSignIn()
        {
            using (var server = new PlatformApiServer())
            {
                server.AddGame("TL", "tl", "Throne");
                await OpenMainShellAsync(server);
                GameInfo gameInfo = null;
                await GameJobsTests.Until(() => (gameInfo = Locator.Current.GetService<IGameInfoManager>().GetGameInfoByGameId("TL")) != null);

                Locator.Current.GetService<ZalvoMex.Services.Game.IGameRequestService>().Request(new ZalvoMex.Models.GameBuildChangeRequest(gameInfo.GroupId, gameInfo));
                await GameJobsTests.Until(() => Locator.Current.GetService<IUserSettingContext>().GetCurrentUserGameGroupSetting(gameInfo.GroupId)?.SelectedGameBuildId != null);

                Start(server);
                Assert.True(await SignInAsync(Locator.Current.GetService<IntegratedShellViewModel>()));
                Assert.Equal(gameInfo.BuildId.Value, Locator.Current.GetService<IUserSettingContext>().GetCurrentUserGameGroupSetting(gameInfo.GroupId).SelectedGameBuildId);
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
        /// A saved account chosen in the account list of the main shell's user signs in with its saved
        /// session, in place of that user, and the main shell opens for it.
        /// </summary>
        [Fact]
        public async Task SavedAccountChosenInTheAccountListSignsIn()
        {
            using (var server = new PlatformApiServer())
            {
                server.AddAccount("user1", "secret", "One");
                server.AddAccount("user2", "secret", "Two");
                Start(server, "user2");
                Assert.True(await SignInAsync(Locator.Current.GetService<IntegratedShellViewModel>()));
                Start(server);
                var shell = Locator.Current.GetService<IntegratedShellViewModel>();
                Assert.True(await SignInAsync(shell));
                await shell.EnterPhaseAsync(AppShellPhase.Main);
                var accountList = Locator.Current.GetService<AccountListViewModel>();
                accountList.OnOpened();
                await GameJobsTests.Until(() => accountList.Accounts.Count == 2);

                accountList.SignInCommand.Execute(accountList.Accounts.Single(x => x.UserId == "user2"));

                await GameJobsTests.Until(() => UserContext.MainUser?.Info.UserId == "user2" && shell.CurrentPhase == AppShellPhase.Main);
                Assert.NotNull(shell.MainShell);
            }
        }

        /// <summary>
        /// The account signed in already, chosen in the account list, stays signed in in the main shell.
        /// </summary>
        [Fact]
        public async Task SignedInAccountChosenInTheAccountListStaysSignedIn()
        {
            using (var server = new PlatformApiServer())
            {
                var shell = await OpenMainShellAsync(server);
                var mainShell = shell.MainShell;
                var accountList = Locator.Current.GetService<AccountListViewModel>();
                accountList.OnOpened();
                await GameJobsTests.Until(() => accountList.Accounts.Count == 1);

                accountList.SignInCommand.Execute(accountList.Accounts.Single());

                Assert.Equal((AppShellPhase.Main, mainShell), (shell.CurrentPhase, shell.MainShell));
                Assert.True(UserContext.MainUser.IsLogged);
            }
        }

        /// <summary>
        /// My page's logout (its command sends the account change without an account; the page holds
        /// WPF types) signs the user out through the logout to the sign-in.
        /// </summary>
        [Fact]
        public async Task MyPageLogoutEndsSignedOutInTheSignIn()
        {
            using (var server = new PlatformApiServer())
            {
                server.AddAccount("user1", "secret", "One");
                Start(server);
                var shell = Locator.Current.GetService<IntegratedShellViewModel>();
                Assert.True(await SignInAsync(shell));
                await shell.EnterPhaseAsync(AppShellPhase.Main);

                MessageBus.Current.SendMessage(new ChangeAccountMessage());

                await GameJobsTests.Until(() => shell.CurrentPhase == AppShellPhase.SignIn);
                Assert.Null(UserContext.MainUser);
                Assert.Null(shell.MainShell);
            }
        }

        /// <summary>
        /// My page shows, as it opens, the signed-in user's coin balance from the platform. The page holds WPF
        /// images, so the test asks what it calls: the main user's balance.
        /// </summary>
        [Fact]
        public async Task MyPageBalanceIsThePlatformsBalanceOfTheSignedInUser()
        {
            using (var server = new PlatformApiServer())
            {
                server.AddAccount("user1", "secret", "One");
                server.SetCoins("user1", 1200);
                Start(server);

                Assert.True(await SignInAsync(Locator.Current.GetService<IntegratedShellViewModel>()));

                Assert.Equal(1200, (await UserContext.MainUser.GetCoinBalanceAsync()).Balance);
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
        /// A game id that the catalogue doesn't hold leads where no game id does: the launcher's own entry.
        /// </summary>
        [Fact]
        public async Task ActivationWithAnUnknownGameIdTakesTheLaunchersEntry()
        {
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
            var entryFlowNavigator = Substitute.For<IEntryFlowNavigator>();
            Locator.CurrentMutable.RegisterConstant(entryFlowNavigator);

            Assert.True(await Locator.Current.GetService<IIpcCommandHandler>().HandleAsync(new IpcCommand(IpcCommandType.Activate, "--game-id nowhere", null), CancellationToken.None));

            entryFlowNavigator.Received().ResolvePurpleShortcutEntryFlow();
        }

        /// <summary>
        /// The sign-in phase's sign-in on the web page; the user stays signed in.
        /// </summary>
        private static async Task<bool> SignInAsync(IntegratedShellViewModel shell)
        {
            await shell.EnterPhaseAsync(AppShellPhase.SignIn);
            return await shell.SignInShell.SignInAsync();
        }

        /// <summary>
        /// A start on the platform stand-in's hosts; the web sign-in page (played here) ends with a
        /// login token the stand-in issued for the user.
        /// </summary>
        private void Start(PlatformApiServer server, string userId = null)
        {
            TestSettings.WriteLauncherAppConfig(TestSettings.PlatformHosts(server.Host));
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
            var signInWebViewController = Substitute.For<ISignInWebViewController>();
            signInWebViewController.ShowAsync(Arg.Any<AccountType>()).Returns(_ => new LoginWebSignInResult(server.IssueToken(userId ?? _webSignInUserId, "secret"), 0, null));
            Locator.CurrentMutable.RegisterConstant(signInWebViewController);
        }

        /// <summary>
        /// A start whose sign-in shell signs user1 in and goes on to the main shell.
        /// </summary>
        private async Task<IntegratedShellViewModel> OpenMainShellAsync(PlatformApiServer server)
        {
            server.AddAccount("user1", "secret", "One");
            Start(server);
            var shell = Locator.Current.GetService<IntegratedShellViewModel>();
            await shell.EnterPhaseAsync(AppShellPhase.SignIn);
            shell.LoginCommand.Execute(null);
            Assert.True(SpinWait.SpinUntil(() => shell.CurrentPhase == AppShellPhase.Main, TimeSpan.FromSeconds(30)));
            return shell;
        }

        /// <summary>
        /// The main shell's open starts following the pads: one that connects later shows in the controller tab.
        /// </summary>
        [Fact]
        public async Task PadConnectedAfterTheMainShellOpensShowsInTheControllerTab()
        {
            var controllerPath = TestSettings.PathOf("purple-controller");
            Directory.CreateDirectory(controllerPath);
            try
            {
                using (var server = new PlatformApiServer())
                {
                    await OpenMainShellAsync(server);
                    var tab = new ControllerSettingViewModel(Locator.Current.GetService<AppSettingService>(), Locator.Current.GetService<ILogHandler>(),
                                                             Locator.Current.GetService<IGamePadService>(), Locator.Current.GetService<IPurpleZoneAgentService>());
                    tab.OnOpened();

                    ((GamePadHandler)Locator.Current.GetService<IGamePadHandler>()).Connect();

                    Assert.Equal(1, tab.ConnectedGamePadCount);
                    Assert.True(tab.HasConnectedGamePad);
                }
            }
            finally
            {
                Directory.Delete(controllerPath);
            }
        }

        /// <summary>
        /// Once the main shell is open, the status refresh timer finds an installed game whose folder was
        /// deleted outside the launcher. The timers' periods are the test's: the program's are minutes and hours.
        /// </summary>
        [Fact]
        public async Task StatusRefreshTimerFindsAGameDeletedOutsideTheLauncher()
        {
            using (var jobs = new GameJobsTests())
            using (var schedulingService = new SchedulingService(Substitute.For<ILogHandler>(), TimeSpan.FromMilliseconds(300), TimeSpan.FromHours(1), TimeSpan.FromHours(1)))
            {
                jobs._afterStart = () => Locator.CurrentMutable.RegisterConstant<ISchedulingService>(schedulingService);
                await jobs.SignInAsync(allowed: true);
                await jobs.UpdateAsync();
                var context = Locator.Current.GetService<IProgressContextManager>().Get(jobs._gameInfo.BuildId);
                await GameJobsTests.Until(() => context.GameServiceStatus == GameServiceStatus.Installed);

                Directory.Delete(jobs._gameInfo.UpdateInfo.TargetDirectory, true);

                await GameJobsTests.Until(() => context.GameServiceStatus == GameServiceStatus.NotInstalled);
            }
        }

        /// <summary>
        /// The main shell's open asks the platform for the internet cafe: the game run's check and the log see it.
        /// </summary>
        [Fact]
        public async Task InternetCafeComesFromThePlatformWhenTheMainShellOpens()
        {
            using (var server = new PlatformApiServer { InternetCafe = true })
            {
                await OpenMainShellAsync(server);

                Assert.True(SpinWait.SpinUntil(() => Locator.Current.GetService<IInternetCafeHandler>().IsInternetCafe, TimeSpan.FromSeconds(10)));
                Assert.True(Locator.Current.GetService<ILogisService>().IsInternetCafe);
            }
        }

        /// <summary>
        /// The main shell's logout signs the sub-users out with the main user.
        /// </summary>
        [Fact]
        public async Task LogoutSignsTheSubUsersOutWithTheMainUser()
        {
            using (var server = new PlatformApiServer())
            {
                server.AddAccount("sub1", "secret", "Sub");
                var shell = await OpenMainShellAsync(server);
                _webSignInUserId = "sub1";
                Assert.True((await Locator.Current.GetService<SubSignInService>().SignInAsync(default(AccountType), false)).IsSuccess);
                var subUser = UserContext.SubUsers.Single();

                await shell.EnterPhaseAsync(AppShellPhase.Logout);

                Assert.Equal(AppShellPhase.SignIn, shell.CurrentPhase);
                Assert.Null(UserContext.MainUser);
                Assert.Empty(UserContext.SubUsers);
                Assert.False(subUser.IsLogged);
            }
        }
    }
}
