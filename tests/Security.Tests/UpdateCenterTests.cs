using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Data.Modules;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using Formula.Updaters;
using Formula.Updaters.Data;
using Formula.Updaters.Events;
using NSubstitute;
using PatchServer;
using PlatformApi;
using ReactiveUI;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.ViewModels;

namespace Security.Tests
{
    /// <summary>
    /// The update center and the launcher's self-update as AppBootstrapper joins them.
    /// </summary>
    public class UpdateCenterTests : IDisposable
    {
        private const string LauncherId = "purple";
        private readonly TestSettings _settings = new TestSettings();
        private readonly PatchFileServer _server = new PatchFileServer();
        private readonly string _installed;
        private PlatformApiServer _platform;

        /// <summary>
        /// The patch stand-in serves the launcher as a game, which runs from a version folder that
        /// PurpleDome.config names.
        /// </summary>
        public UpdateCenterTests()
        {
            _installed = Path.Combine(_server.Root, "launcher", "current");
            var appConfigurationService = new AppConfigurationService(AppDomain.CurrentDomain.BaseDirectory);
            appConfigurationService.Save("PurpleGameId", LauncherId);
            appConfigurationService.Save("PurpleUpdateAddress", _server.Host);
            appConfigurationService.Save("PurpleInstallPath", _installed);
            Assert.Equal(_installed, appConfigurationService.Get("PurpleInstallPath"));
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
        }

        public void Dispose()
        {
            _server.Dispose();
            _platform?.Dispose();
            _settings.Dispose();
        }

        [Fact]
        public async Task MinorSelfUpdateBringsVersion2BesideTheLauncherAndStartsItNext()
        {
            Publish(1, "exe 1");
            Install();
            Publish(2, "exe 2");

            Assert.True(await Locator.Current.GetService<ISelfUpdateService>().NeedsUpdateAsync());
            Assert.Equal(SelfUpdateStatus.Finished, await RunMinorSelfUpdateAsync());

            var staging = Path.Combine(_server.Root, "launcher", "2");
            Assert.Equal("exe 2", File.ReadAllText(Path.Combine(staging, "Purple.exe")));
            Assert.Equal("data", File.ReadAllText(Path.Combine(staging, "data", "kept.dat")));
            Assert.Contains("NewTarget=" + staging, File.ReadAllText(Path.Combine(_server.Root, "launcher", "PurpleLauncher.ini")));
        }

        [Fact]
        public async Task LauncherAtTheLatestVersionDownloadsNothing()
        {
            Publish(1, "exe 1");
            Install();

            Assert.False(await Locator.Current.GetService<ISelfUpdateService>().NeedsUpdateAsync());
            Assert.Equal(SelfUpdateStatus.Skip, await RunMinorSelfUpdateAsync());
            Assert.Equal(new[] { _installed }, Directory.GetDirectories(Path.Combine(_server.Root, "launcher")));
        }

        /// <summary>
        /// The server's full package carries a newer major version than the launcher's (Newtonsoft.Json's file, version 13, plays it).
        /// </summary>
        [Fact]
        public async Task FullPackageOfANewerMajorVersionIsAMajorUpdate()
        {
            var installer = Path.Combine(_server.Root, LauncherId, "installer", "PurpleSetup.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(installer));
            File.Copy(typeof(Newtonsoft.Json.JsonConvert).Assembly.Location, installer);

            Assert.True(await Locator.Current.GetService<ISelfUpdateService>().HasMajorUpdateAsync());
            Assert.True(Locator.Current.GetService<SelfUpdateContext>().PurpleMajorUpdateContext.IsMajorUpdateAvailable);
        }

        [Fact]
        public void ShownSpeedIsTheAverageOfTheLastThreeSamples()
        {
            var calculator = Locator.Current.GetService<IDownloadSpeedDisplayCalculator>();

            calculator.GetDisplayBytesPerSecond(90);
            calculator.GetDisplayBytesPerSecond(120);
            Assert.Equal(120, calculator.GetDisplayBytesPerSecond(150));
            Assert.Equal(190, calculator.GetDisplayBytesPerSecond(300));
        }

        [Fact]
        public void FilesFailingTheirHashInAFileCheckGetTheCheckFilesHandler()
        {
            var factory = Locator.Current.GetService<UpdateErrorHandlerFactory>();

            Assert.IsType<GameCheckFilesErrorHandler>(factory.Create("user", "TL", UpdateMode.CheckFiles, UpdateError.FileHashMismatch));
            Assert.IsType<GameUpdateErrorHandler>(factory.Create("user", "TL", UpdateMode.Update, UpdateError.ConnectionFailed));
        }
    
        [Fact]
        public void AGameIsNotUpdatedWhileTheLauncherUpdatesItself()
        {
            var controller = Locator.Current.GetService<IGameContentsController>();
            controller.Start();
            var buildId = new BuildId("TL");
            var context = Locator.Current.GetService<IProgressContextManager>().Get(buildId);
            var selfUpdateContext = Locator.Current.GetService<SelfUpdateContext>();

            using (controller.SubscribeRefreshDisableStatus(buildId))
            {
                selfUpdateContext.MinorSelfUpdateStatus = SelfUpdateStatus.Updating;
                Assert.Equal(DisabledUpdateType.PurpleUpdate, context.DisabledUpdateType);
                selfUpdateContext.MinorSelfUpdateStatus = SelfUpdateStatus.Finished;
                Assert.Equal(DisabledUpdateType.None, context.DisabledUpdateType);
            }
        }

        /// <summary>
        /// Once the user is signed in, a game that begins playing shows as playing in its
        /// build's progress context, and no longer once it ends.
        /// </summary>
        [Fact]
        public async Task AGameThatBeginsPlayingShowsAsPlaying()
        {
            using (var jobs = new GameJobsTests())
            {
                var gameUser = await jobs.SignInAsync(allowed: true);
                await jobs.UpdateAsync();
                var context = Locator.Current.GetService<IProgressContextManager>().Get(jobs._gameInfo.BuildId);

                await Locator.Current.GetService<IGamePlayManager>().RunGameAsync(gameUser.UserId, jobs._gameInfo);
                await GameJobsTests.Until(() => context.GamePlayingStatus == GamePlayingStatus.Playing);
                File.WriteAllText(jobs.PathOf("end"), string.Empty);
                await GameJobsTests.Until(() => context.GamePlayingStatus == GamePlayingStatus.None);
            }
        }

        /// <summary>
        /// The start's module update waits for the launcher's update, which the self-update only
        /// queues: once it ends the module's update starts (to fail here: no agent runs).
        /// </summary>
        [Fact]
        public async Task TheMainShellsStarterRunsTheSelfUpdateAndStopsOnce()
        {
            Publish(1, "exe 1");
            Install();
            Publish(2, "exe 2");
            File.WriteAllText(TestSettings.PathOf("ModuleConfig.json"), "{ \"Live\": { \"0\": [ { \"ModulePod\": \"PurpleBox\", \"GameId\": \"purple-box\", \"CompanyId\": 1, " +
                                                "\"Address\": \"http://127.0.0.1/purple-box\", \"Directory\": \"purple-box\" } ] } }");
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
            var starter = Locator.Current.GetService<UpdateServiceStarter>();
            var updated = new TaskCompletionSource<SelfUpdateStatus>();
            using (Locator.Current.GetService<SelfUpdateContext>().WhenAnyValue(x => x.MinorSelfUpdateStatus)
                          .Where(x => x == SelfUpdateStatus.Finished || x == SelfUpdateStatus.Error).Subscribe(x => updated.TrySetResult(x)))
            {
                Assert.True(await starter.StartServicesAsync());
                Assert.Same(updated.Task, await Task.WhenAny(updated.Task, Task.Delay(TimeSpan.FromMinutes(1))));
            }

            Assert.Equal(SelfUpdateStatus.Finished, updated.Task.Result);
            await GameJobsTests.Until(() => Locator.Current.GetService<IModuleServiceContextManager>().Get(ModulePods.PurpleBox).ServiceStatus != ModuleServiceStatus.None);
            var stop = starter.StopServicesAsync();
            Assert.Same(stop, starter.StopServicesAsync());
            Assert.True(await stop);
            Assert.False(Locator.Current.GetService<IUpdateCenterTaskHandler>().IsEnabled);
        }

        /// <summary>
        /// Two installed games with version 2 waiting are put in the update center and updated
        /// there; the second is paused before its first byte and resumed.
        /// </summary>
        [Fact]
        public async Task TwoGamesAreUpdatedInTheCenterOnePausedAndResumed()
        {
            var games = await InstalledGamesAsync("one", "two");
            var handler = Locator.Current.GetService<IUpdateCenterTaskHandler>();
            var progress = Locator.Current.GetService<IProgressContextManager>();

            var held = _server.Hold(games[1].GameId);
            await handler.StartUpdateAsync(UpdateRequestType.Normal, games);
            Assert.True(held.Wait(TimeSpan.FromMinutes(1)));
            var pause = handler.PauseAsync(games[1]);
            _server.Release();
            await pause;
            Assert.Equal(GameServiceStatus.Updating, progress.Get(games[1].BuildId).GameServiceStatus);
            Assert.Equal("a 1", File.ReadAllText(Path.Combine(games[1].UpdateInfo.TargetDirectory, "data", "a.pak")));
            Assert.True(File.Exists(Path.Combine(games[1].UpdateInfo.TargetDirectory, "data", "a.pak.part")));

            await handler.ResumeAsync(games[1]);
            await GameJobsTests.Until(() => games.All(x => progress.Get(x.BuildId).ProgressContext.IsDownloadCompleted));
            Assert.All(games, x => Assert.Equal("a 2", File.ReadAllText(Path.Combine(x.UpdateInfo.TargetDirectory, "data", "a.pak"))));
        }

        /// <summary>
        /// The update center's pause all (its view model's PauseAllCommand, through the game checker) and resume all: the
        /// update in progress stops before its first file is in, the other entry's waits behind it, and resume all takes both
        /// to their end.
        /// </summary>
        [Fact]
        public async Task PauseAllPausesTheUpdateInProgress_AndResumeAllResumesIt()
        {
            var games = await InstalledGamesAsync("one", "two");
            var handler = Locator.Current.GetService<IUpdateCenterTaskHandler>();
            var center = Locator.Current.GetService<UpdateCenterViewModel>();
            Func<GameInfo, bool> completed = game => Locator.Current.GetService<IProgressContextManager>().Get(game.BuildId).ProgressContext.IsDownloadCompleted;

            var held = _server.Hold(games[0].GameId);
            await handler.StartUpdateAsync(UpdateRequestType.Normal, games);
            Assert.True(held.Wait(TimeSpan.FromMinutes(1)));
            center.PauseAllCommand.Execute(null);
            _server.Release();
            // The center's requests run in turn, so this one ends after the pause.
            await handler.StartUpdateAsync(UpdateRequestType.Normal);
            Assert.All(games, x => Assert.Equal("a 1", File.ReadAllText(Path.Combine(x.UpdateInfo.TargetDirectory, "data", "a.pak"))));

            center.ResumeAllCommand.Execute(null);
            await GameJobsTests.Until(() => games.All(completed));
            Assert.All(games, x => Assert.Equal("a 2", File.ReadAllText(Path.Combine(x.UpdateInfo.TargetDirectory, "data", "a.pak"))));
        }

        /// <summary>
        /// The switch check answers from the launcher's custom fields and the roles (none) that the
        /// platform stand-in holds: a switch rate of 100 always switches, one of 0 never does.
        /// </summary>
        [Theory]
        [InlineData(100, true)]
        [InlineData(0, false)]
        public async Task TheSwitchCheckDrawsWithinTheRateOfTheLatestSwitchVersion(int rate, bool switches)
        {
            using (var platform = new PlatformApiServer())
            {
                platform.SetAppConfigPurpleData(LauncherId, $"{{ \"switchVersion\": 3, \"switchRate\": {rate} }}");
                TestSettings.WriteLauncherAppConfig(TestSettings.PlatformHosts(platform.Host));
                AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));

                var result = await Locator.Current.GetService<IPurpleSwitchService>().CheckSwitchUpdateAsync();

                Assert.Equal(switches, result.IsNeedUpdate);
                Assert.Equal(3, result.LatestSwitchVer);
            }
        }

        private static async Task<SelfUpdateStatus> RunMinorSelfUpdateAsync()
        {
            var service = Locator.Current.GetService<PurpleMinorUpdateService>();
            var ended = new TaskCompletionSource<SelfUpdateStatus>();
            service.CurrentStatusChanged += (sender, e) =>
            {
                if (e.Status == SelfUpdateStatus.Finished || e.Status == SelfUpdateStatus.Skip || e.Status == SelfUpdateStatus.Error)
                    ended.TrySetResult(e.Status);
            };

            await Locator.Current.GetService<IPurpleUpdateCenterManager>().StartUpdateAsync(UpdateRequestType.Normal);
            Assert.Same(ended.Task, await Task.WhenAny(ended.Task, Task.Delay(TimeSpan.FromMinutes(1))));
            return ended.Task.Result;
        }

        /// <summary>
        /// The launcher's version folder as its installer leaves it.
        /// </summary>
        private void Install() => Install(LauncherId, _installed);

        private void Install(string gameId, string target)
        {
            var updater = Locator.Current.GetService<IUpdaterManager>().CreateUpdater(new UpdateInfo { Address = _server.Host, GameId = gameId, TargetDirectory = target });
            using (var finished = new ManualResetEventSlim())
            using (var closed = new ManualResetEventSlim())
            {
                updater.UpdaterEvent += (sender, e) =>
                {
                    if (e.Type == UpdaterEventType.Finished)
                        finished.Set();
                    else if (e.Type == UpdaterEventType.Closed)
                        closed.Set();
                };
                Assert.True(updater.Start());
                Assert.True(finished.Wait(TimeSpan.FromSeconds(30)));
                updater.Dispose();
                Assert.True(closed.Wait(TimeSpan.FromSeconds(30)));
            }
        }

        /// <summary>
        /// Games of the platform stand-in's catalogue that the user bought, as the main shell's open loads them
        /// after the sign-in: each installed at version 1 from the patch stand-in in the folder the program
        /// gives it, with version 2 published.
        /// </summary>
        private async Task<GameInfo[]> InstalledGamesAsync(params string[] names)
        {
            _platform = new PlatformApiServer();
            var userId = Guid.NewGuid().ToString("N");
            _platform.AddAccount(userId, "secret", "Tester");
            var gameIds = names.Select(x => x + Guid.NewGuid().ToString("N").Substring(0, 8)).ToArray();
            foreach (var gameId in gameIds)
            {
                _platform.AddGame(gameId, gameId, gameId);
                _platform.Allow(userId, "purchased", gameId);
            }

            await GameJobsTests.OpenAsync(_platform, userId, _server.Host, Path.Combine(_server.Root, "installed"));
            var gameInfoManager = Locator.Current.GetService<IGameInfoManager>();
            await GameJobsTests.Until(() => gameIds.All(x => gameInfoManager.GetGameInfoByGameId(x) != null));
            await Locator.Current.GetService<UpdateServiceStarter>().StartServicesAsync();
            var games = gameIds.Select(gameInfoManager.GetGameInfoByGameId).ToArray();
            foreach (var version in new[] { 1, 2 })
            {
                foreach (var game in games)
                {
                    var folder = Path.Combine(_server.Root, game.GameId, version.ToString());
                    Directory.CreateDirectory(Path.Combine(folder, "data"));
                    File.WriteAllText(Path.Combine(folder, "data", "a.pak"), "a " + version);
                    if (version == 1)
                        Install(game.GameId, game.UpdateInfo.TargetDirectory);
                }
            }

            return games;
        }

        private void Publish(int version, string exe)
        {
            var folder = Path.Combine(_server.Root, LauncherId, version.ToString());
            Directory.CreateDirectory(Path.Combine(folder, "data"));
            File.WriteAllText(Path.Combine(folder, "Purple.exe"), exe);
            File.WriteAllText(Path.Combine(folder, "data", "kept.dat"), "data");
        }
    }
}
