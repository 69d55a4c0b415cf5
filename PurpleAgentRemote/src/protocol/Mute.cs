/*
 * Sets muting: the request puts its string argument under "mute" with the "mute" command. The
 * response only notifies the listener and carries no data back.
 */
using Newtonsoft.Json.Linq;

namespace PurpleAgentRemote.protocol
{
    public class Mute
    {
        public class Request : BaseRequest
        {
            public Request(string isMute)
            {
                Command = "mute";
                // The flag is sent as the given string, not as a JSON boolean, so the caller picks
                // its text form.
                jo_["mute"] = new JValue(isMute);
            }
        }
        public class Response : BaseResponse
        {
            private ResponseEvent<MuteEventArgs> eventListener_;
            public Response(string response, ResponseEvent<MuteEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;
            }
            public override void Notify()
            {
                eventListener_?.Invoke(new MuteEventArgs());
            }
            public class MuteEventArgs : EventArgs
            {
                public MuteEventArgs()
                { }
            }
        }
    }
}
