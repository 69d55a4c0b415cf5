using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using NSubstitute;
using PlatformApi;
using Splat;
using Xunit;
using ZalvoMex.Core.Enums;
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.ViewModels;

namespace Security.Tests
{
    /// <summary>
    /// The games data as AppBootstrapper joins them, against the platform stand-in: the catalogue that the main
    /// shell's open loads after the sign-in, the signed-in user's games on the my-games screen, and a game asked for
    /// on the command line. The data folder is the test's own.
    /// </summary>
    public class GamesDataTests : IDisposable
    {
        private readonly TestSettings _settings = new TestSettings();
        private readonly PlatformApiServer _server = new PlatformApiServer();

        public GamesDataTests()
        {
            _server.AddGame("TL", "tl", "Throne");
            _server.AddGame("BNS", "bns", "Blade");
            _server.AddGame("AION", "aion", "Aion");
        }

        public void Dispose()
        {
            _server.Dispose();
            _settings.Dispose();
        }

        [Fact]
        public async Task CatalogueReachesTheGameInfoManager()
        {
            await SignInAsync();
            var gameDataService = Locator.Current.GetService<IGameDataService>();
            var states = new List<GameDataStatus>();
            gameDataService.DataStatusChanged += (sender, status) => states.Add(status);

            await OpenAsync();

            await GameJobsTests.Until(() => gameDataService.DataStatus == GameDataStatus.Loaded);
            Assert.Equal(new List<GameDataStatus> { GameDataStatus.Loading, GameDataStatus.Loaded }, states);
            Assert.Equal("bns", Locator.Current.GetService<IGameInfoManager>().GetGameInfoByGameId("BNS").AppGroupCode);
        }

        [Fact]
        public async Task CatalogueOutOfReachIsANetworkError()
        {
            await SignInAsync();
            _server.Dispose();
            var gameDataService = Locator.Current.GetService<IGameDataService>();

            await OpenAsync();

            await GameJobsTests.Until(() => gameDataService.DataStatus == GameDataStatus.NetworkError);
            Assert.Empty(Locator.Current.GetService<IGameInfoManager>().GetGameInfos());
        }

        /// <summary>
        /// The my-games screen shows the user's purchased games in the order the user set, and
        /// those in testing apart.
        /// </summary>
        [Fact]
        public async Task MyGamesShowThePurchasedGamesInTheUsersOrder()
        {
            var userId = await SignInAsync();
            _server.Allow(userId, "purchased", "TL");
            _server.Allow(userId, "purchased", "BNS");
            _server.Allow(userId, "testing", "AION");
            await OpenAsync();
            await GameJobsTests.Until(() => Locator.Current.GetService<IGameDataService>().DataStatus == GameDataStatus.Loaded);
            var myGameService = Locator.Current.GetService<IMyGameService>();
            myGameService.UpdateCustomizedGameOrder(new[] { GroupId.FromValue("bns"), GroupId.FromValue("tl") });
            await myGameService.InitializeMyGamesAsync();
            Lazy<T> LazyOf<T>() => new Lazy<T>(() => Locator.Current.GetService<T>());
            var viewModel = new MyGameViewModel(null, null, null, null, LazyOf<IMyGameService>(), null, LazyOf<ILogHandler>(), null, null);

            viewModel.OnOpened();

            var played = viewModel.MyGameCategories.Single(x => x.GameCategory == MyGameCategory.PlayGames);
            Assert.Equal(new[] { "Blade", "Throne" }, played.CategoryItems.Select(x => x.Title));
            Assert.Equal(new[] { "Aion" }, viewModel.MyGameCategories.Single(x => x.GameCategory == MyGameCategory.TestingGames).CategoryItems.Select(x => x.Title));
            Assert.Equal(GameDataStatus.Loaded, viewModel.GameDataStatus);
        }

        /// <summary>
        /// A game the user bought and has not installed shows among all games; its card leads to its game menu (the
        /// navigation, which the view side registers, is played).
        /// </summary>
        [Fact]
        public async Task CardOfABoughtUninstalledGameLeadsToItsGameMenu()
        {
            var userId = await SignInAsync();
            _server.Allow(userId, "purchased", "TL");
            await OpenAsync();
            await GameJobsTests.Until(() => Locator.Current.GetService<IGameDataService>().DataStatus == GameDataStatus.Loaded);
            var navigationViewContext = Substitute.For<INavigationViewContext>();
            Locator.CurrentMutable.RegisterConstant(navigationViewContext);
            var viewModel = Locator.Current.GetService<AllGameViewModel>();

            viewModel.OnOpened();
            viewModel.SelectCardItemCommand.Execute(viewModel.CardItems.Single(x => x.Title == "Throne"));

            navigationViewContext.Received().SetCurrentMenu("tl");
        }

        /// <summary>
        /// Once the main shell's open has loaded the games, the start's game id selects its game through the game
        /// requests, as a later start's does (its menu, the default menu without one, are the view side's: menu items
        /// hold WPF types).
        /// </summary>
        [Fact]
        public async Task GameIdOfTheCommandLineIsSelectedOnceTheMainShellHasLoadedTheGames()
        {
            await SignInAsync("--game-id", "BNS");

            await OpenAsync();

            await GameJobsTests.Until(() => Locator.Current.GetService<IGameContext>().SelectedGameInfo?.GameId == "BNS");
        }

        /// <summary>
        /// A start with the arguments and a new user's sign-in, a new user each time, so no cache of an earlier
        /// test answers for the platform.
        /// </summary>
        private async Task<string> SignInAsync(params string[] arguments)
        {
            var userId = Guid.NewGuid().ToString("N");
            _server.AddAccount(userId, "secret", "Tester");
            await GameJobsTests.StartAndSignInAsync(_server, userId, string.Empty, Path.GetTempPath(), arguments);
            return userId;
        }

        /// <summary>
        /// The main shell's open, which loads the catalogue.
        /// </summary>
        private static Task OpenAsync() => Locator.Current.GetService<IntegratedShellViewModel>().EnterPhaseAsync(AppShellPhase.Main);
    }
}
