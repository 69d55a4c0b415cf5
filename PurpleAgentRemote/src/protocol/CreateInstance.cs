/*
 * Creates an instance of a game. The request sends gameId and npGuid under the "create" command.
 * The response reads the nested "instance" object of the reply into an InstanceInfo, which Notify
 * passes to the listener.
 */
using Newtonsoft.Json.Linq;

namespace PurpleAgentRemote.protocol
{
    public class CreateInstance
    {
        public class Request : BaseRequest
        {
            public Request(string gameId, string npGuid)
            {
                Command = "create";
                jo_["gameId"] = new JValue(gameId);
                jo_["npGuid"] = new JValue(npGuid);
            }
        }
        public class Response : BaseResponse
        {
            InstanceInfo instanceInfo_ = null;
            private ResponseEvent<CreateInstanceEventArgs> eventListener_;

            public Response(string response, ResponseEvent<CreateInstanceEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                JObject json = JObject.Parse(response);
                // The instance name and npGuid are read from this child object, not from the top
                // level of the reply.
                JObject instance = GetChild(json, "instance");
                // GameServer, CharacterName and ClassId are set to empty strings, so listeners see
                // "" for them rather than whatever InstanceInfo defaults to.
                instanceInfo_ = new InstanceInfo()
                {
                    Name = GetValue(instance, "instanceName", true),
                    GameServer = "",
                    CharacterName = "",
                    ClassId = "",
                    NpGuid = GetValue(instance, "npGuid", true),
                };
            }
            public override void Notify()
            {
                eventListener_?.Invoke(new CreateInstanceEventArgs(instanceInfo_));
            }
            public class CreateInstanceEventArgs : EventArgs
            {
                public readonly InstanceInfo instanceInfo_ = new InstanceInfo();

                public CreateInstanceEventArgs(InstanceInfo instanceInfo)
                {
                    // Keeps a separate InstanceInfo filled through CopyFrom rather than the
                    // response's object.
                    instanceInfo_.CopyFrom(instanceInfo);
                }
            }
        }
    }
}
