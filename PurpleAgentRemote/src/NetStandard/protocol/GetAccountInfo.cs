/*
 * Requests account information and turns the reply into a map from each account key to the list of
 * instances under it. Each top-level property of the reply is an account. Its value is an object
 * whose properties are instances keyed by name. Notify hands the listener a new dictionary built
 * from the stored one.
 */
using Newtonsoft.Json.Linq;
using PurpleAgentRemote.NetStandard.util;
using System;
using System.Collections.Generic;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// エージェントからアカウント情報リクエストをオンにする
    /// </summary>
    public class GetAccountInfo {
        public class Request : BaseRequest {
            public Request() {
                Command = "accountInfo";
                // The command name is written into the body under "cmd" as well as being set as
                // Command.
                jo_["cmd"] = Command;
            }
        }
        public class Response : BaseResponse {
            private ResponseEvent<GetAccountInfoEventArgs> eventListener_;
            private Dictionary<string, List<InstanceInfo>> instanceInfos_ = new Dictionary<string, List<InstanceInfo>>();

            public Response(string response, ResponseEvent<GetAccountInfoEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                eventListener_ = eventListener;
                instanceInfos_.Clear();
                var jo = JObject.Parse(response);
                foreach (var token in jo) {
                    // Accounts whose value prints as empty text, such as an empty string, are
                    // skipped and get no key. For example, {"a1":{"i1":{"status":"2"}},"a2":""}
                    // gives one key, "a1", holding one InstanceInfo named "i1" with status 2.
                    if (String.IsNullOrEmpty(token.Value.ToString())) {
                        continue;
                    }

                    if (!instanceInfos_.ContainsKey(token.Key)) {
                        instanceInfos_[token.Key] = new List<InstanceInfo>();
                        foreach (var token2 in token.Value) {
                            // Enumerating an account object yields JProperty items; the cast
                            // assumes the account value is an object, and each property's name
                            // becomes the instance Name.
                            var property = (JProperty)token2;
                            var child = (token.Value[property.Name] as JObject);
                            var info = new InstanceInfo() {
                                Name = property.Name,
                                GameServer = Decode64(GetValue(child, "gameServer", false)),
                                CharacterName = Decode64(GetValue(child, "characterName", false)),
                                ClassId = GetValue(child, "classId", false),
                                NpGuid = GetValue(child, "npGuid", false),
                                Lock = GetValue(child, "lock", false) == "true",
                                IsMain = GetValue(child, "isMain", false) == "true",
                                Status = (InstanceInfo.InstanceStatus)Int32.Parse(GetValue(child, "status", false, "0"))
                            };
                            instanceInfos_[token.Key].Add(info);
                        }
                    }
                }
            }

            public override void Notify() {
                eventListener_?.Invoke(new GetAccountInfoEventArgs(instanceInfos_));
            }

            public class GetAccountInfoEventArgs : EventArgs {
                public readonly Dictionary<string, List<InstanceInfo>> instanceInfos_;
                public GetAccountInfoEventArgs(Dictionary<string, List<InstanceInfo>> instanceInfos) {
                    // The new dictionary has its own key set, but its List values are the same
                    // list objects the response holds.
                    instanceInfos_ = new Dictionary<string, List<InstanceInfo>>(instanceInfos);
                }
            }
        }
    }
}
