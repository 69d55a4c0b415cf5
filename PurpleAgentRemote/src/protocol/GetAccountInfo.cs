/*
 * Fetches the instance lists of all accounts. The request sends the "accountInfo" command. The
 * response walks the reply's top-level properties, treating each key as an account and each value
 * as an object whose property names are instance names, and builds a dictionary from account to a
 * list of InstanceInfo. Notify hands a copy of that dictionary to the listener.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace PurpleAgentRemote.protocol
{
    public class GetAccountInfo
    {
        public class Request : BaseRequest
        {
            public Request()
            {
                Command = "accountInfo";
                // Besides setting Command, the command name is written into the body under "cmd".
                jo_["cmd"] = new JValue(Command);
            }
        }
        public class Response : BaseResponse
        {
            private ResponseEvent<GetAccountInfoEventArgs> eventListener_;
            private Dictionary<string, List<InstanceInfo>> instanceInfos_ = new Dictionary<string, List<InstanceInfo>>();

            public Response(string response, ResponseEvent<GetAccountInfoEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                instanceInfos_.Clear();
                JObject json = JObject.Parse(response);
                // Example: a reply {"acc1": {"inst1": {...}, "inst2": {...}}} yields one key
                // "acc1" whose list holds two entries, in property order.
                foreach (var game in json)
                {
                    string account = game.Key;
                    string value = game.Value.ToString();
                    // An account whose value prints as an empty string is skipped and gets no
                    // dictionary entry.
                    if (string.IsNullOrEmpty(value))
                        continue;
                    if (instanceInfos_.ContainsKey(account))
                        continue;
                    List<InstanceInfo> instances = instanceInfos_[account] = new List<InstanceInfo>();
                    // Each child is cast to JProperty, so the account value must be a JSON object;
                    // an array here throws InvalidCastException.
                    foreach (JProperty instanceObject in game.Value)
                    {
                        JObject instance = game.Value[instanceObject.Name] as JObject;

                        string status = GetValue(instance, "status", false, "0");
                        // GameServer and CharacterName arrive encoded and go through Decode64.
                        // Lock and IsMain are true only for the exact lowercase text "true".
                        // Status is parsed with int.Parse, which throws on non-numeric text, and
                        // is then cast to InstanceStatus, which C# allows even for numbers with no
                        // named member.
                        InstanceInfo instanceInfo = new InstanceInfo()
                        {
                            Name = instanceObject.Name,
                            GameServer = Decode64(GetValue(instance, "gameServer", false)),
                            CharacterName = Decode64(GetValue(instance, "characterName", false)),
                            ClassId = GetValue(instance, "classId", false),
                            ServerId = GetValue(instance, "serverId", false),
                            CharacterId = GetValue(instance, "characterId", false),
                            NpGuid = GetValue(instance, "npGuid", false),
                            Lock = GetValue(instance, "lock", false) == "true",
                            IsMain = GetValue(instance, "isMain", false) == "true",
                            Status = (InstanceInfo.InstanceStatus)int.Parse(GetValue(instance, "status", false, "0")),
                        };
                        instances.Add(instanceInfo);
                    }
                }
            }
            public override void Notify()
            {
                eventListener_?.Invoke(new GetAccountInfoEventArgs(instanceInfos_));
            }
            public class GetAccountInfoEventArgs : EventArgs
            {
                public readonly Dictionary<string, List<InstanceInfo>> instanceInfos_;

                public GetAccountInfoEventArgs(Dictionary<string, List<InstanceInfo>> instanceInfos)
                {
                    // The copy is shallow: the args get a new dictionary, but it holds the same
                    // List objects as the response.
                    instanceInfos_ = new Dictionary<string, List<InstanceInfo>>(instanceInfos);
                }
            }
        }
    }
}
