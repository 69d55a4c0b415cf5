using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using CefSharp;
using Formula.Data.Game;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using Microsoft.Win32;
using NSubstitute;
using PlatformApi;
using Splat;
using Xunit;
using ZalvoMex.Cef.CefHandlers;
using ZalvoMex.Core;
using ZalvoMex.Infrastructure;
using ZalvoMex.Services;
using ZalvoMex.Services.Script;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Services.WebService;

namespace Security.Tests
{
    /// <summary>
    /// Web contents, the sign-in and sign-up pages and the game folder's scripts, through the services as
    /// AppBootstrapper joins them. A page's window is played at IWebformPresenter: the page ends on the
    /// address the test gives, handed to the program's scheme handler factory as the browser would.
    /// </summary>
    public class WebTests : IDisposable
    {
        private readonly TestSettings _settings = new TestSettings();
        private readonly IDisposable _webform = Substitute.For<IDisposable>();

        public WebTests()
        {
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
        }

        private GameJobsTests _game;

        public void Dispose()
        {
            _game?.Dispose();
            _settings.Dispose();
        }

        [Fact]
        public async Task SignInPageWithALoginTokenSignsTheMainUserIn()
        {
            using (var server = new PlatformApiServer())
            {
                server.AddAccount("user1", "secret", "One");
                var opened = StartWithPageEndingOn(server, $"purple://signin?login_token={server.IssueToken("user1", "secret")}&authn_token=a");

                var result = await Locator.Current.GetService<MainSignInService>().SignInAsync(default(AccountType), false);

                Assert.True(result.IsSuccess);
                Assert.Equal("https://web.test/signin?accountType=0", opened[0]);
                Assert.Equal("user1", UserContext.MainUser.Info.UserId);
                _webform.Received().Dispose();
            }
        }

        /// <summary>
        /// The pages open with the main user's web sign-in: the index the home loads first carries the page's authn token.
        /// </summary>
        [Fact]
        public async Task IndexAfterAWebSignInCarriesThePagesAuthnToken()
        {
            using (var server = new PlatformApiServer())
            {
                server.AddAccount("user1", "secret", "One");
                StartWithPageEndingOn(server, $"purple://signin?login_token={server.IssueToken("user1", "secret")}&authn_token=a%2Bb");

                Assert.True((await Locator.Current.GetService<MainSignInService>().SignInAsync(default(AccountType), false)).IsSuccess);

                Assert.Equal("https://web.test/index?authnToken=a%2Bb", Locator.Current.GetService<WebContentsProvider>().GetUri(null));
            }
        }

        [Fact]
        public async Task SignInPageErrorReachesTheSignInResult()
        {
            using (var server = new PlatformApiServer())
            {
                StartWithPageEndingOn(server, "purple://signin?errorCode=2001&ignore_error=false");

                var result = await Locator.Current.GetService<MainSignInService>().SignInAsync(default(AccountType), false);

                Assert.False(result.IsSuccess);
                Assert.Equal("2001", result.Message);
            }
        }

        [Fact]
        public async Task SignUpPageEndsWithTheSignUpOfItsSession()
        {
            var opened = StartWithPageEndingOn(null, "purple://signup");

            var result = await Locator.Current.GetService<ISignUpService>().SignUpAsync("session 1");

            Assert.True(result.IsSuccess);
            Assert.Equal("https://web.test/signup?session=session%201", opened[0]);
        }

        [Fact]
        public void WebPagesAreOnTheWebHostOfTheSettings()
        {
            TestSettings.WriteLauncherAppConfig("\"WebHost\": \"https://web.test/\"");
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
            var webContentsProvider = Locator.Current.GetService<WebContentsProvider>();

            Assert.Equal("https://web.test/index", webContentsProvider.GetUri(null));
            Assert.Equal("https://web.test/cart", webContentsProvider.GetUri(WebContentsProvider.Cart));
            Assert.Equal("purple://signup", webContentsProvider.GetUri("purple://signup"));
            Assert.Equal("https://web.test/index?authnToken=a%2Bb%3D", webContentsProvider.GetIndexUri("a+b="));
            Assert.Equal("https://web.test/index", webContentsProvider.GetIndexUri(null));
        }

        [Fact]
        public async Task InstallScriptRunsItsSteps()
        {
            var keyName = $@"HKEY_CURRENT_USER\Software\SecurityTests\{Guid.NewGuid():N}";
            var gameInfo = await MakeGameAsync("[{\"ExecutionType\":\"Install\",\"RegistryKey\":\"" + keyName.Replace(@"\", @"\\") + "\",\"RegistryValueName\":\"Installed\"},"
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
            var gameInfo = await MakeGameAsync("[{\"ExecutionType\":\"Install\",\"FilePath\":\"/bin/sh\",\"Arguments\":\"-c \\\"exit 3\\\"\"}]");
            var scriptService = Locator.Current.GetService<IPurpleScriptService>();

            var ticket = await scriptService.GetCanExecuteInstallationAsync(gameInfo);

            await Assert.ThrowsAsync<InvalidOperationException>(() => scriptService.ExecuteInstallScriptAsync(ticket.Value));
        }

        /// <summary>
        /// GameJobsTests' game as the program loads it after the sign-in and the main shell's open, its folder
        /// holding the given script.
        /// </summary>
        private async Task<GameInfo> MakeGameAsync(string script)
        {
            _game = new GameJobsTests();
            await _game.SignInAsync(allowed: true);
            Directory.CreateDirectory(_game._gameInfo.UpdateInfo.TargetDirectory);
            File.WriteAllText(_game.PathOf("setup.pisf"), script);
            return _game._gameInfo;
        }

        /// <summary>
        /// A start on the hosts of the platform stand-in and a web host, where each page's window
        /// the program opens ends on the given address, and then closes; the addresses opened are listed.
        /// </summary>
        private List<string> StartWithPageEndingOn(PlatformApiServer server, string endAddress)
        {
            TestSettings.WriteLauncherAppConfig(TestSettings.PlatformHosts(server?.Host) + ", \"WebHost\": \"https://web.test\"");
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
            var opened = new List<string>();
            var presenter = Substitute.For<IWebformPresenter>();
            presenter.Show(null, null, 0, 0, null).ReturnsForAnyArgs(call =>
            {
                opened.Add(call.ArgAt<string>(0));
                Locator.Current.GetService<SchemeHandlerFactory>().Create(null, null, SchemeHandlerFactory.CustomScheme, new Request { Url = endAddress });
                return _webform;
            });
            Locator.CurrentMutable.RegisterConstant(presenter);
            return opened;
        }
    }
}
