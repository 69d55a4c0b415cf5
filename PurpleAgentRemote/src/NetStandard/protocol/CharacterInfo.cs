/*
 * Sends a parameterless "characterInfo" request and maps the reply's flat fields into one
 * InstanceInfo. The server and character name values pass through Decode64 before they are stored;
 * the other values are stored as read. Each Notify call builds new event args. Their InstanceInfo
 * is a separate object filled by CopyFrom from the stored one.
 */
using Newtonsoft.Json.Linq;
using System;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// ログイン中のキャラクタ情報をリクエストをオンにする
    /// </summary>
    public class CharacterInfo {
        public class Request : BaseRequest {

            public Request() {
                Command = "characterInfo";
            }
        }
        public class Response : BaseResponse {
            private InstanceInfo instanceInfo_;

            private ResponseEvent<CharacterInfoEventArgs> eventListener_;

            public Response(string response, ResponseEvent<CharacterInfoEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                eventListener_ = eventListener;
                // The base constructor receives response by ref, so this parses the string as it
                // stands after that constructor returns.
                var jo = JObject.Parse(response);
                instanceInfo_ = new InstanceInfo() {
                    Name = GetValue(jo, "instanceName", true),
                    GameId = GetValue(jo, "gameId", true),
                    GameServer = Decode64(GetValue(jo, "gameServer", true)),
                    CharacterName = Decode64(GetValue(jo, "characterName", true)),
                    ClassId = GetValue(jo, "classId", true),
                };
            }

            public override void Notify() {
                eventListener_?.Invoke(new CharacterInfoEventArgs(instanceInfo_));
            }

            public class CharacterInfoEventArgs : EventArgs {
                public readonly InstanceInfo instanceInfo_ = new InstanceInfo();
                public CharacterInfoEventArgs(InstanceInfo instanceInfo) {
                    instanceInfo_.CopyFrom(instanceInfo);
                }
            }
        }
    }
}
