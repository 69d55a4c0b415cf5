using System;
using System.Linq;
using Formula.Data.Game;
using System.Threading;
using Formula.Services.Log.Handlers;
using LogisLogServer;
using Newtonsoft.Json.Linq;
using NSubstitute;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Logging;

namespace Security.Tests
{
    /// <summary>
    /// The groundwork services of 009: the launcher's registry values and the scheduling timers.
    /// </summary>
    public class GroundworkServicesTests : IDisposable
    {
        private readonly TestSettings _settings = new TestSettings();

        public void Dispose() => _settings.Dispose();

        [Theory]
        [InlineData(1042, "ko-KR")]
        [InlineData(1034, "es-ES")]
        public void RegistryValuesAreWrittenAndReadBack(int installerLcid, string installerCulture)
        {
            RegistryService.SetValue(RegistryService.BaseDir, @"C:\Purple");
            RegistryService.SetValue(RegistryService.IsDownloadInstall, 1);
            RegistryService.SetValue("InstallerLanguage", installerLcid);
            RegistryService.SetValue("Shortcuts", "desktop");
            RegistryService.SetValue("InternalReport", "1");
            RegistryService.SetValue("InstallerType", "web");

            Assert.Equal(@"C:\Purple", RegistryService.GetValue(RegistryService.BaseDir));
            Assert.Equal("1", RegistryService.GetValue(RegistryService.IsDownloadInstall));
            Assert.Equal(installerCulture, RegistryService.GetInstallerLanguage().Name);
            Assert.Equal("desktop", RegistryService.GetShortcuts());
            Assert.Equal("1", RegistryService.GetInternalReport());
            Assert.Equal("web", RegistryService.GetInstallerType());
        }

        [Fact]
        public void GameEventReachesTheLogServer()
        {
            using (var server = new LogServer())
            {
                TestSettings.WriteLauncherAppConfig("\"LogisHost\": \"" + server.Host + "\", \"PublisherName\": \"purple\"");
                AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));

                Locator.Current.GetService<IGameLogger>().LogRunGameStarted(new GameInfo { GameId = "TL", AppGroupCode = "tl-group" }, new UserInfo());

                Assert.True(server.WaitForRequests(1, TimeSpan.FromSeconds(10)));
                var record = (JObject)JArray.Parse(server.Requests.Single().Body).Single();
                Assert.Equal("lcGame", (string)record["logName"]);
                Assert.Equal("RunGameStarted", (string)record["actorMessage"]["name"]);
                Assert.Contains("\"TL\"", record.ToString());
                Assert.Contains("\"tl-group\"", record.ToString());
            }
        }

        [Fact]
        public void TimersRaiseTheirRequestsWhenDueAndNothingOnceStopped()
        {
            var log = Substitute.For<ILogHandler>();
            var stoppedRaised = false;
            var gameStatus = new ManualResetEventSlim();
            var selfUpdate = new ManualResetEventSlim();
            var maintenance = new ManualResetEventSlim();

            using (var stopped = new SchedulingService(log, TimeSpan.FromMilliseconds(200), TimeSpan.FromMilliseconds(200), TimeSpan.FromMilliseconds(200)))
            using (var running = new SchedulingService(log, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1.2), TimeSpan.FromSeconds(1.4)))
            {
                stopped.OccurredGameStatusRefreshTimer += (sender, e) => stoppedRaised = true;
                stopped.OccurredSelfUpdateTimer += (sender, e) => stoppedRaised = true;
                stopped.OccurredMaintenanceTimer += (sender, e) => stoppedRaised = true;
                running.OccurredGameStatusRefreshTimer += (sender, e) => gameStatus.Set();
                running.OccurredSelfUpdateTimer += (sender, e) => selfUpdate.Set();
                running.OccurredMaintenanceTimer += (sender, e) => maintenance.Set();

                stopped.StartTimer();
                stopped.StopTimer();
                running.StartTimer();

                // The running timers come due several times later than the stopped ones would.
                Assert.True(WaitHandle.WaitAll(new[] { gameStatus.WaitHandle, selfUpdate.WaitHandle, maintenance.WaitHandle }, TimeSpan.FromSeconds(60)));
                Assert.False(stoppedRaised);
            }
        }
    }
}
