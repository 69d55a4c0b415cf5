/*
 * Sends a "fileCheck" request with six values: a company id, an address, a gameId, a target
 * directory, a selected-folders string and a tag. The reply's return, address, gameId and
 * targetDirectory text is then read into an InstanceInfo. Its other members stay at their initial
 * values. Notify hands the listener args whose InstanceInfo is a separate object filled by
 * CopyFrom.
 */
using Newtonsoft.Json.Linq;
using System;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// エージェントファイルをチェックリクエストをオンにする
    /// </summary>
    public class FileCheck {
        public class Request : BaseRequest {
            public Request(int companyId, string address, string gameId, string targetDirectory, string selectedFolders, string tag) {
                Command = "fileCheck";
                // companyId is sent as a JSON number, while every other parameter is sent as a
                // string. selectedFolders is a single string, so the caller must already have
                // joined any list of folders into it.
                jo_["companyId"] = companyId;
                jo_["address"] = address;
                jo_["gameId"] = gameId;
                jo_["targetDirectory"] = targetDirectory;
                jo_["selectedFolders"] = selectedFolders;
                jo_["tag"] = tag;
            }
        }
        public class Response : BaseResponse {
            private InstanceInfo instanceInfo_;

            private ResponseEvent<FileCheckEventArgs> eventListener_;

            public Response(string response, ResponseEvent<FileCheckEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                eventListener_ = eventListener;
                var jo = JObject.Parse(response);
                instanceInfo_ = new InstanceInfo() {
                    Return = GetValue(jo, "return", true),
                    Address = GetValue(jo, "address", true),
                    GameId = GetValue(jo, "gameId", true),
                    TargetDirectory = GetValue(jo, "targetDirectory", true),
                };
            }

            public override void Notify() {
                eventListener_?.Invoke(new FileCheckEventArgs(instanceInfo_));
            }

            public class FileCheckEventArgs : EventArgs {
                public readonly InstanceInfo instanceInfo_ = new InstanceInfo();
                public FileCheckEventArgs(InstanceInfo instanceInfo) {
                    instanceInfo_.CopyFrom(instanceInfo);
                }
            }
        }
    }
}
