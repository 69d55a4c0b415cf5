using System;
using System.IO;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.Updaters.Data;
using Microsoft.Win32;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Infrastructure;
using ZalvoMex.Services.Script;
using ZalvoMex.Services.WebService;

namespace Security.Tests
{
    /// <summary>
    /// Web contents and the game folder's scripts, through the services as AppBootstrapper joins them.
    /// </summary>
    public class WebTests
    {
        public WebTests()
        {
            AppBootstrapper.RegisterServices(new NullLogHandler(), new AppCommandLine().Parse(new string[0]));
        }

        [Fact]
        public void WebPagesAreOnTheWebHostOfTheSettings()
        {
            var configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LauncherAppConfig.json");
            var shippedConfig = File.ReadAllText(configPath);
            WebContentsProvider webContentsProvider;
            try
            {
                File.WriteAllText(configPath, "{ \"Live\": { \"0\": { \"WebHost\": \"https://web.test/\" } } }");
                AppBootstrapper.RegisterServices(new NullLogHandler(), new AppCommandLine().Parse(new string[0]));
                webContentsProvider = Locator.Current.GetService<WebContentsProvider>();
            }
            finally
            {
                File.WriteAllText(configPath, shippedConfig);
            }

            Assert.Equal("https://web.test/main", webContentsProvider.GetUri(null));
            Assert.Equal("https://web.test/cart", webContentsProvider.GetUri(WebContentsProvider.Cart));
            Assert.Equal("purple://signup", webContentsProvider.GetUri("purple://signup"));
            Assert.Equal("https://web.test/index?authnToken=a%2Bb%3D", webContentsProvider.GetIndexUri("a+b="));
            Assert.Equal("https://web.test/index", webContentsProvider.GetIndexUri(null));
        }

        [Fact]
        public async Task InstallScriptRunsItsSteps()
        {
            var keyName = $@"HKEY_CURRENT_USER\Software\SecurityTests\{Guid.NewGuid():N}";
            var gameInfo = MakeGame("[{\"ExecutionType\":\"Install\",\"RegistryKey\":\"" + keyName.Replace(@"\", @"\\") + "\",\"RegistryValueName\":\"Installed\"},"
                                    + "{\"ExecutionType\":\"Install\",\"FilePath\":\"/bin/sh\",\"Arguments\":\"-c \\\"echo ok > '%INSTALLDIR%/ran.txt'\\\"\"},"
                                    + "{\"ExecutionType\":\"Uninstall\",\"FilePath\":\"/bin/sh\",\"Arguments\":\"-c \\\"exit 1\\\"\"}]");
            var scriptService = Locator.Current.GetService<IPurpleScriptService>();

            var ticket = await scriptService.GetCanExecuteInstallationAsync(gameInfo);
            await scriptService.ExecuteInstallScriptAsync(ticket.Value);

            Assert.Equal(1, Registry.GetValue(keyName, "Installed", null));
            Assert.True(File.Exists(Path.Combine(gameInfo.UpdateInfo.TargetDirectory, "ran.txt")));
        }

        [Fact]
        public async Task ScriptProcessExitingNonZeroFailsTheStep()
        {
            var gameInfo = MakeGame("[{\"ExecutionType\":\"Install\",\"FilePath\":\"/bin/sh\",\"Arguments\":\"-c \\\"exit 3\\\"\"}]");
            var scriptService = Locator.Current.GetService<IPurpleScriptService>();

            var ticket = await scriptService.GetCanExecuteInstallationAsync(gameInfo);

            await Assert.ThrowsAsync<InvalidOperationException>(() => scriptService.ExecuteInstallScriptAsync(ticket.Value));
        }

        /// <summary>
        /// A made-up game installed in a fresh folder that holds the given script.
        /// </summary>
        private static GameInfo MakeGame(string script)
        {
            var folder = Path.Combine(Path.GetTempPath(), "SecurityTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "setup.pisf"), script);
            return new GameInfo { GameId = "TL", UpdateInfo = new UpdateInfo { GameId = "TL", TargetDirectory = folder } };
        }

        private sealed class NullLogHandler : ILogHandler
        {
            public void Debug(string message)
            {
            }

            public void WriteError(string message)
            {
            }
        }
    }
}
