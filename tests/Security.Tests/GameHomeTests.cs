using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using NSubstitute;
using Splat;
using Xunit;
using ZalvoMex.Handlers;
using ZalvoMex.Infrastructure.IPC;
using ZalvoMex.Models;
using ZalvoMex.Managers;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.Menu;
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
        /// The install button shows the install options over the main shell; once the update server tells the game's
        /// size, confirming closes them and installs the game into the folder the user chose. The install is in the
        /// update center's list while it runs, with no update center opened.
        /// </summary>
        [Fact]
        public async Task ProgressInstallCommandInstallsIntoTheFolderChosenInTheOptions()
        {
            await _game.SignInAsync(allowed: true);
            Locator.CurrentMutable.RegisterConstant<Action<Action>>(change => change());
            var gameInfo = _game._gameInfo;
            var installer = _game.ServedPath("installer");
            Directory.CreateDirectory(installer);
            File.WriteAllText(Path.Combine(installer, "setup.exe"), "0123456789");
            var viewModel = Progress();
            viewModel.GameInfo = gameInfo;
            var host = Get<AdornerContentHostViewModel>();
            var updateCenter = Get<IUpdateCenterContextSupplier>();
            var listed = false;
            updateCenter.UpdateContextCollectionChanged += (sender, e) => listed |= updateCenter.UpdateContextList.Any(x => Equals(x.GameInfo.BuildId, gameInfo.BuildId));

            viewModel.InstallCommand.Execute(null);

            var options = Assert.IsType<GameInstallationOptionsViewModel>(host.ContentViewModel);
            await GameJobsTests.Until(() => options.UpdateServerConnectStatus == UpdateServerConnectStatus.Success);
            Assert.Equal(10, options.InstalledFullSize);
            var folder = _game.ServedPath("chosen");
            options.InstallPath = folder;
            options.ConfirmCommand.Execute(null);

            await GameJobsTests.Until(() => host.ContentViewModel == null);
            var pak = Path.Combine(folder, "data", "a.pak");
            await GameJobsTests.Until(() => File.Exists(pak) && Get<IGameChecker>().CheckInstallation(gameInfo));
            Assert.Equal("a 1", File.ReadAllText(pak));
            Assert.True(listed);
        }

        /// <summary>
        /// A group's change (its game menu made current) selects the build the user chose for the group before, and the
        /// group's progress, made before, follows it with its build list.
        /// </summary>
        [Fact]
        public async Task AGroupsChangeSelectsTheUsersSavedBuildWhichTheProgressFollows()
        {
            _game._platform.AddBuild(_game._gameId, _game._gameId + "qa");
            await _game.SignInAsync(allowed: true);
            var saved = Get<IGameInfoManager>().GetGameGroupInfo(_game._gameInfo.GroupId).GameInfos[1];
            Get<IUserSettingContext>().SetSelectedGameBuild(saved);
            var progress = Progress();
            progress.GroupId = saved.GroupId;
            Assert.Equal(_game._gameInfo, progress.GameInfo);

            Get<IGameRequestService>().Request(new GameGroupChangeRequest(saved.GroupId, true));

            await GameJobsTests.Until(() => progress.GameInfo == saved);
            Assert.Equal(saved, Get<IGameContext>().SelectedGameInfo);
            Assert.True(progress.ShowGameBuildList);
            Assert.Equal(saved, progress.SelectedGameBuild.Value);
        }

        /// <summary>
        /// A build chosen in the progress's build list is the group's selected game, and the next start's, at its group's change.
        /// </summary>
        [Fact]
        public async Task ABuildChosenInTheProgressIsTheSelectedGameAndTheNextStartsToo()
        {
            _game._platform.AddBuild(_game._gameId, _game._gameId + "qa");
            await _game.SignInAsync(allowed: true);
            var progress = Progress();
            progress.GroupId = _game._gameInfo.GroupId;
            Assert.Equal(2, progress.GameBuild.Count);

            var chosen = progress.GameBuild[1].Value;

            progress.SelectedGameBuild = progress.GameBuild[1];

            await GameJobsTests.Until(() => Get<IGameContext>().SelectedGameInfo == chosen && progress.GameInfo == chosen);
            await _game.SignInAsync(allowed: true);
            Get<IGameRequestService>().Request(new GameGroupChangeRequest(chosen.GroupId, true));
            await GameJobsTests.Until(() => Equals(Get<IGameContext>().SelectedGameInfo?.BuildId, chosen.BuildId));
        }

        /// <summary>
        /// A later start's game id of the group's second build stays the selected game through the group's change that its
        /// menu then sends, though the group's default is the first.
        /// </summary>
        [Fact]
        public async Task ALaterStartsGameIdOfTheSecondBuildStaysSelectedThroughItsMenusGroupChange()
        {
            _game._platform.AddBuild(_game._gameId, _game._gameId + "qa");
            await _game.SignInAsync(allowed: true);
            Locator.CurrentMutable.RegisterConstant(Substitute.For<IEntryFlowNavigator>());
            var context = Get<IGameContext>();
            var groupChanged = false;
            context.GameGroupSelectedGameInfoChanged += (sender, e) => groupChanged = true;

            await Get<IIpcCommandHandler>().HandleAsync(new IpcCommand(IpcCommandType.Activate, "--game-id " + _game._gameId + "qa", null), CancellationToken.None);
            Get<IGameRequestService>().Request(new GameGroupChangeRequest(_game._gameInfo.GroupId, true));

            await GameJobsTests.Until(() => groupChanged);
            Assert.Equal(_game._gameId + "qa", context.SelectedGameInfo.GameId);
        }

        /// <summary>
        /// The progress as the view side makes it for a game home, over the registered services.
        /// </summary>
        private static GameProgressViewModel Progress() => new GameProgressViewModel(null, Get<IGameCharacterManager>(), Get<IGameChecker>(), Get<IGameContentsController>(),
            Get<IGameContext>(), Get<IGameInfoManager>(), null, Get<IGamePlayManager>(), Get<IGameRequestService>(), Get<IGameServiceStatusProvider>(),
            Get<IGameUserCharacterHandler>(), Get<IGameUserContext>(), null, null, Get<ILogDHandler>(), Substitute.For<ILogHandler>(), Get<IMyGameService>(),
            Get<IProgressContextManager>(), Get<IReservedInstallationService>(), Get<SelfUpdateContext>(), Get<IUpdateCenterTaskHandler>(), Get<IUserSettingContext>(),
            null, Get<INavigateService>(), Get<GameInstallationOptionsViewModel>);

        private static T Get<T>() => Locator.Current.GetService<T>();
    }
}
