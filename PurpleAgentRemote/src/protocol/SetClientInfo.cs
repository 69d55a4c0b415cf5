/*
 * Registers client details with the agent. The request sends game, launcher, store, region,
 * session, instance and app group fields, with the auth value replaced by its SHA-1 digest. The
 * response reads instanceName and gameId back into an InstanceInfo, which Notify gives to the
 * listener.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace PurpleAgentRemote.protocol
{
    public class SetClientInfo
    {
        public class Request : BaseRequest
        {
            public Request(string gameId, string launcherVersion, string userStoreType, string serviceRegion, string auth, string sessionId, string intanceName="", string AppGroupCode="")
            {
                Command = "setClientInfo";
                jo_["gameId"] = new JValue(gameId);
                jo_["launcherVersion"] = new JValue(launcherVersion);
                jo_["userStoreType"] = new JValue(userStoreType);
                jo_["serviceRegion"] = new JValue(serviceRegion);
                // The auth text is UTF-8 encoded and hashed, so only the digest goes into the
                // body; a null auth makes GetBytes throw.
                byte[] sha1 = new SHA1Managed().ComputeHash(Encoding.UTF8.GetBytes(auth));
                // Each of the 20 digest bytes becomes two lowercase hex digits, so byte 10 becomes
                // "0a", and the result is a 40-character string.
                jo_["auth"] = new JValue(String.Concat(sha1.Select(b => b.ToString("x2"))));
                jo_["sessionId"] = new JValue(sessionId);
                // instanceName and appGroupCode are sent as empty strings when the caller omits
                // them.
                jo_["instanceName"] = new JValue(intanceName);
                jo_["appGroupCode"] = new JValue(AppGroupCode);
            }
        }

        public class Response : BaseResponse
        {
            InstanceInfo instanceInfo_ = null;
            private ResponseEvent<SetClientInfoEventArgs> eventListener_;

            public Response(string response, ResponseEvent<SetClientInfoEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                JObject json = JObject.Parse(response);
                instanceInfo_ = new InstanceInfo()
                {
                    Name = GetValue(json, "instanceName", true),
                    GameId = GetValue(json, "gameId", true)
                };
            }
            public override void Notify()
            {
                eventListener_?.Invoke(new SetClientInfoEventArgs(instanceInfo_));
            }
            public class SetClientInfoEventArgs : EventArgs
            {
                public readonly InstanceInfo instanceInfo_ = new InstanceInfo();

                public SetClientInfoEventArgs(InstanceInfo instanceInfo)
                {
                    // The args keep their own InstanceInfo, filled through CopyFrom.
                    instanceInfo_.CopyFrom(instanceInfo);
                }
            }
        }
    }
}
