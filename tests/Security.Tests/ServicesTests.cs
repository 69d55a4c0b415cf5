using System;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using LimeGateway;
using NSubstitute;
using PlatformApi;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Core.Enums;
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

        /// <summary>
        /// A toast's Settings button brings the window back from the tray and opens the settings on their alarm tab (the
        /// navigation and the tray, which the view side registers, are played).
        /// </summary>
        [Fact]
        public void ToastSettingsButtonOpensTheSettingsMenu()
        {
            Start();
            var navigationViewContext = Substitute.For<INavigationViewContext>();
            Locator.CurrentMutable.RegisterConstant(navigationViewContext);
            var systemTrayService = Substitute.For<ISystemTrayService>();
            Locator.CurrentMutable.RegisterConstant(systemTrayService);
            var notificationService = (NotificationService)Locator.Current.GetService<INotificationService>();
            Locator.Current.GetService<ISystemPushMessageService>().NotifyGameUpdateCompleted(new GameInfo { GameId = "TL" });
            Assert.True(notificationService.TryDequeue(out var toast));
            var toastViewModel = new ToastNotificationViewModel(notificationService) { ToastMessage = toast };

            Assert.True(toastViewModel.IsSettingVisible);
            toastViewModel.CommnadSettingButton.Execute(null);

            Received.InOrder(() =>
            {
                systemTrayService.Normalize();
                navigationViewContext.SetCurrentSettingMenu("alarm", true);
            });
        }

        [Fact]
        public async Task PushMessageOfTheSignedInUserBecomesAToast()
        {
            var topic = "/topic/lime." + Guid.NewGuid().ToString("N");
            using (var gateway = new LimeGatewayServer("ws://127.0.0.1:15674/ws", "guest", "guest", topic, _platform.UserOfPushToken))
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

        /// <summary>
        /// A region chosen through SplashRouter is kept and its splash shown through the registered
        /// navigation, whose phase change the window's part (played here) runs; the splash's sign-in follows.
        /// </summary>
        [Fact]
        public async Task SplashRouterShowsTheChosenRegionsSplashOnce()
        {
            Start();
            var phaseChanges = 0;
            Locator.CurrentMutable.RegisterConstant<Action<Action>>(change =>
            {
                phaseChanges++;
                change();
            });
            var router = Locator.Current.GetService<ISplashRouter>();
            var shell = Locator.Current.GetService<IntegratedShellViewModel>();

            Assert.Equal(ServiceRegionType.India, router.SupportedCountries[0]);
            Assert.False(router.NavigateToRegionWhenCompanyChanged(ServiceRegionType.Korea));
            Assert.True(router.NavigateToRegionWhenCompanyChanged(ServiceRegionType.Japan));
            Assert.False(router.NavigateToRegionWhenCompanyChanged(ServiceRegionType.Japan));

            Assert.Equal(1, phaseChanges);
            Assert.Equal(ServiceRegionType.Japan, shell.SplashShell.Region);
            await GameJobsTests.Until(() => shell.CurrentPhase == AppShellPhase.SignIn);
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
    }
}
