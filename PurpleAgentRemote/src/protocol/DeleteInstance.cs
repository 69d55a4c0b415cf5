/*
 * Deletes a game instance. The request sends instanceName and gameId under the "delete" command,
 * and the response reads back the instance name. Notify forwards that name to the listener inside
 * an InstanceInfo.
 */
using Newtonsoft.Json.Linq;

namespace PurpleAgentRemote.protocol
{
    public class DeleteInstance
    {
        public class Request : BaseRequest
        {
            public Request(string gameId, string instanceName)
            {
                Command = "delete";
                jo_["instanceName"] = new JValue(instanceName);
                jo_["gameId"] = new JValue(gameId);
            }
        }

        public class Response : BaseResponse
        {
            InstanceInfo instanceInfo_ = null;
            private ResponseEvent<DeleteInstanceEventArgs> eventListener_;

            public Response(string response, ResponseEvent<DeleteInstanceEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                JObject json = JObject.Parse(response);
                // Only the name is taken from the reply; the gameId sent in the request is not put
                // into the InstanceInfo.
                string instanceName = GetValue(json, "instanceName", true);
                instanceInfo_ = new InstanceInfo() { Name = instanceName };
            }
            public override void Notify()
            {
                eventListener_?.Invoke(new DeleteInstanceEventArgs(instanceInfo_));
            }
            public class DeleteInstanceEventArgs : EventArgs
            {
                public readonly InstanceInfo instanceInfo_ = new InstanceInfo();

                public DeleteInstanceEventArgs(InstanceInfo instanceInfo)
                {
                    // The args get their own InstanceInfo, filled through CopyFrom.
                    instanceInfo_.CopyFrom(instanceInfo);
                }
            }
        }
    }
}
