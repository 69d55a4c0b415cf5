/*
 * Stops an update for a directory. The request sends targetDirectory under "stopUpdate". The
 * response reads the reply's "return" and "targetDirectory" into an InstanceInfo, which Notify
 * passes to the listener.
 */
using Newtonsoft.Json.Linq;

namespace PurpleAgentRemote.protocol
{
    public class StopUpdate
    {
        public class Request : BaseRequest
        {
            public Request(string targetDirectory)
            {
                Command = "stopUpdate";
                jo_["targetDirectory"] = new JValue(targetDirectory);
            }
        }
        public class Response : BaseResponse
        {
            InstanceInfo instanceInfo_ = null;
            private ResponseEvent<StopUpdateEventArgs> eventListener_;

            public Response(string response, ResponseEvent<StopUpdateEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                JObject json = JObject.Parse(response);
                // Same reply shape as checkUpdating; every other InstanceInfo member keeps its
                // default.
                instanceInfo_ = new InstanceInfo()
                {
                    Return = GetValue(json, "return", true),
                    TargetDirectory = GetValue(json, "targetDirectory", true),
                };
            }
            public override void Notify()
            {
                eventListener_?.Invoke(new StopUpdateEventArgs(instanceInfo_));
            }
            public class StopUpdateEventArgs : EventArgs
            {
                public readonly InstanceInfo instanceInfo_ = new InstanceInfo();

                public StopUpdateEventArgs(InstanceInfo instanceInfo)
                {
                    // The args keep their own InstanceInfo, filled through CopyFrom.
                    instanceInfo_.CopyFrom(instanceInfo);
                }
            }
        }
    }
}
