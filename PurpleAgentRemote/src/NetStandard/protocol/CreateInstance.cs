/*
 * Asks the agent to create an instance for a gameId and npGuid, then reads the new instance's name
 * and npGuid from the reply's nested "instance" object. Server, character name and class are set
 * to empty strings rather than read from the reply. Notify gives the listener args holding a
 * separate InstanceInfo filled from the stored one by CopyFrom.
 */
using Newtonsoft.Json.Linq;
using System;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// インスタンス作成要求
    /// </summary>
    public class CreateInstance {
        /// <summary>
        /// 新規インスタンス作成リクエスト
        /// </summary>
        public class Request : BaseRequest {
            public Request(string gameId, string npGuid) {
                Command = "create";
                jo_["gameId"] = gameId;
                jo_["npGuid"] = npGuid;
            }
        }
        /// <summary>
        /// 新規インスタンス作成レスポンス
        /// </summary>
        public class Response : BaseResponse {
            private InstanceInfo instanceInfo_;

            private ResponseEvent<CreateInstanceEventArgs> eventListener_;

            public Response(string response, ResponseEvent<CreateInstanceEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                eventListener_ = eventListener;
                var jo = JObject.Parse(response);
                // The instance fields sit one level down, so they are read from the child under
                // "instance" rather than from the top-level object. For example,
                // {"instance":{"instanceName":"a","npGuid":"g"}} gives Name "a" and NpGuid "g".
                var jo_inst = GetChild(jo, "instance");
                instanceInfo_ = new InstanceInfo() {
                    Name = GetValue(jo_inst, "instanceName", true),
                    GameServer = String.Empty,
                    CharacterName = String.Empty,
                    ClassId = String.Empty,
                    NpGuid = GetValue(jo_inst, "npGuid", true),
                };
            }

            public override void Notify() {
                eventListener_?.Invoke(new CreateInstanceEventArgs(instanceInfo_));
            }
            /// <summary>
            /// 新規インスタンス作成レスポンスのイベント引数
            /// </summary>
            public class CreateInstanceEventArgs : EventArgs {
                public readonly InstanceInfo instanceInfo_ = new InstanceInfo();
                public CreateInstanceEventArgs(InstanceInfo instanceInfo) {
                    instanceInfo_.CopyFrom(instanceInfo);
                }
            }
        }
    }
}
