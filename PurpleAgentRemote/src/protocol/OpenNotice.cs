/*
 * Asks the agent to open a notice under the fixed game id "Purple". The response reads account,
 * instanceName, gameId and purpleBoxCode from the top level of the reply into an InstanceInfo,
 * which Notify passes to the listener.
 */
using Newtonsoft.Json.Linq;

namespace PurpleAgentRemote.protocol
{
    public class OpenNotice
    {
        public class Request : BaseRequest
        {
            public Request()
            {
                Command = "openNotice";
                // The game id is fixed here, so callers pass no arguments.
                jo_["gameId"] = new JValue("Purple");
            }
        }
        public class Response : BaseResponse
        {
            private ResponseEvent<OpenNoticeEventArgs> eventListener_;
            InstanceInfo instanceInfo_ = null;

            public Response(string response, ResponseEvent<OpenNoticeEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                JObject json = JObject.Parse(response);
                instanceInfo_ = new InstanceInfo()
                {
                    Account = GetValue(json, "account", true),
                    Name = GetValue(json, "instanceName", true),
                    GameId = GetValue(json, "gameId", true),
                    PurpleBoxCode = GetValue(json, "purpleBoxCode", true),
                };
            }
            public override void Notify()
            {
                eventListener_?.Invoke(new OpenNoticeEventArgs(instanceInfo_));
            }
            public class OpenNoticeEventArgs : EventArgs
            {
                public readonly InstanceInfo instanceInfo_ = new InstanceInfo();

                public OpenNoticeEventArgs(InstanceInfo instanceInfo)
                {
                    // The args keep their own InstanceInfo, filled through CopyFrom.
                    instanceInfo_.CopyFrom(instanceInfo);
                }
            }
        }
    }
}
