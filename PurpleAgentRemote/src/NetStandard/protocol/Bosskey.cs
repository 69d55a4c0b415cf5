/*
 * Builds the "bosskey" request carrying a show flag and turns the agent's reply into a single flag
 * for a listener. The reply's needShow text is read with bool.Parse. If that parse throws for any
 * reason, the flag falls back to true. Each Notify call hands a fresh args object with the flag to
 * the listener, if one was given.
 */
using Newtonsoft.Json.Linq;
using System;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// ボスキーの表示設定リクエストをオンにする
    /// </summary>
    public class Bosskey {
        public class Request : BaseRequest {
            public Request(bool need_show) {
                Command = "bosskey";
                // The flag travels as the JSON string "true" or "false", not as a JSON boolean.
                jo_["needShow"] = need_show ? "true" : "false";
            }
        }
        public class Response : BaseResponse {
            private bool needShow_ = false;
            private ResponseEvent<BosskeyEventArgs> eventListener_;

            public Response(string response, ResponseEvent<BosskeyEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                eventListener_ = eventListener;
                var jo = JObject.Parse(response);
                try {
                    needShow_ = bool.Parse(GetValue(jo, "needShow", true));
                } catch (Exception) {
                    needShow_ = true;
                }
            }

            public override void Notify() {
                eventListener_?.Invoke(new BosskeyEventArgs(needShow_));
            }

            public class BosskeyEventArgs : EventArgs {
                public readonly bool needShow_;
                public BosskeyEventArgs(bool needShow) {
                    needShow_ = needShow;
                }
            }
        }
    }
}
