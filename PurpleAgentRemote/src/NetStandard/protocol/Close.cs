/*
 * Sends a "close" request naming a game and an instance; this class reads nothing from the reply.
 * The constructor only stores the listener, and Notify hands it empty args, so the event signals
 * only that a reply arrived.
 */
using Newtonsoft.Json.Linq;
using System;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// エージェント経由の指定インスタンスを終了させるリクエストをオンにする
    /// </summary>
    public class Close {
        public class Request : BaseRequest {
            public Request(string gameId, string instanceName) {
                Command = "close";
                jo_["gameId"] = gameId;
                jo_["instanceName"] = instanceName;
            }
        }
        public class Response : BaseResponse {
            public Response(string response, ResponseEvent<CloseEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                eventListener_ = eventListener;
            }

            private ResponseEvent<CloseEventArgs> eventListener_;

            public override void Notify() {
                eventListener_?.Invoke(new CloseEventArgs());
            }

            public class CloseEventArgs : EventArgs {
                public CloseEventArgs() {
                }
            }
        }
    }
}
