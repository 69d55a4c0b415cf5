using System;
using System.Linq;
using Formula.Data.Game;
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
    /// The groundwork services of 009: the launcher's registry values and the game log.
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
    }
}
