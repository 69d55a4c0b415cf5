using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Domain;
using Formula.Data.Modules;
using Formula.Services.Log.Handlers;
using Formula.States.Configuration;
using NSubstitute;
using PatchServer;
using PlatformApi;
using ReactiveUI;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Core.Enums;
using ZalvoMex.Managers;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Models.Install;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.Presenters;
using ZalvoMex.Services.SignIn;
using ZalvoMex.ViewModels;

namespace Security.Tests
{
    /// <summary>
    /// The game jobs as AppBootstrapper joins them, through the pipeline's channels, against the
    /// patch stand-in and the native updater's stand-in, on the game of the platform stand-in's catalogue
    /// that the main shell's open loads after a sign-in; the game is tests/MadeUpGame.
    /// </summary>
    public class GameJobsTests : IDisposable
    {
        private readonly TestSettings _settings = new TestSettings();
        private static readonly byte[] _game = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MadeUpGame.exe"));
        internal readonly string _gameId = "game" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly PatchFileServer _server = new PatchFileServer();
        internal readonly PlatformApiServer _platform = new PlatformApiServer();
        private readonly string _userId = Guid.NewGuid().ToString("N");
        /// <summary>
        /// The message boxes shown, each answered as the user would: true presses the positive button, false the
        /// negative one, null closes the box.
        /// </summary>
        internal readonly ConcurrentQueue<MessageBoxViewModel> _messageBoxes = new ConcurrentQueue<MessageBoxViewModel>();
        internal bool? _answer;
        /// <summary>
        /// Run after the start registered the services, before the sign-in: what a test gives the program in their place.
        /// </summary>
        internal Action _afterStart;

        /// <summary>
        /// The game as the program loaded it; set by the sign-in.
        /// </summary>
        internal GameInfo _gameInfo;

        /// <summary>
        /// The platform stand-in's catalogue holds the game; the patch stand-in serves it, with its service
        /// info's exe and argument.
        /// </summary>
        public GameJobsTests()
        {
            _platform.AddAccount(_userId, "secret", "Player");
            _platform.AddGame(_gameId, _gameId.ToLowerInvariant(), _gameId);
            Publish(1, "a 1");
            File.WriteAllText(Path.Combine(_server.Root, _gameId, "service.txt"), "exeFileName=Game.exe\ngameArgument=-realm x\n");
        }

        /// <summary>
        /// Where the patch stand-in serves the game's files from.
        /// </summary>
        internal string ServedPath(string path) => Path.Combine(_server.Root, _gameId, path);

        private IGameJobBuilderFactory _factory => Locator.Current.GetService<IGameJobBuilderFactory>();

        private IGameJobPipeline _pipeline => Locator.Current.GetService<IGameJobPipeline>();

        [Fact]
        public async Task Update_BringsVersion2ThroughTheUpdateChannelWithTheProgressThePresentersShow()
        {
            await SignInAsync(allowed: true);
            await UpdateAsync();
            Publish(2, "a 2");

            var job = new JobRecorder(Locator.Current.GetService<IPresenterServiceProvider>());
            await _pipeline.StartAsync(_gameInfo.BuildId, _factory.Get(new GameUpdateContext(_gameInfo, UpdateMode.Update, UpdateRequestType.Normal), job.UpdateHandler(_gameInfo)));

            Assert.True((await job.Finished).GameStateResult.IsSuccess);
            Assert.Contains(job.Progress, p => p.InnerProgress.UpdateProgressType == UpdateProgressType.Download && p.InnerProgress.Download == 100 && p.GlobalUpdateVersion == 2);
            Assert.Equal("a 2", File.ReadAllText(PathOf("data/a.pak")));
            var shown = Locator.Current.GetService<IProgressContextManager>().Get(_gameInfo.BuildId);
            Assert.Equal((GameServiceStatus.Updating, 100d, true, 1L), (shown.GameServiceStatus, shown.ProgressContext.Progress, shown.ProgressContext.IsDownloadCompleted, shown.ProgressContext.TotalFileCount));
        }

        [Fact]
        public async Task CheckFiles_RepairsACorruptedFile()
        {
            await SignInAsync(allowed: true);
            await UpdateAsync();
            File.WriteAllText(PathOf("data/a.pak"), "broken");

            var job = new JobRecorder();
            await _pipeline.StartAsync(_gameInfo.BuildId, _factory.Get(new GameUpdateContext(_gameInfo, UpdateMode.CheckFiles, UpdateRequestType.Normal), job.CheckFilesHandler(_gameInfo)));

            Assert.True((await job.Finished).GameStateResult.IsSuccess);
            Assert.Equal("a 1", File.ReadAllText(PathOf("data/a.pak")));
        }

        [Fact]
        public async Task Uninstall_RemovesTheFilesAndTheUninstallKey()
        {
            await SignInAsync(allowed: true);
            await UpdateAsync();
            var registry = Locator.Current.GetService<IGameUninstallRegistryService>();
            registry.CreateUninstallRegistry(_gameInfo);

            var job = new JobRecorder();
            await _pipeline.StartAsync(_gameInfo.BuildId, _factory.Get(new GameUninstallContext(_gameInfo, false), new GameUninstallJobHandler(_gameInfo, false, false, null, job.OnProgress, job.OnChange, job.OnDone, job.OnDone)));

            var result = await job.Finished;
            Assert.True(result.GameStateResult.IsSuccess);
            Assert.Equal(GameServiceStatus.NotInstalled, result.GameServiceStatus);
            Assert.False(Locator.Current.GetService<IGameChecker>().CheckInstallation(_gameInfo));
            Assert.False(Directory.Exists(_gameInfo.UpdateInfo.TargetDirectory));
            Assert.Null(registry.GetUninstallRegistryInfo(_gameInfo.UpdateInfo.TargetDirectory, _gameInfo));
        }

        /// <summary>
        /// The play manager's install: the prerequisite's count shows, the game stays Installing
        /// until the download that follows as the next job.
        /// </summary>
        [Fact]
        public async Task Install_RunsThePrerequisitesWritesTheKeyAndDownloadsThroughTheNextJob()
        {
            await SignInAsync(allowed: true);
            Require("/exit /quiet");
            var folder = Path.Combine(_server.Root, "chosen");
            var gamePlayManager = Locator.Current.GetService<IGamePlayManager>();
            var shown = Locator.Current.GetService<IProgressContextManager>().Get(_gameInfo.BuildId);
            var statuses = new ConcurrentQueue<GameServiceStatus>();
            await gamePlayManager.StartAsync();

            using (shown.WhenAnyValue(x => x.GameServiceStatus).Subscribe(statuses.Enqueue))
            {
                await gamePlayManager.StartInstallAsync(_gameInfo, UpdateRequestType.Normal, new GameInstallationOptions(_gameInfo, folder, null, false, 0, true));
                await Until(() => shown.GameServiceStatus == GameServiceStatus.Installed);
            }

            Assert.Equal(new[] { GameServiceStatus.Installing, GameServiceStatus.Updating, GameServiceStatus.Installed }, statuses.SkipWhile(x => x != GameServiceStatus.Installing).ToArray());
            Assert.Equal((1, 1), (shown.ProgressContext.RequirementPackageCount, shown.ProgressContext.TotalRequirementPackageCount));
            Assert.False(Locator.Current.GetService<IRequirementPackageService>().GetNeedsInstalled(_gameInfo));
            Assert.NotNull(Locator.Current.GetService<IGameUninstallRegistryService>().GetUninstallRegistryInfo(folder, _gameInfo));
            Assert.Equal("a 1", File.ReadAllText(Path.Combine(folder, "data", "a.pak")));
            Assert.True(Locator.Current.GetService<IGameChecker>().CheckInstallation(_gameInfo));
        }

        /// <summary>
        /// The platform signs no update of a game the user has not bought: the update ends with its refusal,
        /// and nothing is installed.
        /// </summary>
        [Fact]
        public async Task Update_OfAGameTheUserHasNotBoughtEndsWithThePlatformsRefusal()
        {
            await SignInAsync(allowed: true, bought: false);

            var result = (await (await UpdateAsync()).Finished).GameStateResult;

            Assert.False(result.IsSuccess);
            Assert.Equal("the game is not the user's", result.GameServiceError);
            Assert.False(Locator.Current.GetService<IGameChecker>().CheckInstallation(_gameInfo));
        }

        /// <summary>
        /// After a logout, the next user's sign-in and the main shell's open give the game's users of that user,
        /// none of the last one's.
        /// </summary>
        [Fact]
        public async Task AfterALogoutTheNextUsersOpenHasThatUsersGameUsersOnly()
        {
            var last = await SignInAsync(allowed: true);
            var shell = Locator.Current.GetService<IntegratedShellViewModel>();
            await shell.EnterPhaseAsync(AppShellPhase.Logout);
            var next = Guid.NewGuid().ToString("N");
            _platform.AddAccount(next, "secret", "Next");
            _platform.Allow(next, "purchased", _gameId);
            Locator.Current.GetService<ISignInWebViewController>().ShowAsync(Arg.Any<AccountType>()).Returns(_ => new LoginWebSignInResult(_platform.IssueToken(next, "secret"), 0, null));

            Assert.True(await shell.SignInShell.SignInAsync());
            await shell.EnterPhaseAsync(AppShellPhase.Main);

            var gameUserContext = Locator.Current.GetService<IGameUserContext>();
            await Until(() => gameUserContext.GetMainGameUser(_gameInfo.BuildId)?.UserId == next);
            Assert.DoesNotContain(gameUserContext.AllGameUsers, x => x.UserId == last.UserId);
            // The update services, stopped at the logout, start again with the next user's main shell.
            await Until(() => Locator.Current.GetService<ZalvoMex.Services.UpdateCenter.IUpdateCenterTaskHandler>().IsEnabled);
            await Locator.Current.GetService<IGamePlayManager>().StartInstallAsync(_gameInfo, UpdateRequestType.Normal);
            await Until(() => Locator.Current.GetService<IGameChecker>().CheckInstallation(_gameInfo));
        }

        /// <summary>
        /// The controller queues no job while stopped; once started again, the job runs on the build's channel.
        /// </summary>
        [Fact]
        public async Task Controller_QueuesJobsOnlyWhileStarted()
        {
            await SignInAsync(allowed: true);
            var controller = Locator.Current.GetService<IGamePlayController>();
            await controller.StopAsync();
            await controller.UpdateAsync(_gameInfo, new JobRecorder().UpdateHandler(_gameInfo));
            Assert.False(_pipeline.IsExistedJob(new GameUser(_gameInfo.BuildId, "user1")));

            await controller.StartAsync();
            var job = new JobRecorder();
            await controller.UpdateAsync(_gameInfo, job.UpdateHandler(_gameInfo));

            Assert.True((await job.Finished).GameStateResult.IsSuccess);
            Assert.Equal("a 1", File.ReadAllText(PathOf("data/a.pak")));
        }

        /// <summary>
        /// After the sign-in and the main shell's open, the catalogue's game that the user bought installs into
        /// the install path the user set, and runs for the user with its service info's argument and the
        /// arguments the factory makes for the user, until the game ends.
        /// </summary>
        [Fact]
        public async Task CatalogueGame_InstallsAndRunsWithItsServiceInfosArgumentUntilItEnds()
        {
            var gameUser = await SignInAsync(allowed: true);
            var playManager = Locator.Current.GetService<IGamePlayManager>();
            await playManager.StartInstallAsync(_gameInfo, UpdateRequestType.Normal, null);
            await Until(() => File.Exists(PathOf("data/a.pak")) && Locator.Current.GetService<IGameChecker>().CheckInstallation(_gameInfo));
            Assert.Equal(Path.Combine(_server.Root, "installed", _gameId), _gameInfo.UpdateInfo.TargetDirectory);

            await playManager.RunGameAsync(gameUser.UserId, _gameInfo);

            var arguments = PathOf("arguments.txt");
            await Until(() => File.Exists(arguments) && File.ReadAllText(arguments).Length > 0);
            var expected = (await Locator.Current.GetService<IGameArgumentsFactory>().CreateAsync(_gameInfo, gameUser, "TOKEN", null, 0)).ToArguments();
            Assert.StartsWith("-realm x /", File.ReadAllText(arguments));
            Assert.Matches("^" + System.Text.RegularExpressions.Regex.Escape(expected).Replace("TOKEN", "\\S+") + "$", File.ReadAllText(arguments));
            Assert.Equal(GamePlayingStatus.Playing, gameUser.PlayingStatus);
            Assert.True(gameUser.IsRunningProcess);
            File.WriteAllText(PathOf("end"), string.Empty);
            await Until(() => gameUser.PlayingStatus == GamePlayingStatus.None);
            Assert.False(gameUser.IsRunningProcess);
        }

        /// <summary>
        /// A game started where the general setting sends the launcher to the tray: the launcher (the tray, played) goes
        /// there, and comes back once the game quits, through the play monitor started at the sign-in.
        /// </summary>
        [Fact]
        public async Task Run_WithMinimizeToTrayBringsTheLauncherBackOnceTheGameQuits()
        {
            var tray = Substitute.For<ISystemTrayService>();
            _afterStart = () => Locator.CurrentMutable.RegisterConstant(tray);
            var gameUser = await SignInAsync(allowed: true);
            var appSettingService = Locator.Current.GetService<AppSettingService>();
            appSettingService.GetSetting<GeneralSetting>().StartGameAppBehavior = Formula.Domain.StartGameAppBehavior.MinimizeToTray;
            var running = true;
            Locator.Current.GetService<IPurpleZoneAgentService>().CheckRunGameAsync(Arg.Any<string>(), Arg.Any<string>()).Returns(_ => running);
            await UpdateAsync();

            await Locator.Current.GetService<IGamePlayManager>().RunGameAsync(gameUser.UserId, _gameInfo);

            await Until(() => gameUser.IsRunningProcess && tray.ReceivedCalls().Any(x => x.GetMethodInfo().Name == nameof(ISystemTrayService.Minimize)));
            File.WriteAllText(PathOf("end"), string.Empty);
            await Until(() => !gameUser.IsRunningProcess);
            running = false;
            await Until(() => tray.ReceivedCalls().Any(x => x.GetMethodInfo().Name == nameof(ISystemTrayService.Normalize)));
        }

        /// <summary>
        /// A game with an update waiting is not run as it stands: once the user agrees, the update
        /// runs and the game starts after it.
        /// </summary>
        [Fact]
        public async Task Run_OfAGameWithAnUpdateWaitingUpdatesFirstThenRuns()
        {
            var gameUser = await SignInAsync(allowed: true);
            await UpdateAsync();
            Publish(2, "a 2");
            _answer = true;

            await Locator.Current.GetService<IGamePlayManager>().RunGameAsync(gameUser.UserId, _gameInfo);

            await Until(() => gameUser.IsRunningProcess);
            Assert.Equal("a 2", File.ReadAllText(PathOf("data/a.pak")));
            File.WriteAllText(PathOf("end"), string.Empty);
            await Until(() => !gameUser.IsRunningProcess);
        }

        /// <summary>
        /// An update the play manager starts queues the toasts of its start and of its end (the alarms are on by default).
        /// </summary>
        [Fact]
        public async Task Update_QueuesTheToastsOfItsStartAndEnd()
        {
            await SignInAsync(allowed: true);
            await UpdateAsync();
            Publish(2, "a 2");
            var notificationService = (NotificationService)Locator.Current.GetService<INotificationService>();
            var toasts = new ConcurrentQueue<string>();

            Assert.True(await Locator.Current.GetService<IGamePlayManager>().StartUpdateAsync(null, _gameInfo, UpdateRequestType.Normal));

            await Until(() =>
            {
                if (notificationService.TryDequeue(out var toast))
                    toasts.Enqueue(toast.Message);
                return toasts.Contains("The update is complete.");
            });
            Assert.Equal("a 2", File.ReadAllText(PathOf("data/a.pak")));
            Assert.Equal(new[] { "The update has started.", "The update is complete." }, toasts);
        }

        /// <summary>
        /// A game the user has not bought stops at the check before play: the user is told in a message
        /// box, and its "OK" leaves the game unstarted.
        /// </summary>
        [Fact]
        public async Task Run_OfAnUnpurchasedGameStopsAtThePolicyCheck()
        {
            var gameUser = await SignInAsync(allowed: false);
            _answer = true;
            await UpdateAsync();

            await Locator.Current.GetService<IGamePlayManager>().RunGameAsync(gameUser.UserId, _gameInfo);

            var messageBox = Assert.Single(_messageBoxes);
            Assert.Contains(nameof(ZalvoMex.PolicyValidator.DeficientPolicy.NeedPurchase), messageBox.Message);
            Assert.Equal(("OK", true), (messageBox.Confirm, messageBox.DialogResult));
            Assert.False(File.Exists(PathOf("arguments.txt")));
            Assert.False(gameUser.IsRunningProcess);
        }

        /// <summary>
        /// A prerequisite whose installer fails keeps the game from running and is not recorded
        /// as installed, so that the next run tries it again.
        /// </summary>
        [Fact]
        public async Task Run_StopsAtAPrerequisiteThatFails_WhichIsNotRecordedAsInstalled()
        {
            var gameUser = await SignInAsync(allowed: true);
            await UpdateAsync();
            Require("/fail");

            Assert.False(await Locator.Current.GetService<IGamePlayManager>().RunGameAsync(gameUser.UserId, _gameInfo));

            Assert.True(Locator.Current.GetService<IRequirementPackageService>().GetNeedsInstalled(_gameInfo));
            Assert.False(File.Exists(PathOf("arguments.txt")));
        }

        /// <summary>
        /// GameAutoService installs the build the user reserved, and the reservation is completed.
        /// </summary>
        [Fact]
        public async Task ReservedInstall_IsRunByGameAutoService()
        {
            await SignInAsync(allowed: true);
            var reservations = Locator.Current.GetService<IReservedInstallationService>();
            Assert.True(await reservations.ReserveAsync(_gameInfo));

            await Locator.Current.GetService<GameAutoService>().InstallReservedGamesAsync();

            await Until(() => Locator.Current.GetService<IGameChecker>().CheckInstallation(_gameInfo));
            Assert.Equal("a 1", File.ReadAllText(PathOf("data/a.pak")));
            await Until(() => UserContext.MainUser.NcClient.GetReservedInstallationGameInfoAsync(_gameInfo.AppGroupCode).GetAwaiter().GetResult().IsCompleted);
        }

        public void Dispose()
        {
            _server.Dispose();
            _platform.Dispose();
            _settings.Dispose();
        }

        /// <summary>
        /// A new start on the platform stand-in's hosts and the patch stand-in's, with the user's install path
        /// in the patch stand-in's folder; the user signs in on the web page and the main shell opens, which
        /// loads the catalogue and the user's game users, then starts the update services. The platform stand-in
        /// sells the game to the user unless told not to; allowed, the user passes every check before play. The message
        /// box window is played, answering as the test says.
        /// </summary>
        internal async Task<GameUser> SignInAsync(bool allowed, bool bought = true)
        {
            var appGroupCode = _gameId.ToLowerInvariant();
            if (bought)
                _platform.Allow(_userId, "purchased", _gameId);
            foreach (var what in allowed ? new[] { "allowed/allgameapps", "allowed/" + appGroupCode, "playtime/" + appGroupCode, "playable/" + appGroupCode } : new[] { "allowed/allgameapps", "allowed/" + appGroupCode, "playtime/" + appGroupCode })
                _platform.Allow(_userId, what.Split('/')[0], what.Split('/')[1]);
            var gameUserContext = await OpenAsync(_platform, _userId, _server.Host, Path.Combine(_server.Root, "installed"), ShowMessageBox, _afterStart);
            await Until(() => (_gameInfo = Locator.Current.GetService<IGameInfoManager>().GetGameInfoByGameId(_gameId)) != null && gameUserContext.GetMainGameUser(_gameInfo.BuildId) != null);
            Assert.True(await Locator.Current.GetService<UpdateServiceStarter>().StartServicesAsync());
            return gameUserContext.GetMainGameUser(_gameInfo.BuildId);
        }

        /// <summary>
        /// A start on the platform stand-in's and the patch stand-in's hosts, with the user's install path; the
        /// user signs in on the web page (played) and the main shell opens.
        /// </summary>
        internal static async Task<IGameUserContext> OpenAsync(PlatformApiServer platform, string userId, string patchHost, string gameInstallPath,
                                                               Func<MessageBoxViewModel, Task> messageBoxWindow = null, Action afterStart = null)
        {
            await StartAndSignInAsync(platform, userId, patchHost, gameInstallPath, new string[0], messageBoxWindow, afterStart);
            await Locator.Current.GetService<IntegratedShellViewModel>().EnterPhaseAsync(AppShellPhase.Main);
            return Locator.Current.GetService<IGameUserContext>();
        }

        /// <summary>
        /// A start with the arguments on the platform stand-in's and the patch stand-in's hosts (the games' update
        /// server; the launcher's own is the shipped PurpleDome.config's), with the user's install path, and the user's sign-in on the web page (played). The dialogs, the agent and the module
        /// service and checker are played.
        /// </summary>
        internal static async Task StartAndSignInAsync(PlatformApiServer platform, string userId, string patchHost, string gameInstallPath, string[] arguments,
                                                       Func<MessageBoxViewModel, Task> messageBoxWindow = null, Action afterStart = null)
        {
            TestSettings.WriteLauncherAppConfig(TestSettings.PlatformHosts(platform.Host) + $", \"GameUpdateHost\": \"{patchHost}\"");
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(arguments));
            afterStart?.Invoke();
            var appSettingService = Locator.Current.GetService<AppSettingService>();
            var generalSetting = appSettingService.GetSetting<GeneralSetting>();
            generalSetting.GameInstallPath = gameInstallPath;
            appSettingService.SaveSetting(generalSetting);
            var signInWebViewController = Substitute.For<ISignInWebViewController>();
            signInWebViewController.ShowAsync(Arg.Any<AccountType>()).Returns(_ => new LoginWebSignInResult(platform.IssueToken(userId, "secret"), 0, null));
            Locator.CurrentMutable.RegisterConstant(signInWebViewController);
            Locator.CurrentMutable.RegisterConstant(messageBoxWindow ?? (messageBox => Task.CompletedTask));
            Locator.CurrentMutable.RegisterConstant(Substitute.For<IModuleService>());
            Locator.CurrentMutable.RegisterConstant(Substitute.For<IModuleChecker>());
            Locator.CurrentMutable.RegisterConstant(Substitute.For<IPurpleZoneAgentService>());
            Assert.True((await Locator.Current.GetService<MainSignInService>().SignInAsync(default(AccountType), false)).IsSuccess);
        }

        /// <summary>
        /// Waits until the condition holds; the test fails if it does not within a minute.
        /// </summary>
        internal static async Task Until(Func<bool> condition)
        {
            var waited = Task.Delay(TimeSpan.FromMinutes(1));
            while (!condition())
            {
                Assert.False(waited.IsCompleted, "the condition was not met in time");
                await Task.Delay(50);
            }
        }

        /// <summary>
        /// The message box window, played: the box is kept and answered as the test says.
        /// </summary>
        private Task ShowMessageBox(MessageBoxViewModel messageBox)
        {
            _messageBoxes.Enqueue(messageBox);
            (_answer == true ? messageBox.ConfirmCommand : _answer == false ? messageBox.CancelCommand : null)?.Execute(null);
            return Task.CompletedTask;
        }

        internal string PathOf(string file) => Path.Combine(_gameInfo.UpdateInfo.TargetDirectory, file);

        /// <summary>
        /// The game needs one package, whose installer is the made-up game run with the arguments.
        /// </summary>
        private void Require(string arguments)
        {
            var requirements = Path.Combine(_server.Root, _gameId, "requirements");
            Directory.CreateDirectory(requirements);
            File.WriteAllBytes(Path.Combine(requirements, "Prerequisite.exe"), _game);
            File.WriteAllText(Path.Combine(requirements, "list"), "Runtime|Prerequisite.exe|" + arguments + "\n");
        }

        private void Publish(int version, string pak)
        {
            var folder = Path.Combine(_server.Root, _gameId, version.ToString());
            Directory.CreateDirectory(Path.Combine(folder, "data"));
            File.WriteAllBytes(Path.Combine(folder, "Game.exe"), _game);
            File.WriteAllText(Path.Combine(folder, "data", "a.pak"), pak);
        }

        internal async Task<JobRecorder> UpdateAsync()
        {
            var job = new JobRecorder();
            await _pipeline.StartAsync(_gameInfo.BuildId, _factory.Get(new GameUpdateContext(_gameInfo, UpdateMode.Update, UpdateRequestType.Normal), job.UpdateHandler(_gameInfo)));
            await job.Finished;
            return job;
        }

        /// <summary>
        /// Plays the callbacks a job's handler hands on: it keeps the progress and the result.
        /// </summary>
        internal sealed class JobRecorder
        {
            private readonly TaskCompletionSource<GameJobResult> _result = new TaskCompletionSource<GameJobResult>();
            private readonly IPresenterServiceProvider _presenters;

            /// <summary>
            /// With presenters, the job's events go on to them, as the game's status keeping passes them.
            /// </summary>
            public JobRecorder(IPresenterServiceProvider presenters = null)
            {
                _presenters = presenters;
            }

            public ConcurrentQueue<GameJobProgress> Progress { get; } = new ConcurrentQueue<GameJobProgress>();

            public Task<GameJobResult> Finished => Wait();

            public Task OnProgress(GameJobProgress progress)
            {
                Progress.Enqueue(progress);
                _presenters?.OnProgressChanged(progress);
                return Task.CompletedTask;
            }

            public Task OnChange(GameJobState state)
            {
                _presenters?.OnProgressStateChanged(state);
                return Task.CompletedTask;
            }

            public Task OnDone(GameJobResult result)
            {
                _presenters?.OnProgressCompleted(result);
                _result.TrySetResult(result);
                return Task.CompletedTask;
            }

            public GameUpdateJobHandler UpdateHandler(GameInfo gameInfo) => new GameUpdateJobHandler(gameInfo, UpdateRequestType.Normal, OnProgress, OnChange, OnDone, OnDone);

            public GameCheckFilesJobHandler CheckFilesHandler(GameInfo gameInfo) => new GameCheckFilesJobHandler(gameInfo, OnProgress, OnChange, OnDone, OnDone);

            private async Task<GameJobResult> Wait()
            {
                Assert.Same(_result.Task, await Task.WhenAny(_result.Task, Task.Delay(TimeSpan.FromSeconds(30))));
                return await _result.Task;
            }
        }
    }
}
