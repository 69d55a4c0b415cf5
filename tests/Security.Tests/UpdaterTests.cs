using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Formula.Services.Log.Handlers;
using Formula.Updaters;
using Formula.Updaters.Data;
using Formula.Updaters.Events;
using NSubstitute;
using PatchServer;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
using ZalvoMex.Services;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.UpdateSystem;

namespace Security.Tests
{
    /// <summary>
    /// The updater jobs through the program's classes as AppBootstrapper joins them, against the
    /// native updater and patch server stand-ins.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        private const string GameId = "game1";
        private readonly TestSettings _settings = new TestSettings();
        private readonly PatchFileServer _server = new PatchFileServer();
        private readonly UpdateInfo _updateInfo;
        private readonly IUpdateInfoChecker _updateInfoChecker;

        public UpdaterTests()
        {
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
            _updateInfoChecker = Locator.Current.GetService<IUpdateInfoChecker>();
            _updateInfo = new UpdateInfo { Address = _server.Host, GameId = GameId, CompanyId = 1, TargetDirectory = Path.Combine(_server.Root, "installed") };
            Publish(1, ("Game.exe", "exe 1"), ("data/a.pak", "a 1"), ("data/b.pak", "b"));
        }

        [Fact]
        public void NeedsUpdate_OnlyWhileTheServerIsAhead()
        {
            Run(u => u.Start());
            Publish(2, ("Game.exe", "exe 2"), ("data/a.pak", "a 1"), ("data/b.pak", "b"));
            Assert.True(_updateInfoChecker.NeedsUpdateAsync(_updateInfo).Result);

            Run(u => u.Start());
            Assert.False(_updateInfoChecker.NeedsUpdateAsync(_updateInfo).Result);
        }

        [Fact]
        public void Start_BringsTheChangedFilesOfTheNewVersionInOrder()
        {
            Run(u => u.Start());
            Publish(2, ("Game.exe", "exe 2"), ("data/a.pak", "a 1"), ("data/b.pak", "b 2"), ("data/c.pak", "c"));

            var events = Run(u => u.Start());

            var order = events.Select(e => e.Type).Where((t, i) => i == 0 || t != events[i - 1].Type).ToArray();
            Assert.Equal(new[]
            {
                UpdaterEventType.CheckLocalFile, UpdaterEventType.UpdateTarget, UpdaterEventType.UpdateMode, UpdaterEventType.UpdateInfo, UpdaterEventType.LevelInfo,
                UpdaterEventType.DownloadFileName, UpdaterEventType.DownloadByte, UpdaterEventType.Progress,
                UpdaterEventType.DownloadFileName, UpdaterEventType.DownloadByte, UpdaterEventType.Progress,
                UpdaterEventType.DownloadFileName, UpdaterEventType.DownloadByte, UpdaterEventType.Progress,
                UpdaterEventType.FileCheckProgress, UpdaterEventType.CompletedLevel, UpdaterEventType.JobState, UpdaterEventType.Log, UpdaterEventType.Finished, UpdaterEventType.Closed,
            }, order);
            var last = events.Last().ProgressInfo;
            Assert.Equal(new[] { "Game.exe", "data/b.pak", "data/c.pak" }, events.Where(e => e.Type == UpdaterEventType.DownloadFileName).Select(e => e.ProgressInfo.FileName));
            Assert.Equal((TinyUpdateMode.Patch, 1u, 2u, 3u, 9ul), (last.Mode, last.LocalVersion, last.GlobalVersion, last.TotalFileCount, last.UpdatedBytes));
            Assert.Equal("c", File.ReadAllText(Path.Combine(_updateInfo.TargetDirectory, "data", "c.pak")));
            Assert.Equal("exe 2", File.ReadAllText(Path.Combine(_updateInfo.TargetDirectory, "Game.exe")));
            Assert.Equal(2, _updateInfoChecker.GetLocalGlobalVersionAsync(_updateInfo).Result);
        }

        [Fact]
        public void CheckFiles_RepairsTheCorruptedFileThatCheckFilesHashFinds()
        {
            Run(u => u.Start());
            File.WriteAllText(Path.Combine(_updateInfo.TargetDirectory, "data", "a.pak"), "broken");
            Assert.False(_updateInfoChecker.ValidFilesHashAsync(_updateInfo).Result);
            Assert.True(_updateInfoChecker.ValidFilesHashAsync(_updateInfo, "data/b.pak").Result);

            var events = Run(u => u.CheckFiles());

            Assert.Equal(new[] { "data/a.pak" }, events.Where(e => e.Type == UpdaterEventType.DownloadFileName).Select(e => e.ProgressInfo.FileName));
            Assert.True(_updateInfoChecker.ValidFilesHashAsync(_updateInfo).Result);
            Assert.Equal("a 1", File.ReadAllText(Path.Combine(_updateInfo.TargetDirectory, "data", "a.pak")));
        }

        [Fact]
        public void Start_RaisesTheManifestErrorWhenTheServerFailsIt()
        {
            _server.Fail("manifest");

            var error = Run(u => u.Start()).Single(e => e.Type == UpdaterEventType.Error);

            Assert.Equal(UpdateError.ManifestFailed, error.Error);
            Assert.Equal("manifest: HTTP 500", error.Message);
            Assert.Equal(0, _updateInfoChecker.GetLocalGlobalVersionAsync(_updateInfo).Result);
        }

        [Fact]
        public void Install_TheFullSizeAndFreeSpaceAreGivenAndTheInstallerDownloads()
        {
            var installer = Path.Combine(_server.Root, GameId, "installer", "setup.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(installer));
            File.WriteAllText(installer, "0123456789");
            var gameInstallService = Locator.Current.GetService<IGameInstallService>();

            Assert.Equal("10", _updateInfoChecker.GetFullDownloadSizeAsync(_updateInfo).Result);
            Assert.True(gameInstallService.GetAvailableDiskSize(_server.Root) > 0);

            var fullDownloadUrl = _updateInfoChecker.GetInstallPackageInfoAsync(_updateInfo).Result.FullDownloadUrl;
            var downloaded = Locator.Current.GetService<IDownloadService>().DownloadFileToDirectoryAsync(fullDownloadUrl, _updateInfo.TargetDirectory).Result;
            Assert.Equal("0123456789", File.ReadAllText(downloaded));
            Assert.Equal("setup.exe", _updateInfoChecker.GetInstallFileNameAsync(_updateInfo).Result);
        }

        public void Dispose()
        {
            _server.Dispose();
            _settings.Dispose();
        }

        private void Publish(int version, params (string Path, string Text)[] files)
        {
            foreach (var (path, text) in files)
            {
                var file = Path.Combine(_server.Root, GameId, version.ToString(), path);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, text);
            }
        }

        /// <summary>
        /// Runs one job on a new updater and returns its events up to Finished.
        /// </summary>
        private List<UpdaterEventArgs> Run(Func<IUpdater, bool> job)
        {
            var events = new List<UpdaterEventArgs>();
            using (var finished = new ManualResetEventSlim())
            using (var updater = Locator.Current.GetService<UpdaterFactory>().Create(_updateInfo))
            {
                updater.UpdaterEvent += (sender, e) =>
                {
                    events.Add(e);
                    if (e.Type == UpdaterEventType.Finished)
                    {
                        finished.Set();
                    }
                };
                Assert.True(job(updater));
                Assert.True(finished.Wait(TimeSpan.FromSeconds(10)));
            }

            return events;
        }
    }
}
