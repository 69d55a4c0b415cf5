using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Formula.Controller;
using Formula.Controller.GamePads;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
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
    /// The services of issue 18 (notifications, notice board, splash, front views, game pads) as
    /// AppBootstrapper joins them.
    /// </summary>
    public class ServicesTests
    {
        private static void Start() => AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));

        [Fact]
        public void SplashRoutesToTheChosenRegionOnce()
        {
            var configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PurpleDome.config");
            var shippedConfig = File.ReadAllText(configPath);
            try
            {
                Start();
                var navigateService = Substitute.For<INavigateService>();
                Locator.CurrentMutable.RegisterConstant(navigateService);
                var router = Locator.Current.GetService<ISplashRouter>();

                Assert.Equal(ServiceRegionType.India, router.SupportedCountries[0]);
                Assert.False(router.NavigateToRegionWhenCompanyChanged(ServiceRegionType.Korea));
                Assert.True(router.NavigateToRegionWhenCompanyChanged(ServiceRegionType.Japan));
                Assert.False(router.NavigateToRegionWhenCompanyChanged(ServiceRegionType.Japan));
                Assert.Equal(ServiceRegionType.Japan, router.CurrentCountry);
                navigateService.Received(1).NavigateToSplash(Arg.Any<ServiceRegionType>());
            }
            finally
            {
                File.WriteAllText(configPath, shippedConfig);
            }
        }

        [Fact]
        public async Task FrontViewsShowInOrderWhenNeededAndOnce()
        {
            Start();
            var controller = Locator.Current.GetService<IFrontViewController>();
            var shown = new List<string>();
            controller.Register(new FrontView("tutorial", true, shown), new FrontView("ad", false, shown), new FrontView("event", true, shown));

            await controller.ShowFrontViewsAsync();
            Assert.Equal(new[] { "tutorial", "event" }, shown);
            Assert.Equal(FrontViewStatus.Finished, controller.Status);

            await controller.ShowFrontViewsAsync();
            Assert.Equal(2, shown.Count);
            Assert.Equal(FrontViewStatus.Skip, controller.Status);
        }

        [Fact]
        public void GamePadServiceReportsPadsOfTheDevice()
        {
            var controllerPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "purple-controller");
            Directory.CreateDirectory(controllerPath);
            try
            {
                Start();
                var device = (GamePadHandler)Locator.Current.GetService<IGamePadHandler>();
                var service = Locator.Current.GetService<IGamePadService>();
                var changes = 0;
                service.GamePadStatusChanged += (sender, args) => changes++;
                service.Start();

                device.Connect();
                Assert.Equal(1, service.UpdateGamePadCount());
                device.Disconnect();
                Assert.Equal(0, service.UpdateGamePadCount());
                Assert.Equal(2, changes);
                Assert.False(service.IsOccuredLoadError);
            }
            finally
            {
                Directory.Delete(controllerPath);
            }
        }

        /// <summary>
        /// A front view (tutorial, ad) as the controller sees it: whether it needs showing, and its showing.
        /// </summary>
        private sealed class FrontView : IFrontViewModel
        {
            private readonly string _name;
            private readonly bool _needsShowing;
            private readonly List<string> _shown;

            public FrontView(string name, bool needsShowing, List<string> shown)
            {
                _name = name;
                _needsShowing = needsShowing;
                _shown = shown;
            }

            public Task<bool> CheckIfNeedShowAsync() => Task.FromResult(_needsShowing);

            public Task PreShowAsync() => Task.CompletedTask;

            public Task ShowAsync()
            {
                _shown.Add(_name);
                return Task.CompletedTask;
            }

            public Task PostShowAsync() => Task.CompletedTask;

            public void Close()
            {
            }
        }
    }
}
