using System;
using System.Threading.Tasks;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Exceptions;
using Formula.Services.Platform.Services;
using Formula.Services.Platform.Sts.Data;
using Newtonsoft.Json.Linq;
using PlatformApi;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The gates against the platform stand-in in stubs/PlatformApi.
    /// </summary>
    public class PlatformApiTests : IDisposable
    {
        private readonly PlatformApiServer _server = new PlatformApiServer();

        public PlatformApiTests()
        {
            _server.AddAccount("user1", "secret", "Tester");
            _server.SetRoles("user1", "app1", "GM");
        }

        public void Dispose() => _server.Dispose();

        [Fact]
        public async Task GatesSignInWithIssuedTokensAndReadProfileAndRoles()
        {
            var cliGate = new CliGate(_server.Host);
            await cliGate.SignInAsync(_server.IssueToken("user1", "secret"));
            var apiGate = new ApiGate(_server.Host);
            var login = await apiGate.SignInAsync(await cliGate.GetTokenAsync(), true);

            Assert.Equal("user1", login.UserId);
            Assert.Equal("Tester", (await apiGate.GetUserProfileAsync()).Nickname);
            Assert.Equal(new[] { "GM" }, (await apiGate.GetRolesAsync("app1")).Roles);
            Assert.False(await apiGate.IsPlayableAsync("app1"));
        }

        [Fact]
        public async Task WrongTokenFailsWithThePlatformError()
        {
            var gate = new ApiGate(_server.Host);

            var error = await Assert.ThrowsAsync<GateException>(() => gate.SignInAsync("not-issued", false));
            Assert.Equal(401, error.ErrorContext.StatusCode);
            Assert.Equal("invalid_token", error.ErrorContext.Code);
            Assert.False(gate.IsSignedIn);
        }

        [Fact]
        public async Task ExpiredSessionAndKickAreReported()
        {
            var apiGate = new ApiGate(_server.Host);
            var login = await apiGate.SignInAsync(_server.IssueToken("user1", "secret"), true);
            var expired = false;
            apiGate.SessionExpired += (sender, e) => expired = true;
            _server.ExpireSessions("user1");

            await Assert.ThrowsAsync<GateException>(() => apiGate.CheckSessionAsync());
            Assert.True(expired);
            Assert.False(apiGate.IsSignedIn);
            await Assert.ThrowsAsync<GateException>(() => apiGate.SignInAsync(login.UserId, login.SyncToken));

            var cliGate = new CliGate(_server.Host);
            await cliGate.SignInAsync(_server.IssueToken("user1", "secret"));
            KickReason? kicked = null;
            cliGate.SessionKicked += (sender, reason) => kicked = reason;
            _server.Kick("user1", "DuplicateSignIn");

            var error = await Assert.ThrowsAsync<GateException>(() => cliGate.GetTokenAsync());
            Assert.Equal(ErrorResultContext.SessionKickedCode, error.ErrorContext.Code);
            Assert.Equal(KickReason.DuplicateSignIn, kicked);
        }

        [Fact]
        public async Task ContentIsFetchedThroughTheWrittenPath()
        {
            _server.SetContent("launcherDomain", "{\"domain\":\"http://127.0.0.1\"}");
            var gate = new ApiGate(_server.Host);
            var path = string.Format("/purple/v1.0/contents/purpleLauncher/{0}?key_sets={1}&key_set_group={2}", "launcherDomain", "domain", "launcher");

            var content = await gate.GetContentAsync<JObject>(path, "ko-KR", TimeSpan.FromSeconds(5));

            Assert.Equal("http://127.0.0.1", (string)content["domain"]);
        }
    }
}
