using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using NSubstitute;
using Splat;
using Xunit;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Models.GameCard;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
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
        /// An ended game's card shows the EOS uninstall screen over the main shell; its removal removes the game and
        /// closes the screen.
        /// </summary>
        [Fact]
        public async Task EndedGameCardRemovesTheGameOnTheEosUninstallScreen()
        {
            await _game.SignInAsync(allowed: true);
            await _game.UpdateAsync();
            Locator.CurrentMutable.RegisterConstant<Action<Action>>(change => change());
            var host = Locator.Current.GetService<AdornerContentHostViewModel>();
            var group = Locator.Current.GetService<IGameInfoManager>().GetGameGroupInfo(_game._gameInfo.GroupId);

            Locator.Current.GetService<InstalledGameViewModel>().Command.Execute(new GameCardItem(group));
            var viewModel = Assert.IsType<EosGameUninstallViewModel>(host.ContentViewModel);
            viewModel.UninstallCommand.Execute(null);

            Assert.True(await viewModel.Completion);
            Assert.Null(host.ContentViewModel);
            await GameJobsTests.Until(() => !Directory.Exists(_game._gameInfo.UpdateInfo.TargetDirectory));
            Assert.False(Locator.Current.GetService<IGameChecker>().CheckInstallation(_game._gameInfo));
        }

        /// <summary>
        /// A game whose terms the user has not agreed to shows the terms screen over the main shell as it is run:
        /// closed without agreeing, the game does not run; agreed to, the consent goes to the platform and the game runs.
        /// </summary>
        [Fact]
        public async Task GameNeedingTermsRunsOnlyOnceTheTermsScreenIsAgreedTo()
        {
            _game._platform.AddTerms(7, "Game terms", @"{\rtf1 The terms.}");
            var gameUser = await _game.SignInAsync(allowed: true);
            await _game.UpdateAsync();
            Locator.CurrentMutable.RegisterConstant<Action<Action>>(change => change());
            var host = Locator.Current.GetService<AdornerContentHostViewModel>();
            var playManager = Locator.Current.GetService<IGamePlayManager>();

            var cancelled = playManager.RunGameAsync(gameUser.UserId, _game._gameInfo);
            await GameJobsTests.Until(() => host.ContentViewModel is GameEulaViewModel);
            ((GameEulaViewModel)host.ContentViewModel).DontAgreeCommand.Execute(null);
            Assert.False(await cancelled);

            var agreed = playManager.RunGameAsync(gameUser.UserId, _game._gameInfo);
            GameEulaViewModel terms = null;
            await GameJobsTests.Until(() => (terms = host.ContentViewModel as GameEulaViewModel)?.EulaStatus == EulaStatus.Loaded);
            terms.TermsChecked = true;
            terms.AgreeCommand.Execute(null);

            Assert.True(await agreed);
            Assert.Null(host.ContentViewModel);
            await GameJobsTests.Until(() => gameUser.IsRunningProcess);
            File.WriteAllText(_game.PathOf("end"), string.Empty);
            await GameJobsTests.Until(() => !gameUser.IsRunningProcess);
        }

        /// <summary>
        /// A game installed during the session joins the user's installed games and the installed games' list while it
        /// shows (the view's activation played), without a new sign-in. The navigation's game menus follow the same
        /// change through MenuController, which the view side registers with the menus (WPF types): no test reaches them.
        /// </summary>
        [Fact]
        public async Task GameInstalledDuringTheSessionIsAmongTheInstalledGames()
        {
            await _game.SignInAsync(allowed: true);
            var groupId = _game._gameInfo.GroupId;
            var installedGames = Locator.Current.GetService<InstalledGameViewModel>();
            installedGames.Activator.Activate();
            installedGames.OnOpened();
            Assert.Empty(installedGames.CardItems);

            await Locator.Current.GetService<IGamePlayManager>().StartInstallAsync(_game._gameInfo, UpdateRequestType.Normal);

            await GameJobsTests.Until(() => installedGames.CardItems.OfType<GameCardItem>().Any(x => Equals(x.GameGroupInfo.GroupId, groupId)));
            Assert.Contains(Locator.Current.GetService<IMyGameService>().AllInstalledGames, x => Equals(x.GroupId, groupId));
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
