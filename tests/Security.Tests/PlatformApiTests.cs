using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Formula.Data.Models;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Exceptions;
using Formula.Services.Platform.Sts.Data;
using LimeGateway;
using NSubstitute;
using PlatformApi;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Events;
using ZalvoMex.Handlers;
using ZalvoMex.Infrastructure;
using ZalvoMex.Services;
using ZalvoMex.Services.Notifications;

namespace Security.Tests
{
    /// <summary>
    /// The platform client as AppBootstrapper joins it, against the platform stand-in in stubs/PlatformApi (the hosts
    /// written into LauncherAppConfig.json for the test), and the user's push through the Lime stand-in and RabbitMQ.
    /// </summary>
    public class PlatformApiTests : IDisposable
    {
        private static readonly string ConfigPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LauncherAppConfig.json");
        private readonly string _shippedConfig = File.ReadAllText(ConfigPath);
        private readonly PlatformApiServer _server = new PlatformApiServer();
        private readonly ILogHandler _log = Substitute.For<ILogHandler>();

        public PlatformApiTests()
        {
            _server.AddAccount("user1", "secret", "Tester");
            _server.SetRoles("user1", "app1", "GM");
        }

        public void Dispose()
        {
            Locator.Current.GetService<IAppServiceContainer>()?.Cleanup();
            File.WriteAllText(ConfigPath, _shippedConfig);
            _server.Dispose();
        }

        [Fact]
        public async Task ClientSignsInToBothGatesAndReadsProfileAndRoles()
        {
            var client = await SignInAsync();

            Assert.True(client.IsLogged);
            Assert.Equal("Tester", (await client.GetUserProfileAsync()).Nickname);
            Assert.True(await client.HasRoleAsync("app1", MyRoles.Admin, MyRoles.GM));
            Assert.False(await client.HasRoleAsync("app1", MyRoles.Admin));
            var error = await Assert.ThrowsAsync<GateException>(() => Locator.Current.GetService<IGateFactory>().CreateApiGate().SignInAsync("not-issued", false));
            Assert.Equal("invalid_token", error.ErrorContext.Code);
        }

        [Fact]
        public async Task ExpiredSessionAsksForSignInAndKickTellsItsReason()
        {
            var expired = await SignInAsync();
            var needResignIn = false;
            expired.NeedResignIn += (sender, e) => needResignIn = true;
            _server.ExpireSessions("user1");

            Assert.Equal(string.Empty, await expired.GetTokenOrEmptyAsync("app1"));
            Assert.True(needResignIn);
            Assert.False(expired.IsLogged);

            var kicked = await SignInAsync();
            KickReason? reason = null;
            kicked.SignInKicked += (sender, e) => reason = e;
            _server.Kick("user1", "Admin");

            await Assert.ThrowsAsync<GateException>(() => kicked.GetUserProfileAsync());
            Assert.Equal(KickReason.Admin, reason);
        }

        [Fact]
        public async Task TermsComeThroughTheContentPathAndErrorsReachTheGateErrorHandler()
        {
            _server.SetContent("terms", "[{\"id\": 7, \"termsType\": 0}]");
            Register();
            var container = Locator.Current.GetService<IAppServiceContainer>();
            container.Update(Locator.Current.GetService<IGateFactory>().CreateApiGate(), "user1");
            var termsConfigManager = Locator.Current.GetService<ITermsConfigManager>();

            await termsConfigManager.UpdateConfigAsync();

            Assert.Equal(7, termsConfigManager.GetTermsConfig("7").Id);
            await Assert.ThrowsAsync<GateException>(() => container.PurpleConsoleContentService.GetLauncherDomainAsync());
            _log.Received().WriteError(Arg.Is<string>(x => x.Contains(nameof(ApiGateErrorHandler)) && x.Contains("launcherDomain") && x.Contains("404")));
        }

        [Fact]
        public async Task PartnerGameListFallsBackToTheUsersCacheWhenThePlatformFails()
        {
            _server.AddGame("g1", "ag1", "Game One");
            var container = await UpdateContainerAsync(null);
            Assert.Equal(ApiResponseStatus.Success, (await container.PartnersGameDataManager.GetAllGameListAsync("KR", AppLanguage.English)).Status);
            _server.Dispose();

            var result = await container.PartnersGameDataManager.GetAllGameListAsync("KR", AppLanguage.English);

            Assert.Equal(ApiResponseStatus.Fallback, result.Status);
            Assert.Equal("Game One", result.Data.Single().Name);
        }

        [Fact]
        public async Task PushOfTheSignedInUserReachesTheSystemPushMessagesThroughLime()
        {
            var topic = "/topic/lime." + Guid.NewGuid().ToString("N");
            using (var refusing = new LimeGatewayServer("ws://127.0.0.1:15674/ws", "guest", "wrong", topic))
            using (var gateway = new LimeGatewayServer("ws://127.0.0.1:15674/ws", "guest", "guest", topic))
            {
                var container = await UpdateContainerAsync(refusing);
                Assert.False(container.MobilePushHandler.IsConnected);

                container = await UpdateContainerAsync(gateway);
                Assert.True(container.MobilePushHandler.IsConnected);
                var received = new ConcurrentQueue<SystemPushMessageEventArgs>();
                Locator.Current.GetService<ISystemPushMessageService>().MessageReceived += (sender, e) => received.Enqueue(e);

                // The client subscribes once CONNECTED has come, so the push repeats until it gets through.
                for (var i = 0; i < 25 && received.IsEmpty; i++) {
                    LimeTests.Publish(topic, LimeTests.Push("message", "method", "/chat/sendMessage", "t1", true));
                    await Task.Delay(200);
                }

                Assert.True(received.TryPeek(out var message));
                Assert.Equal("hello", message.Message);
            }
        }

        /// <summary>
        /// The container of a signed-in user, with the push started on the Lime gateway given (none: no push host).
        /// </summary>
        private async Task<IAppServiceContainer> UpdateContainerAsync(LimeGatewayServer gateway)
        {
            Register(gateway?.Host.AbsoluteUri ?? string.Empty);
            var container = Locator.Current.GetService<IAppServiceContainer>();
            var apiGate = Locator.Current.GetService<IGateFactory>().CreateApiGate();
            await apiGate.SignInAsync(_server.IssueToken("user1", "secret"), false);
            container.Update(apiGate, "user1");
            await container.MobilePushHandler.StartAsync();
            return container;
        }

        /// <summary>
        /// Signs in as the sign-in does: the CLI gate with a token the stand-in issued, the API gate with one from the CLI gate.
        /// </summary>
        private async Task<INcClient> SignInAsync()
        {
            Register();
            var gateFactory = Locator.Current.GetService<IGateFactory>();
            var cliGate = gateFactory.CreateCliGate();
            var apiGate = gateFactory.CreateApiGate();
            await cliGate.SignInAsync(_server.IssueToken("user1", "secret"));
            await apiGate.SignInAsync(await cliGate.GetTokenAsync(), true);
            return Locator.Current.GetService<INcClientFactory>().CreateNcClient(apiGate, cliGate);
        }

        private void Register(string limeHost = "")
        {
            File.WriteAllText(ConfigPath, $"{{ \"Live\": {{ \"0\": {{ \"ApiGateHost\": \"{_server.Host}\", \"CliGateHost\": \"{_server.Host}\", " +
                                          $"\"LimeApiServiceInfo\": {{ \"Version\": \"1.0\", \"HostWithProtocol\": \"{limeHost}\" }} }} }} }}");
            AppBootstrapper.RegisterServices(_log, new AppCommandLine().Parse(new string[0]));
        }
    }
}
