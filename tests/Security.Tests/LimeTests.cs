using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using CalteVik;
using Formula.Data.Launcher;
using Formula.Services.Lime;
using Formula.Services.Lime.Data;
using LimeGateway;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The Lime gateway is the stand-in in stubs/LimeGateway; pushes go through the local RabbitMQ (web-STOMP for the
    /// client, plain STOMP on 61613 for the sender).
    /// </summary>
    public class LimeTests
    {
        private const string StompUrl = "ws://127.0.0.1:15674/ws";

        [Fact]
        public async Task LoginGivesSubscriptionThatDeliversPushToMessageReceived()
        {
            var topic = "/topic/lime." + Guid.NewGuid().ToString("N");
            using (var gateway = new LimeGatewayServer(StompUrl, "guest", "guest", topic, IssuedToken))
            using (var client = new LimeClient(false))
            {
                var gate = CreateGate(gateway);
                await gate.LoginAsync("\"user-token\"");
                Assert.True(gate.IsAuthenticated);
                await gate.RefreshSubscriptionAsync();
                Assert.False((await gate.SetPushStatusOffAsync("g1")).PushStatus);
                Assert.Equal("ko", (await gate.GetLimeLocalizationMessageTableAsync("ko")).Locale);

                var subscription = gate.AuthResult.SubscriptionInfo;
                var received = new ConcurrentQueue<LimePushMessage>();
                client.MessageReceived += (sender, e) => received.Enqueue(e.PushMessage);
                await client.ConnectAsync(new LimeStompConfig(new Uri(subscription.SubscribeUrl), subscription.Login, subscription.Passcode,
                                                              gate.AuthResult.Authorization, subscription.TopicName, "lime-tests"));
                Assert.True(client.IsConnected);

                // The client subscribes once CONNECTED has come, so the pushes repeat until one gets through.
                for (var i = 0; i < 25 && received.IsEmpty; i++) {
                    Publish(topic, Push("message", "method", "/chat/sendMessage", "other", false), Push("message", "method", "/chat/sendMessage", "mine", true));
                    await Task.Delay(200);
                }

                Assert.NotEmpty(received);
                Assert.All(received, x => Assert.Equal("mine", x.TransactionId));
                await client.DisconnectAsync();
                await gate.LogoutAsync();
            }
        }

        [Fact]
        public async Task CallAfterLogoutThrowsLimeGateException()
        {
            using (var gateway = new LimeGatewayServer(StompUrl, "guest", "guest", "/topic/lime", IssuedToken))
            {
                var gate = CreateGate(gateway);
                await gate.LoginAsync("user-token");
                await gate.LogoutAsync();

                var exception = await Assert.ThrowsAsync<LimeGateException>(() => gate.RefreshSubscriptionAsync());
                Assert.Equal(HttpStatusCode.Unauthorized, exception.Response.StatusCode);
            }
        }

        [Fact]
        public async Task RefusedPasscodeFailsTheConnect()
        {
            using (var client = new LimeClient(false))
            {
                await Assert.ThrowsAsync<LimeStompException>(() =>
                    client.ConnectAsync(new LimeStompConfig(new Uri(StompUrl), "guest", "wrong", "auth", "/topic/lime", "lime-tests")));
                Assert.False(client.IsConnected);
            }
        }

        [Theory]
        [InlineData("message", "method", "/chat/sendMessage", true, LimePushMethod.SendMessage)]
        [InlineData("event", "eventType", "guild_invite_target", true, LimePushMethod.GuildInvite)]
        [InlineData("message", "method", "/chat/sendMessage", false, null)]
        [InlineData("noti", "notiType", "unknown", true, null)]
        public void ParserKeepsSelectedMessagesOfKnownMethods(string type, string methodField, string method, bool selected, LimePushMethod? expected)
        {
            var message = new LimeMessageParser().Parse(Push(type, methodField, method, "t1", selected));

            Assert.Equal(expected, message?.Method);
        }

        /// <summary>
        /// The one push token the platform issued here, user1's.
        /// </summary>
        private static string IssuedToken(string pushToken) => pushToken == "user-token" ? "user1" : null;

        private static ILimeGate CreateGate(LimeGatewayServer gateway) =>
            LimeFactory.CreateLimeGate(new LimeApiServiceInfo { Version = "1.0", HostWithProtocol = gateway.Host.AbsoluteUri }, false);

        internal static string Push(string type, string methodField, string method, string tid, bool selected) =>
            new JObject {
                ["tid"] = tid,
                ["type"] = type,
                [methodField] = method,
                ["jsonData"] = new JObject { ["content"] = "hello", ["receiverInfo"] = new JObject { ["groupUserId"] = "g1", ["selected"] = selected } }
            }.ToString(Newtonsoft.Json.Formatting.None);

        /// <summary>
        /// Sends the bodies to the destination over plain STOMP and waits for the broker's receipt of the disconnect.
        /// </summary>
        internal static void Publish(string destination, params string[] bodies)
        {
            using (var tcp = new TcpClient("127.0.0.1", 61613) { ReceiveTimeout = 5000, SendTimeout = 5000 })
            {
                var frames = "CONNECT\naccept-version:1.2\nhost:/\nlogin:guest\npasscode:guest\n\n\0"
                             + string.Concat(bodies.Select(x => $"SEND\ndestination:{destination}\ncontent-type:application/json\n\n{x}\0"))
                             + "DISCONNECT\nreceipt:sent\n\n\0";
                var bytes = Encoding.UTF8.GetBytes(frames);
                tcp.GetStream().Write(bytes, 0, bytes.Length);
                Assert.Contains("receipt-id:sent", new StreamReader(tcp.GetStream()).ReadToEnd());
            }
        }
    }
}
