using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using LimeGateway;
using NSubstitute;
using PlatformApi;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Notifications;
using ZalvoMex.ViewModels;

namespace Security.Tests
{
    /// <summary>
    /// The notifications, notice board, splash and front views as
    /// AppBootstrapper joins them.
    /// </summary>
    public class ServicesTests : IDisposable
    {
        private readonly TestSettings _settings = new TestSettings();
        private readonly PlatformApiServer _platform = new PlatformApiServer();

        public ServicesTests()
        {
            _platform.AddAccount("user1", "secret", "Tester");
        }

        public void Dispose()
        {
            Locator.Current.GetService<IAppServiceContainer>()?.Cleanup();
            _platform.Dispose();
            _settings.Dispose();
        }

        private static void Start() => AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));

        [Fact]
        public void GameEventIsQueuedAsAToastOnlyWhileNotificationsAreOn()
        {
            Start();
            var notificationService = (NotificationService)Locator.Current.GetService<INotificationService>();
            var systemPushMessageService = Locator.Current.GetService<ISystemPushMessageService>();
            var gameInfo = new GameInfo { GameId = "TL" };

            systemPushMessageService.NotifyGameUpdateCompleted(gameInfo);
            Assert.True(notificationService.TryDequeue(out var toast));
            Assert.Equal("The update is complete.", toast.Message);
            Assert.Equal(ToastMessageImageType.Game, toast.ToastMessageImageType);

            notificationService.EnableNotification(false);
            systemPushMessageService.NotifyGameUpdateCompleted(gameInfo);
            Assert.False(notificationService.TryDequeue(out _));
            Assert.False(Locator.Current.GetService<AppSettingService>().GetSetting<AlarmSetting>().UseAlarm);
        }

        [Fact]
        public async Task PushMessageOfTheSignedInUserBecomesAToast()
        {
            var topic = "/topic/lime." + Guid.NewGuid().ToString("N");
            using (var gateway = new LimeGatewayServer("ws://127.0.0.1:15674/ws", "guest", "guest", topic))
            {
                await SignInAsync(gateway.Host.AbsoluteUri);
                var notificationService = (NotificationService)Locator.Current.GetService<INotificationService>();
                IToastMessage toast = null;

                // The client subscribes once CONNECTED has come, so the push repeats until it gets through.
                for (var i = 0; i < 25 && !notificationService.TryDequeue(out toast); i++) {
                    LimeTests.Publish(topic, LimeTests.Push("message", "method", "/chat/sendMessage", "t1", true));
                    await Task.Delay(200);
                }

                Assert.Equal("hello", toast?.Message);
            }
        }

        [Fact]
        public async Task NoticeBoardHasNewPostsUntilTheyAreRead()
        {
            await SignInAsync();
            var newPostInquiryService = Locator.Current.GetService<INewPostInquiryService>();
            Assert.False(await newPostInquiryService.GetHasNewNoticeAsync());

            _platform.AddArticle("purple", "notice", "en", "Maintenance on Thursday");
            Assert.True(await newPostInquiryService.GetHasNewNoticeAsync());

            newPostInquiryService.ReadNewPost("notice");
            Assert.False(await newPostInquiryService.GetHasNewNoticeAsync());
        }

        [Fact]
        public void SplashRoutesToTheChosenRegionOnce()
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

        /// <summary>
        /// Signs the user in on the platform stand-in as the program does: the user's service container follows the gate,
        /// and its push goes to the Lime gateway given.
        /// </summary>
        private async Task SignInAsync(string limeHost = "")
        {
            TestSettings.WriteLauncherAppConfig(TestSettings.PlatformHosts(_platform.Host) + $", \"LimeApiServiceInfo\": {{ \"Version\": \"1.0\", \"HostWithProtocol\": \"{limeHost}\" }}");
            Start();
            var apiGate = Locator.Current.GetService<IGateFactory>().CreateApiGate();
            await apiGate.SignInAsync(_platform.IssueToken("user1", "secret"), false);
            var container = Locator.Current.GetService<IAppServiceContainer>();
            container.Update(apiGate, "user1");
            await container.MobilePushHandler.StartAsync();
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
