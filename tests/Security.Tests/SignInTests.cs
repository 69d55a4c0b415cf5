using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Contents;
using Formula.Services.Platform.Services;
using NSubstitute;
using PlatformApi;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Helpers;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Services;

namespace Security.Tests
{
    /// <summary>
    /// Saved accounts and the policy check before play, as AppBootstrapper joins them, against the
    /// platform stand-in; the data folder is the test's own (Mono takes it from XDG_DATA_HOME).
    /// </summary>
    public class SignInTests : IDisposable
    {
        private readonly string _dataHome = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string _previousDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly string _configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PurpleDome.config");
        private readonly string _shippedConfig;

        public SignInTests()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dataHome);
            _shippedConfig = File.ReadAllText(_configPath);
        }

        public void Dispose()
        {
            File.WriteAllText(_configPath, _shippedConfig);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _previousDataHome);
            if (Directory.Exists(_dataHome))
                Directory.Delete(_dataHome, true);
        }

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
        /// The validators in the registry's order, as PolicyValidationService asks them: the
        /// first deficient policy is the answer. The stand-in denies until the test allows.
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
                var apiGate = new ApiGate(server.Host);
                await apiGate.SignInAsync(server.IssueToken("user1", "secret"), true);
                var termsConfigManager = Substitute.For<ITermsConfigManager>();
                termsConfigManager.GetTermsConfigsAsync(TermsType.PcPackageGame).Returns(new TermsConfig[0]);
                var context = new PolicyValidationContext(apiGate, Substitute.For<ILogHandler>(), null, termsConfigManager,
                                                          new UserInfo("user1", "One", "KR", 20), new BuildId(), new GameInfo { GameId = "TL", AppGroupCode = "tl" });

                var result = DeficientPolicy.None;
                foreach (var validator in PolicyValidatorRegistry.GetValidators(context))
                    if ((result = (await validator.ValidateAsync(context)).DeficientPolicy) != DeficientPolicy.None)
                        break;

                Assert.Equal(deficientPolicy, result);
            }
        }

        /// <summary>
        /// A maintenance role the platform gives without a session switches the updates off; other
        /// roles leave them on. The platform client (issue 11) is played here.
        /// </summary>
        [Theory]
        [InlineData("GM", true)]
        [InlineData("CBTInternetCafe", false)]
        public void MaintenanceRoleSwitchesOffTheUpdates(string role, bool noUpdate)
        {
            Start();
            var freeApiService = Substitute.For<IFreeApiService>();
            freeApiService.GetRolesAsync(null).Returns(new GetRolesResult { Roles = new[] { role } });
            Locator.CurrentMutable.RegisterConstant(freeApiService);

            var roleOptionProvider = Locator.Current.GetService<IRoleOptionProvider>();

            Assert.Equal(noUpdate, roleOptionProvider.GetNoSelfUpdate());
            Assert.Equal(noUpdate, roleOptionProvider.GetNoModuleUpdate());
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

        private static void Start()
        {
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
        }
    }
}
