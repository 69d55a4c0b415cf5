using System;
using System.IO.MemoryMappedFiles;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using PurpleAgent;
using PurpleAgentRemote;
using PurpleAgentRemote.protocol;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// 002's Remote against the agent stand-in, which runs in this process because Mono keeps
    /// named shared memory per process.
    /// </summary>
    public class PurpleAgentRemoteTests
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        [Fact]
        public async Task Connect_SendsClientInfoAndBosskey_AndRequestRaisesTypedResponse()
        {
            using (var agent = new AgentServer())
            using (var remote = new Remote { GameId = "game-7" })
            {
                var bosskey = new TaskCompletionSource<bool>();
                var running = new TaskCompletionSource<bool>();
                remote.OnBosskeyResponse += e => bosskey.TrySetResult(e.needShow_);
                remote.OnCheckRunGameIdResponse += e => running.TrySetResult(e.result_);

                Assert.True(remote.Connect());
                Assert.Same(bosskey.Task, await Task.WhenAny(bosskey.Task, Task.Delay(Timeout)));
                Assert.True(await bosskey.Task);

                // The agent knows the game only from the SetClientInfo sent on open. It takes the
                // requests in order, so the character info request has arrived by the reply.
                remote.Request(new CharacterInfo.Request());
                remote.Request(new CheckRunGameId.Request("game-7"));
                Assert.Same(running.Task, await Task.WhenAny(running.Task, Task.Delay(Timeout)));
                Assert.True(await running.Task);
                Assert.Contains(agent.Received, x => (string)x["cmd"] == "characterInfo");
            }
        }

        [Fact]
        public async Task ErrorReply_RaisesOnErrorResponse()
        {
            using (new AgentServer())
            using (var remote = new Remote())
            {
                var error = new TaskCompletionSource<BaseResponse.ErrorArgs>();
                remote.OnErrorResponse += e => error.TrySetResult(e);

                Assert.True(remote.Connect());
                remote.Request(new CheckRunGameId.Request(""));

                Assert.Same(error.Task, await Task.WhenAny(error.Task, Task.Delay(Timeout)));
                var args = await error.Task;
                Assert.Equal("checkRunGameId", args.Command);
                Assert.Equal(1, args.ErrorNum);
                Assert.Equal("gameId is empty", args.Reason);
            }
        }

        [Fact]
        public void NetStandardConnect_WithNoAgentListeningOnThePublishedPort_Fails()
        {
            var listener = new TcpListener(IPAddress.IPv6Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (var portFile = MemoryMappedFile.CreateNew("ngpmmf", 2))
            using (var remote = new PurpleAgentRemote.NetStandard.Remote())
            {
                using (var accessor = portFile.CreateViewAccessor(0, 2))
                {
                    accessor.Write(0, (ushort)port);
                }

                Assert.False(remote.Connect());
            }
        }

        [Fact]
        public void Stop_WithNoAgentRunning_OnlyCloses()
        {
            using (var remote = new Remote())
            {
                remote.Stop();

                Assert.False(remote.IsAlive());
            }
        }
    }
}
