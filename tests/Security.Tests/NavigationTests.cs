using System;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using Formula.Storage;
using NSubstitute;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Infrastructure;
using ZalvoMex.ViewModels;

namespace Security.Tests
{
    /// <summary>
    /// The navigation's screens free of WPF types, over the services as AppBootstrapper joins them:
    /// the tutorial (the user's game lists are GamesDataTests'). The data folder is the test's own.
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
