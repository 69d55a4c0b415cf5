using System;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Services;
using NSubstitute;
using PlatformApi;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Infrastructure;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.ViewModels.Banners;

namespace Security.Tests
{
    /// <summary>
    /// The view models of the rest of Views/ that hold no WPF type, over the services as AppBootstrapper joins them.
    /// </summary>
    public class RemainingViewsTests : IDisposable
    {
        private readonly TestSettings _settings = new TestSettings();
        private readonly PlatformApiServer _server = new PlatformApiServer();

        public RemainingViewsTests()
        {
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
        }

        public void Dispose()
        {
            _server.Dispose();
            _settings.Dispose();
        }

        /// <summary>
        /// The top banner shows the image of the platform's banner content, if the content shows it.
        /// </summary>
        [Fact]
        public async Task TopBannerTakesTheContentsImage()
        {
            _server.SetContent("topBanner", "{\"imageUrl\": \"http://127.0.0.1/banner.png\", \"isVisible\": true}");
            Locator.Current.GetService<IAppServiceContainer>().Update(new ApiGate(_server.Host), "user1");

            var banner = new BannerItemViewModel(await Locator.Current.GetService<IMyGameService>().GetTopBannerItemAsync());

            Assert.Equal("http://127.0.0.1/banner.png", banner.ImageUrl);
            Assert.True(banner.IsVisible);
        }
    }
}
