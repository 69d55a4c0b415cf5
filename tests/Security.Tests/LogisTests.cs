using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Formula.Core.Handlers;
using Formula.Infrastructure.Logis;
using Formula.Infrastructure.Logis.Mappings;
using Formula.Infrastructure.Logis.Mappings.Definitions;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Payloads;
using LogisLogServer;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Security.Tests
{
    public class LogisTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private readonly LogServer _server = new LogServer();
        private readonly List<string> _errors = new List<string>();

        [Fact]
        public void WriteLog_PostsTheMappedRecordWithUserContextAndHeaders()
        {
            using (var service = CreateService())
            {
                service.SetUserContext("user-7", "KR", "asia", 42);
                service.WriteLog(new LoginPayload { Key = LogisLogKeys.MainSignInSuccess, IsSuccess = true, UserId = "user-7", AccountType = "main" });
                Assert.True(_server.WaitForRequests(1, Wait));
            }

            var request = _server.Requests.Single();
            Assert.Equal("POST", request.Method);
            Assert.Equal("/telemetry/api/v1/logs", request.Path);
            Assert.Equal("purple", request.Headers["X-Publisher"]);
            Assert.Equal("flow-1", request.Headers["X-Flow-Session"]);

            var record = (JObject)JArray.Parse(request.Body).Single();
            Assert.Equal(12002, (int)record["logId"]);
            Assert.Equal("lcLogin", (string)record["logName"]);
            Assert.Equal("MainSignInSuccess", (string)record["actorMessage"]["name"]);
            Assert.Equal("machine-1", (string)record["actorMessage"]["deviceId"]);
            Assert.Equal("user-7", (string)record["actorMessage"]["string2"]);
            Assert.Equal("KR", (string)record["actorMessage"]["string1"]);
            Assert.Equal("asia", (string)record["actorMessage"]["chattingRole"]);
            Assert.Equal(42, (int)record["actorMessage"]["chattingUserId"]);
            Assert.Equal("1.2.3", (string)record["dataMessage"]["string1"]);
            Assert.Equal(1, (int)record["dataMessage"]["number3"]);
            Assert.Equal("user-7", (string)record["entityMessage"]["roomName"]);
            Assert.Equal("main", (string)record["entityMessage"]["roomType"]);
        }

        [Theory]
        [InlineData(LogisLogKeys.APIGATE_SESSION_EXPIRED, 12010, "lcApiGate")]
        [InlineData(LogisLogKeys.MainSignInSuccess, 12002, "lcLogin")]
        [InlineData(LogisLogKeys.InstallGameStarted, 12005, "lcGameUpdate")]
        public void Registry_MapsEachKeyToItsCategory(LogisLogKeys key, int logId, string logName)
        {
            Assert.True(new LogisMappingRegistry(AllDefinitions()).TryGet(key, out var definition));
            Assert.Equal(key, definition.Key);
            Assert.Equal(logId, definition.LogId);
            Assert.Equal(logName, definition.LogName);
        }

        [Fact]
        public void Registry_RefusesAKeyWithoutCategory()
        {
            var withoutGame = AllDefinitions().Where(x => !(x is GameDefinition));
            Assert.Contains("RunGameStarted", Assert.Throws<InvalidOperationException>(() => new LogisMappingRegistry(withoutGame)).Message);
            Assert.Throws<InvalidOperationException>(() => LogisKeyMetaResolver.GetRequiredMeta((LogisLogKeys)9999));
            Assert.False(new LogisMappingRegistry(AllDefinitions()).TryGet(LogisLogKeys.None, out _));
        }

        [Fact]
        public void Batch_GoesOutWhenFlushCountIsReached()
        {
            using (var service = CreateService(flushCount: 3))
            {
                service.WriteLog(Kick("first"));
                service.WriteLog(Kick("second"));
                Assert.Equal(2, service.PendingCount);
                service.WriteLog(Kick("third"));
                Assert.True(_server.WaitForRequests(1, Wait));
            }

            var records = JArray.Parse(_server.Requests.Single().Body);
            Assert.Equal(new[] { "first", "second", "third" }, records.Select(x => (string)x["dataMessage"]["string2"]));
            Assert.All(records, x => Assert.NotNull((string)x["logDate"]));
        }

        [Theory]
        [InlineData(3, false)]
        [InlineData(4, true)]
        public async Task FailedBatch_IsRetriedThreeTimesThenDropped(int failures, bool dropped)
        {
            _server.FailCount = failures;
            using (var service = CreateService(flushCount: 5))
            {
                service.WriteLog(Kick("again"));
                for (var i = 0; i < 5; i++)
                {
                    await service.FlushAsync();
                }

                Assert.Equal(0, service.PendingCount);
            }

            var requests = _server.Requests;
            Assert.Equal(4, requests.Count);
            Assert.All(requests, x => Assert.Equal(requests[0].Body, x.Body));
            Assert.Equal(dropped, requests[3].Failed);
            Assert.Equal(failures, _errors.Count);
            Assert.Contains("Message: log store unavailable", _errors.Last());
        }

        [Fact]
        public async Task FullQueue_DropsTheOldestRecord()
        {
            using (var service = CreateService(flushCount: 5, maxPendingCount: 2))
            {
                service.WriteLog(Kick("first"));
                service.WriteLog(Kick("second"));
                service.WriteLog(Kick("third"));
                await service.FlushAsync();
            }

            var records = JArray.Parse(_server.Requests.Single().Body);
            Assert.Equal(new[] { "second", "third" }, records.Select(x => (string)x["dataMessage"]["string2"]));
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        private static MainPayload Kick(string reason)
        {
            return new MainPayload { Key = LogisLogKeys.Kick, Reason = reason };
        }

        private static ILogisCategoryDefinition[] AllDefinitions()
        {
            return new ILogisCategoryDefinition[]
            {
                new ActiveDefinition(), new ApiGateDefinition(), new DeactiveDefinition(), new ErrorDefinition(),
                new ErrorReportDefinition(), new ExceptionDefinition(), new GameDefinition(), new GameUpdateDefinition(),
                new LoginDefinition(), new MainDefinition(), new ModuleDefinition(), new PurpleOnDefinition(), new UpdateDefinition()
            };
        }

        private LogisService CreateService(int flushCount = 1, int maxPendingCount = 10)
        {
            return new LogisService(new CoreProperties(), new LogisMappingRegistry(AllDefinitions()), _server.Host, "launcher-1", "{machine-1}",
                                    false, "1.2.3", "purple", "live", () => true, flushCount, maxPendingCount,
                                    message => { lock (_errors) _errors.Add(message); });
        }

        private sealed class CoreProperties : ICorePropertyHandler
        {
            public string UserFlowSessionId => "flow-1";
            public string HeaderNcPublisherKey => "X-Publisher";
            public string HeaderPpSidKey => "X-Flow-Session";
        }
    }
}
