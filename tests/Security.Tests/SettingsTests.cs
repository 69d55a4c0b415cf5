using System;
using System.IO;
using Formula.Core;
using Formula.Data.Models;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using NSubstitute;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Helpers;
using ZalvoMex.Infrastructure;
using ZalvoMex.Services;

namespace Security.Tests
{
    /// <summary>
    /// Settings in the data folder (Mono takes it from XDG_DATA_HOME) and PurpleDome.config beside
    /// the program, as AppBootstrapper joins them.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        private readonly TestSettings _settings = new TestSettings();

        public void Dispose() => _settings.Dispose();

        [Fact]
        public void SavedSettingsAreReadBackByANewStart()
        {
            Start();
            var appSetting = Locator.Current.GetService<AppSetting>();
            appSetting.GeneralSetting.GameInstallPath = "/games";
            appSetting.AlarmSetting.UseAlarm = false;
            var appSettingService = Locator.Current.GetService<AppSettingService>();
            appSettingService.SaveSetting(appSetting.GeneralSetting);
            appSettingService.SaveSetting(appSetting.AlarmSetting);
            var appConfigurationService = Locator.Current.GetService<IAppConfigurationService>();
            appConfigurationService.Save("LastUser", "user-1");
            Assert.Equal("user-1", appConfigurationService.Get("LastUser"));

            Start();
            var readBack = Locator.Current.GetService<AppSetting>();
            Assert.NotSame(appSetting, readBack);
            Assert.Equal("/games", readBack.GeneralSetting.GameInstallPath);
            Assert.False(readBack.AlarmSetting.UseAlarm);
            Assert.Equal(AlarmPosition.BottomRight, readBack.AlarmSetting.AlarmPosition);
            Assert.Equal("user-1", Locator.Current.GetService<IAppConfigurationService>().Get("LastUser"));
        }

        [Fact]
        public void MissingOrBrokenSettingsGiveTheDefaults()
        {
            Directory.CreateDirectory(PurpleDirectoryHelper.RootPath);
            File.WriteAllText(Path.Combine(PurpleDirectoryHelper.RootPath, "GeneralSetting"), "{ broken");

            Start();
            var appSetting = Locator.Current.GetService<AppSetting>();

            Assert.Equal(SettingDefaultValue.General.GameInstallPath, appSetting.GeneralSetting.GameInstallPath);
            Assert.NotSame(SettingDefaultValue.General, appSetting.GeneralSetting);
            Assert.True(appSetting.AlarmSetting.UseAlarm);
            Assert.Equal(AlarmPosition.BottomRight, appSetting.AlarmSetting.AlarmPosition);
        }

        [Fact]
        public void ShippedConfigurationFilesGiveEachNetworkItsConfiguration()
        {
            Start();
            var fileConfigurationService = Locator.Current.GetService<IFileConfigurationService>();

            foreach (var serviceNetwork in new[] { ServiceNetwork.Live, ServiceNetwork.Qa })
            {
                Assert.NotNull(fileConfigurationService.LoadLauncherAppConfig(serviceNetwork, default(ServiceRegion)));
                Assert.True(fileConfigurationService.UpdateModuleConfig(serviceNetwork, default(ServiceRegion), out var moduleConfigs));
                Assert.Empty(moduleConfigs);
            }
            Assert.True(fileConfigurationService.UpdateMenuConfig(default(ServiceRegion), out var menuConfig));
            Assert.NotNull(menuConfig);
        }

        private static void Start()
        {
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
        }
    }
}
