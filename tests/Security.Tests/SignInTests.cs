using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Exceptions;
using Formula.Services.Platform.Services;
using Formula.Services.Platform.Sts.Data;
using NSubstitute;
using PlatformApi;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Helpers;
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.SignIn;

namespace Security.Tests
{
    /// <summary>
    /// Sign-in, saved accounts, terms and the policy check before play, as AppBootstrapper joins
    /// them, against the platform stand-in; the data folder is the test's own (Mono takes it from XDG_DATA_HOME).
    /// </summary>
    public class SignInTests : IDisposable
    {
        private readonly TestSettings _settings = new TestSettings();

        /// <summary>
        /// The account the web sign-in page signs in.
        /// </summary>
        private string _webSignInUserId = "user1";

        public void Dispose() => _settings.Dispose();

        [Fact]
        public async Task SavedAccountsAreListedRemovedAndKeptEncryptedWithTheSettingsKey()
        {
            SaveKeys("test-key", null);
            Start();
            var mainUserInfoService = Locator.Current.GetService<IMainUserInfoService>();
            await mainUserInfoService.AddOrUpdateAsync(new UserInfo("user1", "One", "KR", 20), null);
            await mainUserInfoService.AddOrUpdateAsync(new UserInfo("user2", "Two", "KR", 30), null);
            Assert.Equal(new[] { "user2", "user1" }, (await mainUserInfoService.GetAllAsync()).Select(x => x.UserId));

            await mainUserInfoService.DeleteOneAsync("user1");

            var record = File.ReadAllText(Path.Combine(PurpleDirectoryHelper.RootPath, "MainUserInfo"));
            Assert.DoesNotContain("user2", record);
            // The next start, with a new key and the test's as the old one, still reads the records.
            SaveKeys("new-key", "test-key");
            Start();
            Assert.Equal(new[] { "user2" }, (await Locator.Current.GetService<IMainUserInfoService>().GetAllAsync()).Select(x => x.UserId));
        }

        /// <summary>
        /// A record the new key seems to open (its padding holds, about one key in 256) is read with
        /// the old key, which really opens it.
        /// </summary>
        [Fact]
        public async Task ARecordIsReadWithTheKeyThatReallyOpensIt()
        {
            SaveKeys("old-key", null);
            Start();
            await Locator.Current.GetService<IMainUserInfoService>().AddOrUpdateAsync(new UserInfo("user1", "One", "KR", 20), null);
            var record = Convert.FromBase64String(File.ReadAllText(Path.Combine(PurpleDirectoryHelper.RootPath, "MainUserInfo")));
            SaveKeys(Enumerable.Range(0, 100000).Select(i => "new-key-" + i).First(key => HasValidPadding(record, key)), "old-key");
            Start();

            Assert.Equal(new[] { "user1" }, (await Locator.Current.GetService<IMainUserInfoService>().GetAllAsync()).Select(x => x.UserId));
        }

        /// <summary>
        /// PolicyValidationService asks the registry's validators in order: the first deficient
        /// policy is the answer. The stand-in denies until the test allows.
        /// </summary>
        [Theory]
        [InlineData(new string[0], false, DeficientPolicy.AllGameAndServiceBan)]
        [InlineData(new[] { "allowed/allgameapps" }, false, DeficientPolicy.OneGameBan)]
        [InlineData(new[] { "allowed/allgameapps", "allowed/tl", "playtime/tl" }, true, DeficientPolicy.NotOpen)]
        [InlineData(new[] { "allowed/allgameapps", "allowed/tl", "playtime/tl" }, false, DeficientPolicy.None)]
        public async Task PolicyCheckBeforePlayAnswersTheFirstDeficientPolicy(string[] allowed, bool opensTomorrow, DeficientPolicy deficientPolicy)
        {
            using (var server = new PlatformApiServer())
            {
                server.AddAccount("user1", "secret", "One");
                foreach (var what in allowed)
                    server.Allow("user1", what.Split('/')[0], what.Split('/')[1]);
                if (opensTomorrow)
                    server.SetOpenDate("tl", DateTime.Now.AddDays(1));
                Start(server);
                await SignInAndOpenAsync();

                var result = await UserContext.MainUser.NcClient.PolicyValidationService.GetDeficientPolicyAsync(new UserInfo("user1", "One", "KR", 20), BuildId.FromValue("TL"));

                Assert.Equal(deficientPolicy, result.DeficientPolicy);
            }
        }

        /// <summary>
        /// A user younger than the minimum age the platform's policy sets for the game may not play it.
        /// </summary>
        [Fact]
        public async Task AUserYoungerThanTheGamesMinimumAgeMayNotPlayIt()
        {
            using (var server = new PlatformApiServer())
            {
                server.AddAccount("user1", "secret", "One", age: 12);
                foreach (var what in new[] { "allowed/allgameapps", "allowed/tl", "playtime/tl" })
                    server.Allow("user1", what.Split('/')[0], what.Split('/')[1]);
                server.SetMinimumAge("tl", 15);
                Start(server);
                await SignInAndOpenAsync();
                var mainUser = UserContext.MainUser;

                var result = await mainUser.PolicyValidationService.GetDeficientPolicyAsync(mainUser.Info, BuildId.FromValue("TL"));

                Assert.Equal(DeficientPolicy.UnplayableAge, result.DeficientPolicy);
            }
        }

        /// <summary>
        /// The next start signs in with the session the web sign-in saved; once the stand-in has
        /// expired it, the router falls to the token of the command line, and the session is deleted.
        /// </summary>
        [Fact]
        public async Task AutoSignInUsesTheSavedSessionAndFallsToTheTokenWhenItExpired()
        {
            using (var server = NewServer())
            {
                Start(server);
                Assert.True((await Locator.Current.GetService<MainSignInService>().SignInAsync(default(AccountType), true)).IsSuccess);

                Start(server);
                Assert.True((await Locator.Current.GetService<SignInRouter>().SignInAsync(AutoSignInStepType.Session)).IsSuccess);
                Assert.Equal("user1", UserContext.MainUser.Info.UserId);
                Assert.True(UserContext.MainUser.IsLogged);

                server.ExpireSessions("user1");
                Start(server, "--auto-login", server.IssueToken("user1", "secret"));
                var result = await Locator.Current.GetService<SignInRouter>().SignInAsync(AutoSignInStepType.Session, AutoSignInStepType.Token);

                Assert.True(result.IsSuccess);
                Assert.Null(await Locator.Current.GetService<IMainUserInfoService>().GetSessionSecretAsync(UserContext.MainUser.Info));
            }
        }

        /// <summary>
        /// A user signed in with a token, who does not stay signed in, is signed in again after a
        /// restart with what RestartSignInInfoService kept, once, and still not by a plain start.
        /// </summary>
        [Fact]
        public async Task RestartSignInUsesWhatWasKeptOnce()
        {
            using (var server = NewServer())
            {
                Start(server, "--auto-login", server.IssueToken("user1", "secret"));
                Assert.True((await Locator.Current.GetService<SignInRouter>().SignInAsync(AutoSignInStepType.Token)).IsSuccess);
                Assert.True(await Locator.Current.GetService<IRestartSignInInfoService>().SaveAsync());

                Start(server);
                var router = Locator.Current.GetService<SignInRouter>();

                Assert.True((await router.SignInAsync(AutoSignInStepType.Restart)).IsSuccess);
                Assert.Equal("user1", UserContext.MainUser.Info.UserId);
                Assert.False((await router.SignInAsync(AutoSignInStepType.Restart)).IsSuccess);
                Start(server);
                Assert.False((await Locator.Current.GetService<SignInRouter>().SignInAsync(AutoSignInStepType.Session)).IsSuccess);
            }
        }

        /// <summary>
        /// Signing out ends the sessions on the platform and forgets the saved one.
        /// </summary>
        [Fact]
        public async Task SignOutEndsTheSessionsAndForgetsTheSavedOne()
        {
            using (var server = NewServer())
            {
                Start(server);
                await Locator.Current.GetService<MainSignInService>().SignInAsync(default(AccountType), true);
                var mainUser = UserContext.MainUser;
                var syncToken = mainUser.GetUserSession().SyncToken;

                await UserContext.SignOutAsync();

                Assert.False(mainUser.IsLogged);
                Assert.Null(UserContext.MainUser);
                Assert.Null(await Locator.Current.GetService<IMainUserInfoService>().GetSessionSecretAsync(mainUser.Info));
                await Assert.ThrowsAsync<GateException>(() => new ApiGate(server.Host).SignInAsync("user1", syncToken));
            }
        }

        /// <summary>
        /// A user whose session the platform ended (its logout answers 401) is signed out all the same,
        /// and the saved session is forgotten.
        /// </summary>
        [Fact]
        public async Task SignOutOfASessionThePlatformEndedSignsTheUserOut()
        {
            using (var server = NewServer())
            {
                Start(server);
                await Locator.Current.GetService<MainSignInService>().SignInAsync(default(AccountType), true);
                var mainUser = UserContext.MainUser;
                server.Kick("user1", "Blocked");

                await UserContext.SignOutAsync();

                Assert.Null(UserContext.MainUser);
                Assert.Null(await Locator.Current.GetService<IMainUserInfoService>().GetSessionSecretAsync(mainUser.Info));
            }
        }

        /// <summary>
        /// A kick from the platform reaches the main user's kicked state with its reason.
        /// </summary>
        [Fact]
        public async Task KickReachesTheMainUser()
        {
            using (var server = NewServer())
            {
                Start(server);
                await Locator.Current.GetService<MainSignInService>().SignInAsync(default(AccountType), false);
                var mainUser = UserContext.MainUser;
                KickReason? reason = null;
                mainUser.Kicked += (sender, e) => reason = e;
                server.Kick("user1", "Admin");

                await Assert.ThrowsAsync<GateException>(() => mainUser.GetUserProfileAsync());

                Assert.True(mainUser.IsKicked);
                Assert.Equal(KickReason.Admin, mainUser.UserKick.KickReason);
                Assert.Equal(KickReason.Admin, reason);
            }
        }

        /// <summary>
        /// A sub-account signs in beside the main user (multi-play), is kept with its session, and
        /// the selected game lists it among its users.
        /// </summary>
        [Fact]
        public async Task SubUserSignsInBesideTheMainUser()
        {
            using (var server = NewServer())
            {
                server.AddAccount("sub1", "secret", "Sub");
                Start(server);
                await SignInAndOpenAsync();
                _webSignInUserId = "sub1";
                Locator.Current.GetService<IGameContext>().SetCurrentSelectedGameInfo(Locator.Current.GetService<IGameInfoManager>().GetGameInfoByGameId("TL"));

                Assert.True((await Locator.Current.GetService<SubSignInService>().SignInAsync(default(AccountType), false)).IsSuccess);

                Assert.Equal("user1", UserContext.MainUser.Info.UserId);
                Assert.True(UserContext.MainUser.IsLogged);
                var subUser = UserContext.SubUsers.Single(x => x.Info.UserId == "sub1");
                Assert.True(subUser.IsLogged);
                var subUserInfoService = Locator.Current.GetService<ISubUserInfoService>();
                Assert.Equal(new[] { "sub1" }, (await subUserInfoService.GetAllAsync()).Select(x => x.UserId));
                Assert.NotNull(await subUserInfoService.GetSessionSecretAsync(subUser.Info));
                var gameUser = Locator.Current.GetService<IGameUserProvider>().GameUsers.Items.Single(x => x.UserId == "sub1");
                Assert.Equal(BuildId.FromValue("TL"), gameUser.BuildId);
                Assert.Equal("TL", gameUser.GameId);
                Assert.Equal(new[] { "TL" }, subUser.Info.RegisteredGameList.Select(x => x.Id));
            }
        }

        /// <summary>
        /// A sub-user's sign-in for another game keeps the games registered to it before.
        /// </summary>
        [Fact]
        public async Task SubUserKeepsItsRegisteredGamesAcrossItsSignIns()
        {
            using (var server = NewServer())
            {
                server.AddAccount("sub1", "secret", "Sub");
                server.AddGame("AI", "ai", "Aion");
                Start(server);
                await SignInAndOpenAsync();
                var gameContext = Locator.Current.GetService<IGameContext>();
                var gameInfoManager = Locator.Current.GetService<IGameInfoManager>();
                _webSignInUserId = "sub1";
                gameContext.SetCurrentSelectedGameInfo(gameInfoManager.GetGameInfoByGameId("TL"));
                Assert.True((await Locator.Current.GetService<SubSignInService>().SignInAsync(default(AccountType), false)).IsSuccess);
                gameContext.SetCurrentSelectedGameInfo(gameInfoManager.GetGameInfoByGameId("AI"));

                Assert.True((await Locator.Current.GetService<SubSignInService>().SignInAsync(default(AccountType), false)).IsSuccess);

                var saved = await Locator.Current.GetService<ISubUserInfoService>().GetOneAsync(x => x.UserId == "sub1");
                Assert.Equal(new[] { "TL", "AI" }, saved.RegisteredGameList.Select(x => x.Id));
            }
        }

        /// <summary>
        /// A sub-user who signs in to the chosen game is added to the agent as an account of that game.
        /// </summary>
        [Fact]
        public async Task SubUserSignedInToAGameIsAddedToTheAgent()
        {
            using (var agent = new PurpleAgent.AgentServer())
            using (var server = NewServer())
            {
                server.AddAccount("sub1", "secret", "Sub");
                Start(server);
                await SignInAndOpenAsync();
                var game = Locator.Current.GetService<IGameInfoManager>().GetGameInfoByGameId("TL");
                Locator.Current.GetService<IGameRequestService>().Request(new GameIdCheckRequest(game.GroupId, game));
                await GameJobsTests.Until(() => Locator.Current.GetService<IGameContext>().SelectedGameInfo != null
                                                && Locator.Current.GetService<ZalvoMex.Services.Agent.IPurpleZoneAgentService>().IsConnected);
                _webSignInUserId = "sub1";

                var result = await Locator.Current.GetService<SubSignInService>().SignInAsync(default(AccountType), false);
                Assert.True(result.IsSuccess, result.Message);

                await GameJobsTests.Until(() => agent.Instances.Count == 1);
                Assert.Equal(new KeyValuePair<string, string>("TL", "sub1"), agent.Instances.Single().Value);
            }
        }

        /// <summary>
        /// Terms the signed-in user consented to go to the platform, and then they are not asked for again.
        /// </summary>
        [Fact]
        public async Task TermsConsentGoesToThePlatform()
        {
            using (var server = NewServer())
            {
                server.SetContent("terms", "[{\"id\": 7, \"termsType\": 0}]");
                Start(server);
                await Locator.Current.GetService<MainSignInService>().SignInAsync(default(AccountType), false);
                var mainUser = UserContext.MainUser;

                Assert.True(await mainUser.TermsConsentService.UpdateConsentAsync("pps", new[] { "7" }));

                var passed = false;
                await mainUser.TermsConsentService.ShowTermsIfNeedAsync(mainUser, TermsType.PcPackageGame, "pps", passHandler: () => passed = true);
                Assert.True(passed);
            }
        }

        /// <summary>
        /// A maintenance role the platform gives without a session switches the updates off; other
        /// roles leave them on.
        /// </summary>
        [Theory]
        [InlineData("GM", true)]
        [InlineData("CBTInternetCafe", false)]
        public void MaintenanceRoleSwitchesOffTheUpdates(string role, bool noUpdate)
        {
            using (var server = NewServer())
            {
                server.SetRolesWithoutSession(null, role);
                Start(server);
                var roleOptionProvider = Locator.Current.GetService<IRoleOptionProvider>();

                Assert.Equal(noUpdate, roleOptionProvider.GetNoSelfUpdate());
                Assert.Equal(noUpdate, roleOptionProvider.GetNoModuleUpdate());
            }
        }

        /// <summary>
        /// Writes the keys into PurpleDome.config before the next start; Get waits for the saves.
        /// </summary>
        private static void SaveKeys(string encryptKey, string oldEncryptKey)
        {
            var appConfigurationService = new AppConfigurationService(AppDomain.CurrentDomain.BaseDirectory);
            appConfigurationService.Save("UserInfoEncryptKey", encryptKey);
            appConfigurationService.Save("UserInfoOldEncryptKey", oldEncryptKey);
            appConfigurationService.Get("UserInfoEncryptKey");
        }

        /// <summary>
        /// Whether the key (made into an AES key as UserInformationCryptHelper does) decrypts the record to valid padding.
        /// </summary>
        private static bool HasValidPadding(byte[] record, string key)
        {
            using (var aes = Aes.Create())
            using (var sha256 = SHA256.Create())
            {
                aes.Key = sha256.ComputeHash(Encoding.UTF8.GetBytes(key));
                aes.IV = record.Take(16).ToArray();
                try
                {
                    aes.CreateDecryptor().TransformFinalBlock(record, 16, record.Length - 16);
                    return true;
                }
                catch (CryptographicException)
                {
                    return false;
                }
            }
        }

        private static void Start(params string[] args)
        {
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(args));
        }

        private static PlatformApiServer NewServer()
        {
            var server = new PlatformApiServer();
            server.AddAccount("user1", "secret", "One");
            return server;
        }

        /// <summary>
        /// The web sign-in page's user signs in, and the main shell's open loads the catalogue.
        /// </summary>
        private static async Task SignInAndOpenAsync()
        {
            Assert.True((await Locator.Current.GetService<MainSignInService>().SignInAsync(default(AccountType), false)).IsSuccess);
            await Locator.Current.GetService<ZalvoMex.ViewModels.IntegratedShellViewModel>().EnterPhaseAsync(ZalvoMex.Core.Enums.AppShellPhase.Main);
            await GameJobsTests.Until(() => Locator.Current.GetService<IGameInfoManager>().GetGameInfoByGameId("TL") != null);
        }

        /// <summary>
        /// A start on the platform stand-in's hosts, with the game "tl" (TL) in its catalogue.
        /// </summary>
        private void Start(PlatformApiServer server, params string[] args)
        {
            server.AddGame("TL", "tl", "Throne");
            TestSettings.WriteLauncherAppConfig(TestSettings.PlatformHosts(server.Host));
            Start(args);
            // The web sign-in page ends with a login token the stand-in issued.
            var signInWebViewController = Substitute.For<ISignInWebViewController>();
            signInWebViewController.ShowAsync(Arg.Any<AccountType>()).Returns(_ => new LoginWebSignInResult(server.IssueToken(_webSignInUserId, "secret"), 0, null));
            Locator.CurrentMutable.RegisterConstant(signInWebViewController);
        }
    }
}
