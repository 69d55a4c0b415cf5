using System;
using Formula.Domain;
using Formula.Services.Platform;
using Formula.Services.Log.Handlers;
using NSubstitute;
using Splat;
using Xunit;
using ZalvoMex;
using ZalvoMex.Core;
using ZalvoMex.Handlers;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using ZalvoMex.ViewModels.Settings;

namespace Security.Tests
{
    /// <summary>
    /// The setting screens' view models over the services as AppBootstrapper joins them; the dialog service and the
    /// navigation, which the view side registers, are played. The data folder is the test's own.
    /// </summary>
    public class SettingScreenTests : IDisposable
    {
        private readonly TestSettings _settings = new TestSettings();

        public SettingScreenTests()
        {
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
        }

        public void Dispose() => _settings.Dispose();

        /// <summary>
        /// A language chosen on the general tab (other than the default) and saved with the rest of its setting is the
        /// app's language at the next start.
        /// </summary>
        [Fact]
        public void LanguageChosenAndSavedIsTheAppsLanguageAtTheNextStart()
        {
            var viewModel = new GeneralSettingViewModel(Locator.Current.GetService<AppSettingService>(), Locator.Current.GetService<AppManager>(), null,
                                                        Locator.Current.GetService<IAppLanguageController>(), Locator.Current.GetService<ILogDHandler>(),
                                                        null, Locator.Current.GetService<IPurpleZoneAgentService>(),
                                                        Locator.Current.GetService<SelfUpdateContext>());
            viewModel.Setting.AppLanguage = AppLanguage.Korean;
            viewModel.Setting.GameInstallPath = "/games";
            viewModel.GeneralSettingSaveCommand.Execute(null);

            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
            var readBack = Locator.Current.GetService<AppSettingService>().GetSetting<GeneralSetting>();
            Assert.NotSame(viewModel.Setting, readBack);
            Assert.Equal(AppLanguage.Korean, readBack.AppLanguage);
            Assert.Equal("/games", readBack.GameInstallPath);
        }

        /// <summary>
        /// Turning the controller's input mapping on writes it at once, without a save command.
        /// </summary>
        [Fact]
        public void ControllerSettingWritesTheInputMappingWhenItChanges()
        {
            var viewModel = new ControllerSettingViewModel(Locator.Current.GetService<AppSettingService>(), Locator.Current.GetService<ILogHandler>(),
                                                           Locator.Current.GetService<IGamePadService>(), Locator.Current.GetService<IPurpleZoneAgentService>());
            viewModel.Setting.IsEnableInputMapping = true;

            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
            Assert.True(Locator.Current.GetService<AppSettingService>().GetSetting<ControllerSetting>().IsEnableInputMapping);
        }

        /// <summary>
        /// The alarm tab's save writes the alarm setting; on a PC (no emulator setting) the chat module's setting shows.
        /// </summary>
        [Fact]
        public void AlarmSettingSavesTheAlarm()
        {
            var viewModel = new AlarmSettingViewModel(Locator.Current.GetService<AppSettingService>(), Locator.Current.GetService<IPurpleBoxService>());
            Assert.True(viewModel.ShowPurpleTalkSetting);
            viewModel.Setting.UseAlarm = false;
            viewModel.AlarmSettingSaveCommand.Execute(null);

            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
            Assert.False(Locator.Current.GetService<AppSettingService>().GetSetting<AlarmSetting>().UseAlarm);
        }

        /// <summary>
        /// A launcher given an emulator setting runs on a cloud PC, where the chat module's setting is hidden.
        /// </summary>
        [Fact]
        public void AlarmSettingHidesTheChatSettingOnACloudPc()
        {
            Locator.Current.GetService<IAppConfigurationService>().Save(EmulatorConfig.Key, "1");
            var viewModel = new AlarmSettingViewModel(Locator.Current.GetService<AppSettingService>(), Locator.Current.GetService<IPurpleBoxService>());
            Assert.False(viewModel.ShowPurpleTalkSetting);
        }
    }
}
