using System;
using System.Threading;
using Newtonsoft.Json.Linq;
using PurpleOnAgent;
using YetiAgentRemote.NetStandard;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// 010's YetiAgentRemote against the overlay agent stand-in on the port it picks.
    /// </summary>
    public class YetiAgentRemoteTests
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        [Fact]
        public void TurnOn_RequestMessage_GetsAnswer_TurnOffDisconnects()
        {
            var remote = new YetiAgentRemote.NetStandard.YetiAgentRemote();
            var port = remote.GetAvailablePort();
            Assert.Equal($"ws://localhost:{port}/purple-on", remote.EndPoint);

            using (new PurpleOnServer(port))
            using (var connected = new ManualResetEventSlim())
            using (var disconnected = new ManualResetEventSlim())
            {
                string answer = null, sent = null;
                remote.MessageSent += (s, e) => sent = e.Message;
                remote.Connected += (s, e) => connected.Set();
                remote.Disconnected += (s, e) => disconnected.Set();
                remote.MessageReceived += (s, e) => answer = e.Message;

                remote.TurnOn();
                Assert.True(connected.Wait(Timeout));

                remote.RequestMessage(7, new GameMeta { AppId = "app-1", ProcessId = 42 });
                Assert.True(SpinWait.SpinUntil(() => answer != null, Timeout));
                Assert.Equal(answer, sent);
                var json = JObject.Parse(answer);
                Assert.Equal(7, (int)json["id"]);
                Assert.Equal("app-1", (string)json["data"]["appId"]);
                Assert.Equal(42, (int)json["data"]["processId"]);

                remote.TurnOff();
                Assert.True(disconnected.Wait(Timeout));
                Assert.False(remote.IsConnected);
            }
        }
    }
}
