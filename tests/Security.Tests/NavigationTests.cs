using System;
using System.Linq;
using System.Threading.Tasks;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using Formula.Storage;
using NSubstitute;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Infrastructure;
using ZalvoMex.Services;
using ZalvoMex.ViewModels;

namespace Security.Tests
{
    /// <summary>
    /// The navigation's screens free of WPF types, over the services as AppBootstrapper joins them:
    /// the menus' screens and the tutorial (the user's game lists are GamesDataTests'). The data folder is the test's own.
    /// </summary>
    public class NavigationTests : IDisposable
    {
        private readonly TestSettings _settings = new TestSettings();

        public NavigationTests()
        {
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
        }

        public void Dispose() => _settings.Dispose();

        /// <summary>
        /// A shipped menu leads to the screen of the type it names, as the navigation resolves it
        /// (the menu items themselves are WPF types): all games to the game list.
        /// </summary>
        [Fact]
        public void ShippedMenuLeadsToItsRegisteredViewModel()
        {
            Assert.True(Locator.Current.GetService<IFileConfigurationService>().UpdateMenuConfig(default(ServiceRegion), out var menuConfig));

            var menu = menuConfig.Menus.Single(x => x.Id == "all");

            Assert.IsType<AllGameViewModel>(Locator.Current.GetService(menu.Type));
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
    }
}
