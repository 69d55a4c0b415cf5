using System;
using System.IO;
using System.Threading.Tasks;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using NSubstitute;
using Splat;
using Xunit;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.ViewModels;

namespace Security.Tests
{
    /// <summary>
    /// The game screens' main commands over the play manager as AppBootstrapper joins it, on
    /// GameJobsTests' game and patch stand-in.
    /// </summary>
    public class GameScreensTests : IDisposable
    {
        private readonly GameJobsTests _game = new GameJobsTests();

        public void Dispose() => _game.Dispose();

        /// <summary>
        /// Once the update server tells the game's size, confirming installs the game into the folder the user chose.
        /// </summary>
        [Fact]
        public async Task InstallOptionsConfirmInstallsIntoTheChosenFolder()
        {
            await _game.SignInAsync(allowed: true);
            var gameInfo = _game._gameInfo;
            Directory.CreateDirectory(_game.ServedPath("installer"));
            File.WriteAllText(_game.ServedPath("installer/setup.exe"), "0123456789");
            var playManager = Locator.Current.GetService<IGamePlayManager>();
            var viewModel = new GameInstallationOptionsViewModel(null, Locator.Current.GetService<IGameInstallService>());
            viewModel.Initialize(gameInfo, options => playManager.StartInstallAsync(gameInfo, UpdateRequestType.Normal, options));
            await GameJobsTests.Until(() => viewModel.UpdateServerConnectStatus == UpdateServerConnectStatus.Success);
            Assert.Equal(10, viewModel.InstalledFullSize);
            var folder = _game.ServedPath("chosen");

            viewModel.InstallPath = folder;
            viewModel.ConfirmCommand.Execute(null);

            var pak = Path.Combine(folder, "data", "a.pak");
            await GameJobsTests.Until(() => File.Exists(pak) && Locator.Current.GetService<IGameChecker>().CheckInstallation(gameInfo));
            Assert.Equal("a 1", File.ReadAllText(pak));
        }

        /// <summary>
        /// The retired game is removed, and the host that shows the screen closes once it is.
        /// </summary>
        [Fact]
        public async Task EosUninstallRemovesTheGameAndClosesTheHost()
        {
            await _game.SignInAsync(allowed: true);
            await _game.UpdateAsync();
            var playManager = Locator.Current.GetService<IGamePlayManager>();
            var host = new AdornerContentHostViewModel(null);
            var viewModel = new EosGameUninstallViewModel(null, playManager, host, Substitute.For<ILogHandler>(), new[] { _game._gameInfo });
            host.ContentViewModel = viewModel;

            viewModel.UninstallCommand.Execute(null);

            Assert.True(await viewModel.Completion);
            Assert.Null(host.ContentViewModel);
            await GameJobsTests.Until(() => !Directory.Exists(_game._gameInfo.UpdateInfo.TargetDirectory));
            Assert.False(Locator.Current.GetService<IGameChecker>().CheckInstallation(_game._gameInfo));
        }

        /// <summary>
        /// The checked user of the game's users plays it; the others stay as they are.
        /// </summary>
        [Fact]
        public async Task MultiPlayRunsTheGameForTheCheckedUser()
        {
            var gameUser = await _game.SignInAsync(allowed: true);
            await _game.UpdateAsync();
            var viewModel = new MultiPlayViewModel(Locator.Current.GetService<IGameCharacterManager>(), Locator.Current.GetService<IGameInfoManager>(),
                Locator.Current.GetService<IGamePlayManager>(), Locator.Current.GetService<IGameUserCharacterHandler>(), Locator.Current.GetService<IGameUserContext>(),
                Locator.Current.GetService<IGameUserProvider>(), null, Substitute.For<ILogHandler>(), null, Locator.Current.GetService<IProgressContextManager>(),
                Locator.Current.GetService<IPurpleOnAccountSyncService>(), Locator.Current.GetService<ISubUserInfoService>());
            viewModel.GameInfo = _game._gameInfo;
            await GameJobsTests.Until(() => viewModel.MultiPlayUsers.Contains(gameUser));

            gameUser.IsSelected = true;
            viewModel.CheckedPlayCommand.Execute(null);

            await GameJobsTests.Until(() => gameUser.IsRunningProcess);
            File.WriteAllText(_game.PathOf("end"), string.Empty);
            await GameJobsTests.Until(() => !gameUser.IsRunningProcess);
        }
    }
}
