/*
 * Queries update status for a directory. The request sends targetDirectory under "checkUpdating",
 * and the response packs the reply's "return" and "targetDirectory" strings into an InstanceInfo.
 * Notify hands that InstanceInfo to the listener inside event args.
 */
using Newtonsoft.Json.Linq;

namespace PurpleAgentRemote.protocol
{
    public class CheckUpdating
    {
        public class Request : BaseRequest
        {
            public Request(string targetDirectory)
            {
                Command = "checkUpdating";
                jo_["targetDirectory"] = new JValue(targetDirectory);
            }
        }
        public class Response : BaseResponse
        {
            InstanceInfo instanceInfo_ = null;
            private ResponseEvent<CheckUpdatingEventArgs> eventListener_;

            public Response(string response, ResponseEvent<CheckUpdatingEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                JObject json = JObject.Parse(response);
                // Only Return and TargetDirectory are filled; every other InstanceInfo member
                // keeps whatever default that type gives it.
                instanceInfo_ = new InstanceInfo()
                {
                    Return = GetValue(json, "return", true),
                    TargetDirectory = GetValue(json, "targetDirectory", true),
                };
            }
            public override void Notify()
            {
                eventListener_?.Invoke(new CheckUpdatingEventArgs(instanceInfo_));
            }
            public class CheckUpdatingEventArgs : EventArgs
            {
                /// <summary>
                /// The args hold their own InstanceInfo, created here and filled through CopyFrom,
                /// not the response's object.
                /// </summary>
                public readonly InstanceInfo instanceInfo_ = new InstanceInfo();

                public CheckUpdatingEventArgs(InstanceInfo instanceInfo)
                {
                    instanceInfo_.CopyFrom(instanceInfo);
                }
            }
        }
    }
}
