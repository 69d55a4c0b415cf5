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
using Formula.Updaters.Data;
using NSubstitute;
using PatchServer;
using PlatformApi;
using ReactiveUI;
using Splat;
using Xunit;
using ZalvoMex.Core;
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
    /// patch stand-in and the native updater's stand-in; the game is tests/MadeUpGame.
    /// </summary>
    public class GameJobsTests : IDisposable
    {
        private readonly TestSettings _settings = new TestSettings();
        private static readonly byte[] _game = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MadeUpGame.exe"));
        private readonly string _gameId = "game" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly PatchFileServer _server = new PatchFileServer();
        internal readonly GameInfo _gameInfo;
        private readonly IGameJobBuilderFactory _factory;
        private readonly IGameJobPipeline _pipeline;
        private PlatformApiServer _platform;
        /// <summary>
        /// The message boxes shown, each answered as the user would: true presses the positive button, false the
        /// negative one, null closes the box.
        /// </summary>
        internal readonly ConcurrentQueue<MessageBoxViewModel> _messageBoxes = new ConcurrentQueue<MessageBoxViewModel>();
        internal bool? _answer;

        public GameJobsTests()
        {
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
            _factory = Locator.Current.GetService<IGameJobBuilderFactory>();
            _pipeline = Locator.Current.GetService<IGameJobPipeline>();
            _gameInfo = new GameInfo { BuildId = new BuildId(_gameId), GroupId = new GroupId(_gameId), GameId = _gameId, AppGroupCode = _gameId.ToLowerInvariant(), AppId = _gameId, Name = _gameId, IsInService = true, UpdateInfo = new UpdateInfo { Address = _server.Host, GameId = _gameId, CompanyId = 1, TargetDirectory = Path.Combine(_server.Root, "installed") } };
            Publish(1, "a 1");
            File.WriteAllText(Path.Combine(_server.Root, _gameId, "service.txt"), "exeFileName=Game.exe\n");
        }

        [Fact]
        public async Task Update_BringsVersion2ThroughTheUpdateChannelWithTheProgressThePresentersShow()
        {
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
        /// The controller queues no job before its start; once started, the job runs on the build's channel.
        /// </summary>
        [Fact]
        public async Task Controller_QueuesJobsOnlyOnceStarted()
        {
            var controller = Locator.Current.GetService<IGamePlayController>();
            await controller.UpdateAsync(_gameInfo, new JobRecorder().UpdateHandler(_gameInfo));
            Assert.False(_pipeline.IsExistedJob(new GameUser(_gameInfo.BuildId, "user1")));

            await controller.StartAsync();
            var job = new JobRecorder();
            await controller.UpdateAsync(_gameInfo, job.UpdateHandler(_gameInfo));

            Assert.True((await job.Finished).GameStateResult.IsSuccess);
            Assert.Equal("a 1", File.ReadAllText(PathOf("data/a.pak")));
        }

        /// <summary>
        /// An allowed user with the game bought plays it: the game starts with the arguments the
        /// factory makes for the user, and the user plays until the game ends.
        /// </summary>
        [Fact]
        public async Task Run_StartsTheGameWithItsArgumentsAndPlaysUntilItEnds()
        {
            await UpdateAsync();
            var gameUser = await SignInAsync(allowed: true);

            await Locator.Current.GetService<IGamePlayManager>().RunGameAsync(gameUser.UserId, _gameInfo);

            var arguments = PathOf("arguments.txt");
            await Until(() => File.Exists(arguments) && File.ReadAllText(arguments).Length > 0);
            var expected = (await Locator.Current.GetService<IGameArgumentsFactory>().CreateAsync(_gameInfo, gameUser, "TOKEN", null, 0)).ToArguments();
            Assert.Matches("^" + System.Text.RegularExpressions.Regex.Escape(expected).Replace("TOKEN", "\\S+") + "$", File.ReadAllText(arguments));
            Assert.Equal(GamePlayingStatus.Playing, gameUser.PlayingStatus);
            Assert.True(gameUser.IsRunningProcess);
            File.WriteAllText(PathOf("end"), string.Empty);
            await Until(() => gameUser.PlayingStatus == GamePlayingStatus.None);
            Assert.False(gameUser.IsRunningProcess);
        }

        /// <summary>
        /// A game with an update waiting is not run as it stands: once the user agrees, the update
        /// runs and the game starts after it.
        /// </summary>
        [Fact]
        public async Task Run_OfAGameWithAnUpdateWaitingUpdatesFirstThenRuns()
        {
            await UpdateAsync();
            Publish(2, "a 2");
            var gameUser = await SignInAsync(allowed: true);
            _answer = true;

            await Locator.Current.GetService<IGamePlayManager>().RunGameAsync(gameUser.UserId, _gameInfo);

            await Until(() => gameUser.IsRunningProcess);
            Assert.Equal("a 2", File.ReadAllText(PathOf("data/a.pak")));
            File.WriteAllText(PathOf("end"), string.Empty);
            await Until(() => !gameUser.IsRunningProcess);
        }

        /// <summary>
        /// A game the user has not bought stops at the check before play: the user is told in a message
        /// box, and its "OK" leaves the game unstarted.
        /// </summary>
        [Fact]
        public async Task Run_OfAnUnpurchasedGameStopsAtThePolicyCheck()
        {
            await UpdateAsync();
            var gameUser = await SignInAsync(allowed: false);
            _answer = true;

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
            await UpdateAsync();
            var gameUser = await SignInAsync(allowed: true);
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
            _platform?.Dispose();
            _settings.Dispose();
        }

        /// <summary>
        /// A new start on the platform stand-in's hosts, whose catalogue holds the game, with the
        /// user signed in on the web page and the game's users made; allowed, the user passes every
        /// check before play and has the game bought. The message box window is played; so are the agent and the
        /// module service and checker, which go to the local agent, not run in these tests.
        /// </summary>
        internal async Task<GameUser> SignInAsync(bool allowed)
        {
            _platform = new PlatformApiServer();
            var userId = Guid.NewGuid().ToString("N");
            _platform.AddAccount(userId, "secret", "Player");
            _platform.AddGame(_gameId, _gameInfo.AppGroupCode, _gameId);
            foreach (var what in allowed ? new[] { "allowed/allgameapps", "allowed/" + _gameInfo.AppGroupCode, "playtime/" + _gameInfo.AppGroupCode, "playable/" + _gameInfo.AppGroupCode } : new[] { "allowed/allgameapps", "allowed/" + _gameInfo.AppGroupCode, "playtime/" + _gameInfo.AppGroupCode })
                _platform.Allow(userId, what.Split('/')[0], what.Split('/')[1]);
            TestSettings.WriteLauncherAppConfig(TestSettings.PlatformHosts(_platform.Host));
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
            var signInWebViewController = Substitute.For<ISignInWebViewController>();
            signInWebViewController.ShowAsync(Arg.Any<AccountType>()).Returns(_ => new LoginWebSignInResult(_platform.IssueToken(userId, "secret"), 0, null));
            Locator.CurrentMutable.RegisterConstant(signInWebViewController);
            Locator.CurrentMutable.RegisterConstant<Func<MessageBoxViewModel, Task>>(messageBox =>
            {
                _messageBoxes.Enqueue(messageBox);
                (_answer == true ? messageBox.ConfirmCommand : _answer == false ? messageBox.CancelCommand : null)?.Execute(null);
                return Task.CompletedTask;
            });
            Locator.CurrentMutable.RegisterConstant(Substitute.For<IModuleService>());
            Locator.CurrentMutable.RegisterConstant(Substitute.For<IModuleChecker>());
            Locator.CurrentMutable.RegisterConstant(Substitute.For<IPurpleZoneAgentService>());
            Locator.Current.GetService<IGameInfoManager>().Add(_gameInfo.GroupId, new GameGroupInfo(_gameInfo.GroupId, new[] { _gameInfo }));
            Assert.True((await Locator.Current.GetService<MainSignInService>().SignInAsync(default(AccountType), false)).IsSuccess);
            await Locator.Current.GetService<IGameUserContext>().AddOrUpdateGameUserAsync(_gameInfo.GroupId, new[] { _gameInfo }, new GameProcessInfo[0]);
            await Locator.Current.GetService<IGamePlayManager>().StartAsync();
            return Locator.Current.GetService<IGameUserContext>().GetMainGameUser(_gameInfo.BuildId);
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
