using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using Formula.States.Configuration;
using Formula.Updaters.Data;
using PatchServer;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Models.Install;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.Presenters;

namespace Security.Tests
{
    /// <summary>
    /// The game jobs as AppBootstrapper joins them, through the pipeline's channels, against the
    /// patch stand-in and the native updater's stand-in; the game is tests/MadeUpGame.
    /// </summary>
    public class GameJobsTests : IDisposable
    {
        private static readonly byte[] _game = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MadeUpGame.exe"));
        private readonly string _gameId = "game" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly PatchFileServer _server = new PatchFileServer();
        private readonly GameInfo _gameInfo;
        private readonly IGameJobBuilderFactory _factory;
        private readonly IGameJobPipeline _pipeline;

        public GameJobsTests()
        {
            AppBootstrapper.RegisterServices(new NullLogHandler(), new AppCommandLine().Parse(new string[0]));
            _factory = Locator.Current.GetService<IGameJobBuilderFactory>();
            _pipeline = Locator.Current.GetService<IGameJobPipeline>();
            _gameInfo = new GameInfo { BuildId = new BuildId(_gameId), GameId = _gameId, UpdateInfo = new UpdateInfo { Address = _server.Host, GameId = _gameId, CompanyId = 1, TargetDirectory = Path.Combine(_server.Root, "installed") } };
            Publish(1, "a 1");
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

        [Fact]
        public async Task Install_RunsThePrerequisitesWritesTheKeyAndDownloadsThroughTheNextJob()
        {
            var requirements = Path.Combine(_server.Root, _gameId, "requirements");
            Directory.CreateDirectory(requirements);
            File.WriteAllBytes(Path.Combine(requirements, "Prerequisite.exe"), _game);
            File.WriteAllText(Path.Combine(requirements, "list"), "Runtime|Prerequisite.exe|/exit /quiet\n");
            var folder = Path.Combine(_server.Root, "chosen");
            var install = new JobRecorder();
            var download = new JobRecorder();

            var handler = new GameInstallJobHandler(_gameInfo, GameInstallerType.SilentDownload, new GameInstallationOptions(_gameInfo, folder, null, false, 0, true),
                install.OnProgress, install.OnChange, install.OnDone, install.OnDone,
                result => Task.FromResult(_factory.Get(new GameUpdateContext(result.GameInfo, UpdateMode.Update, UpdateRequestType.InstallUpdate), download.UpdateHandler(result.GameInfo))));
            await _pipeline.StartAsync(_gameInfo.BuildId, _factory.Get(new GameInstallContext(_gameInfo, handler.GameInstallationOptions), handler));

            Assert.True((await install.Finished).GameStateResult.IsSuccess);
            Assert.Contains(install.Progress, p => p.InnerProgress.UpdateProgressType == UpdateProgressType.RequirementPackage && p.InnerProgress.Download == 100);
            Assert.False(Locator.Current.GetService<IRequirementPackageService>().GetNeedsInstalled(_gameInfo));
            Assert.NotNull(Locator.Current.GetService<IGameUninstallRegistryService>().GetUninstallRegistryInfo(folder, _gameInfo));
            Assert.True((await download.Finished).GameStateResult.IsSuccess);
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

        public void Dispose()
        {
            _server.Dispose();
        }

        private string PathOf(string file) => Path.Combine(_gameInfo.UpdateInfo.TargetDirectory, file);

        private void Publish(int version, string pak)
        {
            var folder = Path.Combine(_server.Root, _gameId, version.ToString());
            Directory.CreateDirectory(Path.Combine(folder, "data"));
            File.WriteAllBytes(Path.Combine(folder, "Game.exe"), _game);
            File.WriteAllText(Path.Combine(folder, "data", "a.pak"), pak);
        }

        private async Task<JobRecorder> UpdateAsync()
        {
            var job = new JobRecorder();
            await _pipeline.StartAsync(_gameInfo.BuildId, _factory.Get(new GameUpdateContext(_gameInfo, UpdateMode.Update, UpdateRequestType.Normal), job.UpdateHandler(_gameInfo)));
            await job.Finished;
            return job;
        }

        /// <summary>
        /// Plays the callbacks a job's handler hands on: it keeps the progress and the result.
        /// </summary>
        private sealed class JobRecorder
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

        private sealed class NullLogHandler : ILogHandler
        {
            public void Debug(string message)
            {
            }

            public void WriteError(string message)
            {
            }
        }
    }
}
