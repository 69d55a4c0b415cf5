using System;
using System.Linq;
using System.Threading.Tasks;
using Formula.Data.Models;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Exceptions;
using LimeGateway;
using NSubstitute;
using PlatformApi;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Handlers;
using ZalvoMex.Infrastructure;
using ZalvoMex.Services;

namespace Security.Tests
{
    /// <summary>
    /// The platform client as AppBootstrapper joins it, against the platform stand-in in stubs/PlatformApi (the hosts
    /// written into LauncherAppConfig.json for the test), and the user's push through the Lime stand-in and RabbitMQ.
    /// </summary>
    public class PlatformApiTests : IDisposable
    {
        private readonly TestSettings _settings = new TestSettings();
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
            _server.Dispose();
            _settings.Dispose();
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

        /// <summary>
        /// An expired session asks for a new sign-in (a kick is SignInTests', through the main user).
        /// </summary>
        [Fact]
        public async Task ExpiredSessionAsksForSignIn()
        {
            var expired = await SignInAsync();
            var needResignIn = false;
            expired.NeedResignIn += (sender, e) => needResignIn = true;
            _server.ExpireSessions("user1");

            Assert.Equal(string.Empty, await expired.GetTokenOrEmptyAsync("app1"));
            Assert.True(needResignIn);
            Assert.False(expired.IsLogged);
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

        /// <summary>
        /// The user's push connects through the Lime gateway only when the broker takes its credentials; a message
        /// that comes through it is ServicesTests'.
        /// </summary>
        [Fact]
        public async Task PushOfTheSignedInUserConnectsThroughLimeOnlyWhenTheBrokerTakesIt()
        {
            var topic = "/topic/lime." + Guid.NewGuid().ToString("N");
            using (var refusing = new LimeGatewayServer("ws://127.0.0.1:15674/ws", "guest", "wrong", topic, _server.UserOfPushToken))
            using (var gateway = new LimeGatewayServer("ws://127.0.0.1:15674/ws", "guest", "guest", topic, _server.UserOfPushToken))
            {
                Assert.False((await UpdateContainerAsync(refusing)).MobilePushHandler.IsConnected);
                Assert.True((await UpdateContainerAsync(gateway)).MobilePushHandler.IsConnected);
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
            TestSettings.WriteLauncherAppConfig(TestSettings.PlatformHosts(_server.Host) + $", \"LimeApiServiceInfo\": {{ \"Version\": \"1.0\", \"HostWithProtocol\": \"{limeHost}\" }}");
            AppBootstrapper.RegisterServices(_log, new AppCommandLine().Parse(new string[0]));
        }
    }
}
