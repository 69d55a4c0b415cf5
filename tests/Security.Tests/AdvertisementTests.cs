using System;
using System.Collections.Generic;
using System.Linq;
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
using ZalvoMex.ViewModels;

namespace Security.Tests
{
    /// <summary>
    /// The advertisement popup over the services as AppBootstrapper joins them, against the platform stand-in; the
    /// test plays the view side's opener of its window. The data folder is the test's own (Mono takes it from XDG_DATA_HOME).
    /// </summary>
    public class AdvertisementTests : IDisposable
    {
        private readonly TestSettings _settings = new TestSettings();
        private readonly PlatformApiServer _server = new PlatformApiServer();

        public AdvertisementTests()
        {
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
        }

        public void Dispose()
        {
            _server.Dispose();
            _settings.Dispose();
        }

        /// <summary>
        /// The platform's advertisements show in the popup, paging round from the first to the last; closed with
        /// "ignore today", the popup is not shown again that day.
        /// </summary>
        [Fact]
        public async Task PlatformAdsShowUntilIgnoredToday()
        {
            _server.SetContent("advertisementPopup", "{\"items\": [{\"imageUrl\": \"http://127.0.0.1/a.png\"}, {\"imageUrl\": \"http://127.0.0.1/b.png\"}]}");
            Locator.Current.GetService<IAppServiceContainer>().Update(new ApiGate(_server.Host), Guid.NewGuid().ToString("N"));
            var shown = new List<AdvertisementViewModel>();
            Locator.CurrentMutable.RegisterConstant<Action<AdvertisementViewModel>>(shown.Add);
            var advertisementService = Locator.Current.GetService<IAdvertisementService>();

            await advertisementService.ShowWhenAvailableAsync();
            var popup = Assert.Single(shown);
            Assert.Equal(new[] { "http://127.0.0.1/a.png", "http://127.0.0.1/b.png" }, popup.AdvertisementItems.Select(x => x.ImageUrl));
            popup.PreviousCommand.Execute(null);
            Assert.Equal("http://127.0.0.1/b.png", popup.CurrentAdvertisementItem.ImageUrl);
            popup.IsSetIgnoreToday = true;
            popup.CloseCommand.Execute(null);

            await advertisementService.ShowWhenAvailableAsync();
            Assert.Single(shown);
        }
    }
}
