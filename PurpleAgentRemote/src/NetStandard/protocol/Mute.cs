using Newtonsoft.Json.Linq;
using System;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// ミュートをオンにする
    /// </summary>
    public class Mute {
        public class Request : BaseRequest {
            public Request(string isMute) {
                Command = "mute";
                // Passed through as a string, so the caller controls its exact format.
                jo_["mute"] = isMute;
            }
        }
        public class Response : BaseResponse {
            private ResponseEvent<MuteEventArgs> eventListener_;
            public Response(string response, ResponseEvent<MuteEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                // Only acknowledgement is reported; the reply body is not parsed.
                eventListener_ = eventListener;
            }

            public override void Notify() {
                eventListener_?.Invoke(new MuteEventArgs());
            }

            public class MuteEventArgs : EventArgs {
                public MuteEventArgs() {
                }
            }
        }
    }
}
