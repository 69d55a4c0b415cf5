using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Formula.Infrastructure.ApplicationInsights;
using Formula.Infrastructure.Logis;
using Formula.Services.Log.Handlers;
using Newtonsoft.Json.Linq;
using NSubstitute;
using PlatformApi;
using Formula.Agents.PurpleOn;
using Formula.Agents.PurpleOn.Models;
using PurpleAgent;
using PurpleOnAgent;
using PatchServer;
using PurpleAgentRemote;
using Splat;
using Xunit;
using ZalvoMex;
using ZalvoMex.Core;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Modules;
using Formula.Data.Modules;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Services.Menu;
using ZalvoMex.Core.Enums;
using ZalvoMex.ViewModels;

namespace Security.Tests
{
    /// <summary>
    /// The local agent's jobs through the services AppBootstrapper joins, against the agent
    /// stand-in (stubs/PurpleAgent, in this process) and the platform stand-in for the sign-in.
    /// </summary>
    public class AgentTests : IDisposable
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);
        private readonly TestSettings _settings = new TestSettings();
        private readonly PlatformApiServer _platform = new PlatformApiServer();
        private readonly AgentServer _agent = new AgentServer();
        private IPurpleZoneAgentService _agentService;

        public void Dispose()
        {
            try
            {
                UserContext.SignOutAsync().Wait();
            }
            finally
            {
                (_agentService as IDisposable)?.Dispose();
                _agent.Dispose();
                _platform.Dispose();
                _settings.Dispose();
            }
        }

        [Fact]
        public async Task AfterSignInTheAgentIsConnected_AndAnAccountIsAddedAndRemoved()
        {
            await SignInAndStartAgentAsync();

            // The agent answers the connection's pings before its message loop has taken setClientInfo.
            Assert.True(await WaitForAsync(() => Task.FromResult(_agent.Received.Any(x => (string)x["cmd"] == "setClientInfo" && (string)x["account"] == "user1"))));
            Assert.True(await _agentService.AddAccountAsync("user2", "TL"));
            Assert.Equal("user2", _agent.Instances.Single().Value.Value);
            Assert.True(await _agentService.RemoveAccountAsync("user2", "TL"));
            Assert.Empty(_agent.Instances);
            Assert.False(await _agentService.RemoveAccountAsync("user2", "TL"));
        }

        [Fact]
        public async Task RunningGameIsSeenAndClosed()
        {
            await SignInAndStartAgentAsync();
            using (var game = new Remote { GameId = "TL" })
            {
                Assert.True(game.Connect());
                Assert.True(await WaitForAsync(() => _agentService.CheckRunGameAsync("TL")));

                Assert.True(await _agentService.CloseOneGameAsync("TL", null));
                Assert.True(await WaitForAsync(async () => !await _agentService.CheckRunGameAsync("TL")));
            }
        }

        [Fact]
        public async Task BossKeyLanguageAndOverlayReachTheAgent()
        {
            await SignInAndStartAgentAsync();
            var overlayChanged = false;
            _agentService.UseInGameOverlayChanged += (sender, useInGameOverlay) => overlayChanged = useInGameOverlay;

            Assert.True(await _agentService.SaveShortcutBossKeyAsync("ctrl+q"));
            Assert.True(await _agentService.SendPurpleLanguageAsync("ko-KR"));
            Assert.True(await _agentService.SetUseInGameOverlayAsync(true, false));

            Assert.Equal("CTRL+Q", _agent.BossKey);
            Assert.Equal("ko-KR", _agent.Language);
            Assert.True(_agent.OverlayState);
            Assert.True(_agentService.UseInGameOverlay && overlayChanged);
        }

        [Fact]
        public async Task StoreTokenRequestOfAGameIsAnsweredWithThePlatformsToken()
        {
            await SignInAndStartAgentAsync();
            using (var game = new Remote { GameId = "TL", AppGroupCode = "tl" })
            {
                var reply = new TaskCompletionSource<string>();
                game.OnCommonResponse += e => reply.TrySetResult(e.message_);
                Assert.True(game.Connect());

                game.Request(new PurpleAgentRemote.protocol.Common.Request("Purple", string.Empty,
                    "{\"type\":\"requestStoreExchangeToken\",\"data\":{\"clientId\":\"client-1\"}}", "TL", string.Empty, "tl"));

                Assert.Same(reply.Task, await Task.WhenAny(reply.Task, Task.Delay(Timeout)));
                var data = JObject.Parse(await reply.Task)["data"];
                Assert.True((bool)data["isSuccess"]);
                Assert.Equal(32, ((string)data["token"]).Length);
            }
        }

        /// <summary>
        /// The window's close button, where the user's general setting says exit, quits: it exits the agent and sends
        /// the page views still buffered (to a listener here); the quit runs once a process, so all are seen in this one test.
        /// </summary>
        [Fact]
        public async Task CloseButtonsExitQuitsTheAgentAndSendsThePageViews()
        {
            var applicationEnd = new TaskCompletionSource<Action>();
            using (var listener = new PageViewListener())
            {
                await SignInAndStartAgentAsync(settings: $", \"AppInsightsConnectionString\": \"InstrumentationKey=00000000-0000-0000-0000-000000000001;IngestionEndpoint={listener.Endpoint}\"");
                Locator.Current.GetService<IAppInsights>().TrackPageView("ScreenLockView");
                Locator.Current.GetService<IAppInsights>().TrackPageView("SettingView");

                var appSettingService = Locator.Current.GetService<AppSettingService>();
                var generalSetting = appSettingService.GetSetting<GeneralSetting>();
                generalSetting.CloseButtonAppBehavior = Formula.Domain.CloseButtonAppBehavior.Exit;
                appSettingService.SaveSetting(generalSetting);

                Locator.CurrentMutable.RegisterConstant<Action<Action>>(action => applicationEnd.SetResult(action));
                try
                {
                    await Locator.Current.GetService<AppSettingProcessor>().CloseAsync();
                }
                finally
                {
                    // The played window's thread is this test's only.
                    Locator.CurrentMutable.UnregisterCurrent<Action<Action>>();
                }

                Assert.Equal(2, string.Concat(listener.PageViews).Split(new[] { "\"baseType\":\"PageViewData\"" }, StringSplitOptions.None).Length - 1);
            }

            Assert.True(await WaitForAsync(() => Task.FromResult(_agent.Stopped)));
            Assert.False(_agentService.IsConnected);
            // Then the application ends on the window's thread (played: WPF's end is not run here).
            Assert.True(applicationEnd.Task.IsCompleted);
            // The modules are exited first, through the agent (the box's executor closes the boxes).
            Assert.Equal(new[] { "closeAllPurpleBox", "stopAgent" }, _agent.Received.Select(x => (string)x["cmd"]).Where(x => x == "closeAllPurpleBox" || x == "stopAgent"));
        }

        /// <summary>
        /// The box (played: a client of the agent) comes up as the agent runs it.
        /// </summary>
        [Fact]
        public async Task PurpleBoxRunsThroughTheModuleService_WithTheUsersToken()
        {
            await SignInAndStartAgentAsync(PurpleBoxModuleConfig);
            using (var box = new Remote { GameId = "PurpleBox" })
            {
                var run = Locator.Current.GetService<IModuleService>().ExecuteAsync(ModulePods.PurpleBox, new PurpleBoxExecuteContext());
                Assert.True(await WaitForAsync(() => Task.FromResult(_agent.Received.Any(x => (string)x["cmd"] == "runPurpleBox"))));
                Assert.True(box.Connect());

                Assert.True(await run);
                var request = _agent.Received.Single(x => (string)x["cmd"] == "runPurpleBox");
                Assert.Equal("PurpleBox", (string)request["purpleBoxCode"]);
                Assert.Equal("Live", (string)request["serviceNetwork"]);
                Assert.Equal(Locator.Current.GetService<ILogisService>().MachineId, (string)request["deviceId"]);
                Assert.Equal(32, ((string)request["token"]).Length);
                Assert.True(await Locator.Current.GetService<IModuleChecker>().CheckRunAsync(ModulePods.PurpleBox));
            }
        }

        /// <summary>
        /// The main shell's open gives the chat module (a client of the box, played here) its token, which it answers with its
        /// alarm count; the count reaches the menu badges (played: their menu items are WPF types, which Mono cannot load).
        /// </summary>
        [Fact]
        public async Task MainShellsOpenGivesTheChatModuleItsToken_AndItsAlarmCountReachesTheMenuBadge()
        {
            await SignInAndStartAgentAsync(PurpleBoxModuleConfig);
            using (var box = new Remote { GameId = "PurpleBox" })
            {
                var message = new TaskCompletionSource<JObject>();
                box.OnCommonResponse += e => message.TrySetResult(JObject.Parse(e.message_));
                Assert.True(box.Connect());
                Assert.True(await WaitForAsync(() => Task.FromResult(_agent.Received.Any(x => (string)x["cmd"] == "setClientInfo" && (string)x["gameId"] == "PurpleBox"))));

                await Locator.Current.GetService<IntegratedShellViewModel>().EnterPhaseAsync(AppShellPhase.Main);

                Assert.Same(message.Task, await Task.WhenAny(message.Task, Task.Delay(Timeout)));
                Assert.Equal("SetToken", (string)(await message.Task)["Function"]);
                Assert.Equal(32, ((string)(await message.Task)["Arg"]).Length);
                var menuBadgeService = Substitute.For<IMenuBadgeService>();
                Locator.CurrentMutable.RegisterConstant(menuBadgeService);
                box.Request(new PurpleAgentRemote.protocol.Common.Request("Purple", "talk", "{\"Function\":\"SetChattingAlarmCount\",\"Arg\":\"5\"}", "PurpleBox"));
                Assert.True(await WaitForAsync(() => Task.FromResult(menuBadgeService.ReceivedCalls().Any())));
                menuBadgeService.Received().SetTalkMenuBadge(5);
            }
        }

        /// <summary>
        /// The start's module update (the main shell's UpdateServiceStarter) has the agent update the overlay agent from the patch
        /// stand-in to its end, then runs it on its own: the overlay stand-in sees the launcher connect, with the user's accounts.
        /// </summary>
        [Fact]
        public async Task TheStartsModuleUpdateUpdatesTheOverlayAgent_ThenRunsIt()
        {
            using (var patch = new PatchFileServer())
            {
                Directory.CreateDirectory(Path.Combine(patch.Root, "purple-on", "1"));
                File.WriteAllText(Path.Combine(patch.Root, "purple-on", "1", "PurpleOn.exe"), "module 1");
                var installed = Path.Combine(patch.Root, "installed");
                File.WriteAllText(TestSettings.PathOf("ModuleConfig.json"), new JObject { ["Live"] = new JObject { ["0"] = new JArray(new JObject {
                    ["ModulePod"] = "PurpleOn", ["GameId"] = "purple-on", ["CompanyId"] = 1, ["Address"] = patch.Host, ["Directory"] = installed }) } }.ToString());
                await SignInAndStartAgentAsync();
                using (var overlay = new PurpleOnServer(Locator.Current.GetService<IPurpleOnProxyManager>().GetAvailablePort()))
                {
                    Assert.True(await Locator.Current.GetService<UpdateServiceStarter>().StartServicesAsync());

                    Assert.True(await WaitForAsync(() => Task.FromResult(overlay.Received.Any(x => (int)x["id"] == (int)PurpleOnMessageId.MultiAccounts))));
                    Assert.Equal(ModuleServiceStatus.CompletedUpdate, Locator.Current.GetService<IModuleServiceContextManager>().Get(ModulePods.PurpleOn).ServiceStatus);
                    Assert.Equal("module 1", File.ReadAllText(Path.Combine(installed, "PurpleOn.exe")));
                    await Locator.Current.GetService<UpdateServiceStarter>().StopServicesAsync();
                }
            }
        }

        /// <summary>
        /// The overlay agent asks to run an installed game the user bought (GameJobsTests' made-up
        /// game, with the agent played there); the launcher starts it and answers with Success.
        /// </summary>
        [Fact]
        public async Task PurpleOnContextFollowsTheOverlayAgent_AndAGameControlRequestRunsTheGame()
        {
            using (var game = new GameJobsTests())
            {
                var gameUser = await game.SignInAsync(allowed: true);
                await game.UpdateAsync();
                var purpleOnContext = Locator.Current.GetService<PurpleOnContext>();
                // The overlay agent is started with the port the launcher picks.
                using (var overlay = new PurpleOnServer(Locator.Current.GetService<IPurpleOnProxyManager>().GetAvailablePort()))
                {
                    Locator.Current.GetService<IPurpleOnService>().StartProxy();

                    Assert.True(await WaitForAsync(() => Task.FromResult(purpleOnContext.Status == PurpleOnStatus.Connected)));

                    overlay.Send(PurpleOnServer.GameControlRequest, new { requestId = "r1", type = "Start", userId = gameUser.UserId, appId = game._gameInfo.AppId });
                    JObject answer = null;
                    Assert.True(await WaitForAsync(() => Task.FromResult((answer = ThisLaunchersAnswer(overlay)) != null)));
                    Assert.Equal("r1", (string)answer["data"]["requestId"]);
                    Assert.Equal(nameof(PurpleOnResponseCode.Success), (string)answer["data"]["code"]);
                    Assert.True(await WaitForAsync(() => Task.FromResult(gameUser.IsRunningProcess && File.Exists(game.PathOf("arguments.txt")))));
                    File.WriteAllText(game.PathOf("end"), string.Empty);
                    Assert.True(await WaitForAsync(() => Task.FromResult(!gameUser.IsRunningProcess)));
                }

                Assert.True(await WaitForAsync(() => Task.FromResult(purpleOnContext.Status == PurpleOnStatus.Disconnected)));
                await UserContext.SignOutAsync();
            }
        }

        /// <summary>
        /// A request to run a game the user has not bought is answered with Fail: the check before
        /// play refuses it (and tells the user), and the game does not run.
        /// </summary>
        [Fact]
        public async Task AGameControlRequestForAGameNotBoughtIsAnsweredFail()
        {
            using (var game = new GameJobsTests())
            {
                var gameUser = await game.SignInAsync(allowed: false);
                await game.UpdateAsync();
                using (var overlay = new PurpleOnServer(Locator.Current.GetService<IPurpleOnProxyManager>().GetAvailablePort()))
                {
                    Locator.Current.GetService<IPurpleOnService>().StartProxy();
                    Assert.True(await WaitForAsync(() => Task.FromResult(Locator.Current.GetService<PurpleOnContext>().Status == PurpleOnStatus.Connected)));

                    overlay.Send(PurpleOnServer.GameControlRequest, new { requestId = "r1", type = "Start", userId = gameUser.UserId, appId = game._gameInfo.AppId });
                    JObject answer = null;
                    Assert.True(await WaitForAsync(() => Task.FromResult((answer = ThisLaunchersAnswer(overlay)) != null)));
                    Assert.Equal(nameof(PurpleOnResponseCode.Fail), (string)answer["data"]["code"]);
                    Assert.False(File.Exists(game.PathOf("arguments.txt")));
                }

                await UserContext.SignOutAsync();
            }
        }

        /// <summary>
        /// The game control answer of this test's launcher: an earlier test's launcher may still be connected to the port,
        /// which it keeps reconnecting to for a while, and answers NotFound for a game its catalogue doesn't hold.
        /// </summary>
        private static JObject ThisLaunchersAnswer(PurpleOnServer overlay) => overlay.Received.FirstOrDefault(x =>
            (int)x["id"] == PurpleOnServer.GameControlResponse && (string)x["data"]["code"] != nameof(PurpleOnResponseCode.NotFound));

        /// <summary>
        /// Signs in as the sign-in does: the gates, the main user, and UserContext, which starts
        /// the agent for the user.
        /// </summary>
        private async Task SignInAndStartAgentAsync(string moduleConfig = null, string settings = "")
        {
            if (moduleConfig != null)
                File.WriteAllText(TestSettings.PathOf("ModuleConfig.json"), moduleConfig);
            _platform.AddAccount("user1", "secret", "Tester");
            TestSettings.WriteLauncherAppConfig(TestSettings.PlatformHosts(_platform.Host) + settings);
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
            var gateFactory = Locator.Current.GetService<IGateFactory>();
            var cliGate = gateFactory.CreateCliGate();
            var apiGate = gateFactory.CreateApiGate();
            await cliGate.SignInAsync(_platform.IssueToken("user1", "secret"));
            await apiGate.SignInAsync(await cliGate.GetTokenAsync(), true);
            var mainUser = new MainUser(Locator.Current.GetService<INcClientFactory>().CreateNcClient(apiGate, cliGate), new UserInfo("user1", "Tester", "KR", 20),
                                        Locator.Current.GetService<IMainUserInfoService>(), false);
            _agentService = Locator.Current.GetService<IPurpleZoneAgentService>();
            await UserContext.SetMainUserAsync(mainUser, apiGate);

            Assert.True(await WaitForAsync(() => Task.FromResult(_agentService.IsConnected)));
        }

        private const string PurpleBoxModuleConfig = "{ \"Live\": { \"0\": [ { \"ModulePod\": \"PurpleBox\", \"GameId\": \"purple-box\", \"CompanyId\": 1, " +
                                                     "\"Address\": \"http://127.0.0.1/purple-box\", \"Directory\": \"purple-box\" } ] } }";

        private static async Task<bool> WaitForAsync(Func<Task<bool>> condition)
        {
            var end = DateTime.UtcNow + Timeout;
            while (!await condition())
            {
                if (DateTime.UtcNow > end)
                    return false;
                await Task.Delay(100);
            }
            return true;
        }
    }
}
