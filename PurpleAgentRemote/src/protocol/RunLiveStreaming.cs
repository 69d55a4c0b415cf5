/*
 * Starts live streaming for a game instance. The request sends the instance, the caller's token,
 * appGroupCode, serviceNetwork and deviceId, plus a fixed type of "res". The response reads
 * instanceName, gameId and type back. Notify stays silent for replies whose type is "res" and
 * passes any other reply to the listener.
 */
using Newtonsoft.Json.Linq;

namespace PurpleAgentRemote.protocol
{
    public class RunLiveStreaming
    {
        public class Request : BaseRequest
        {
            public Request(string gameId, string instanceName, string token, string appGroupCode, string serviceNetwork, string deviceId)
            {
                Command = "runLiveStreaming";
                jo_["gameId"] = new JValue(gameId);
                jo_["instanceName"] = new JValue(instanceName);
                jo_["token"] = new JValue(token);
                jo_["appGroupCode"] = new JValue(appGroupCode);
                jo_["serviceNetwork"] = new JValue(serviceNetwork);
                jo_["deviceId"] = new JValue(deviceId);
                // This same "res" text is what Notify filters on when it arrives in the reply.
                jo_["type"] = new JValue("res");      /* 実行モード */
            }
        }
        public class Response : BaseResponse
        {
            private ResponseEvent<RunLiveStreamingEventArgs> eventListener_;
            private InstanceInfo instanceInfo_ = new InstanceInfo();

            public Response(string response, ResponseEvent<RunLiveStreamingEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                JObject json = JObject.Parse(response);
                instanceInfo_ = new InstanceInfo()
                {
                    Name = GetValue(json, "instanceName", true),
                    GameId = GetValue(json, "gameId", true),
                    Type = GetValue(json, "type", true),
                };
            }
            public override void Notify()
            {
                // Example: a reply with type "res" returns here and the listener is never called;
                // with any other type, including an empty one, the listener receives the
                // InstanceInfo.
                if ("res" == instanceInfo_.Type)
                    return;
                eventListener_?.Invoke(new RunLiveStreamingEventArgs(instanceInfo_));
            }
            public class RunLiveStreamingEventArgs : EventArgs
            {
                public readonly InstanceInfo instanceInfo_;
                public RunLiveStreamingEventArgs(InstanceInfo instanceInfo)
                {
                    // Holds the response's own InstanceInfo object rather than a copy.
                    instanceInfo_ = instanceInfo;
                }
            }
        }
    }
}
