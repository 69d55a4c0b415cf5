using System;
using System.IO;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using NSubstitute;
using Splat;
using Xunit;
using ZalvoMex.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.ViewModels;

namespace Security.Tests
{
    /// <summary>
    /// The game home's progress panel over the play manager as AppBootstrapper joins it, on
    /// GameJobsTests' game and patch stand-in.
    /// </summary>
    public class GameHomeTests : IDisposable
    {
        private readonly GameJobsTests _game = new GameJobsTests();

        public void Dispose() => _game.Dispose();

        /// <summary>
        /// The install button installs the game into the folder its update info names.
        /// </summary>
        [Fact]
        public async Task ProgressInstallCommandInstallsTheGame()
        {
            await _game.SignInAsync(allowed: true);
            var gameInfo = _game._gameInfo;
            var installer = _game.ServedPath("installer");
            Directory.CreateDirectory(installer);
            File.WriteAllText(Path.Combine(installer, "setup.exe"), "0123456789");
            var playManager = Locator.Current.GetService<IGamePlayManager>();
            var viewModel = new GameProgressViewModel(null, Get<IGameCharacterManager>(), Get<IGameChecker>(), Get<IGameContentsController>(), Get<IGameContext>(),
                Get<IGameInfoManager>(), null, playManager, Get<IGameRequestService>(), Get<IGameServiceStatusProvider>(), Get<IGameUserCharacterHandler>(),
                Get<IGameUserContext>(), null, null, Get<ILogDHandler>(), Substitute.For<ILogHandler>(), Get<IMyGameService>(), Get<IProgressContextManager>(),
                Get<IReservedInstallationService>(), Get<SelfUpdateContext>(), Get<IUpdateCenterTaskHandler>(), Get<IUserSettingContext>(), null);
            viewModel.GameInfo = gameInfo;

            viewModel.InstallCommand.Execute(null);

            await GameJobsTests.Until(() => File.Exists(_game.PathOf("data/a.pak")) && Get<IGameChecker>().CheckInstallation(gameInfo));
            Assert.Equal("a 1", File.ReadAllText(_game.PathOf("data/a.pak")));
        }

        private static T Get<T>() => Locator.Current.GetService<T>();
    }
}
