using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Services;
using Formula.Storage;
using NSubstitute;
using PlatformApi;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.Models.GameCard;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.ViewModels;

namespace Security.Tests
{
    /// <summary>
    /// The navigation's screens free of WPF types, over the services as AppBootstrapper joins them:
    /// the tutorial and the user's game lists, against the platform stand-in. The data folder is
    /// the test's own (Mono takes it from XDG_DATA_HOME).
    /// </summary>
    public class NavigationTests : IDisposable
    {
        private readonly string _dataHome = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string _previousDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly PlatformApiServer _server = new PlatformApiServer();

        public NavigationTests()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dataHome);
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
        }

        public void Dispose()
        {
            _server.Dispose();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _previousDataHome);
            if (Directory.Exists(_dataHome))
                Directory.Delete(_dataHome, true);
        }

        /// <summary>
        /// The tutorial shows until it is skipped; the skip ends the showing and is kept, so the
        /// next start does not show it.
        /// </summary>
        [Fact]
        public async Task TutorialSkipIsKeptForTheNextStart()
        {
            TutorialViewModel NewTutorial() => new TutorialViewModel(Locator.Current.GetService<ILogHandler>(), null, Locator.Current.GetService<IFileStorageService>());
            var tutorial = NewTutorial();
            Assert.True(await tutorial.CheckIfNeedShowAsync());
            await tutorial.PreShowAsync();
            var showing = tutorial.ShowAsync();

            tutorial.TutorialNextCommand.Execute(null);
            Assert.Equal(2, tutorial.CurrentDisplayStep);
            tutorial.TutorialSkipCommand.Execute(null);

            Assert.True(showing.IsCompleted);
            Assert.False(await NewTutorial().CheckIfNeedShowAsync());
        }

        /// <summary>
        /// The my-games screen shows the user's purchased games in the order the user set, and
        /// those in testing apart.
        /// </summary>
        [Fact]
        public async Task MyGamesShowThePurchasedGamesInTheUsersOrder()
        {
            _server.AddGame("TL", "tl", "Throne");
            _server.AddGame("BNS", "bns", "Blade");
            _server.AddGame("AION", "aion", "Aion");
            var userId = Guid.NewGuid().ToString("N");
            _server.AddAccount(userId, "secret", "Tester");
            var apiGate = new ApiGate(_server.Host);
            await apiGate.SignInAsync(_server.IssueToken(userId, "secret"), true);
            Locator.Current.GetService<IAppServiceContainer>().Update(apiGate, userId);
            _server.Allow(userId, "purchased", "TL");
            _server.Allow(userId, "purchased", "BNS");
            _server.Allow(userId, "testing", "AION");
            await Locator.Current.GetService<IGameDataService>().InitializeGameInfosAsync();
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
    }
}
