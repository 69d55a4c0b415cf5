/*
 * Sends the parameterless "runGame" command. The response reads instanceName and gameId from the
 * reply into an InstanceInfo, and Notify forwards it to the listener unless its Type is "res".
 */
using Newtonsoft.Json.Linq;

namespace PurpleAgentRemote.protocol
{
    public class RunGame
    {
        public class Request : BaseRequest
        {
            public Request()
            {
                Command = "runGame";
            }
        }
        public class Response : BaseResponse
        {
            private ResponseEvent<RunGameEventArgs> eventListener_;
            private InstanceInfo instanceInfo_ = new InstanceInfo();

            public Response(string response, ResponseEvent<RunGameEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                JObject json = JObject.Parse(response);
                // This replaces the InstanceInfo created by the field initializer; only Name and
                // GameId come from the reply.
                instanceInfo_ = new InstanceInfo()
                {
                    Name = GetValue(json, "instanceName", true),
                    GameId = GetValue(json, "gameId", true)
                };
            }
            public override void Notify()
            {
                if ("res" == instanceInfo_.Type)
                    return;
                eventListener_?.Invoke(new RunGameEventArgs(instanceInfo_));
            }
            public class RunGameEventArgs : EventArgs
            {
                public readonly InstanceInfo instanceInfo_;
                public RunGameEventArgs(InstanceInfo instanceInfo)
                {
                    // Stores the same InstanceInfo object the response holds, so changes made
                    // through either are visible to both.
                    instanceInfo_ = instanceInfo;
                }
            }
        }
    }
}
