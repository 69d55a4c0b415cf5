/*
 * Sets the language under the fixed game id "Purple" by sending the "setPurpleLanguage" command
 * with the lang string. The reply carries no data, and Notify only signals the listener.
 */
using Newtonsoft.Json.Linq;

namespace PurpleAgentRemote.protocol
{
    public class SetPurpleLanguage
    {
        public class Request : BaseRequest
        {
            public Request(string lang)
            {
                Command = "setPurpleLanguage";
                // The game id is fixed here, so callers supply only the language.
                jo_["gameId"] = new JValue("Purple");
                jo_["lang"] = new JValue(lang);
            }
        }
        public class Response : BaseResponse
        {
            private ResponseEvent<SetPurpleLanguageEventArgs> eventListener_;

            public Response(string response, ResponseEvent<SetPurpleLanguageEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;
            }
            public override void Notify()
            {
                eventListener_?.Invoke(new SetPurpleLanguageEventArgs());
            }
            public class SetPurpleLanguageEventArgs : EventArgs
            {
                public SetPurpleLanguageEventArgs()
                { }
            }
        }
    }
}
