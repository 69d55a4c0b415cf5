/*
 * Sends the bare "logout" command and, on reply, signals the listener with empty event args;
 * nothing is parsed from the response here.
 */
using Newtonsoft.Json.Linq;

namespace PurpleAgentRemote.protocol
{
    public class Logout
    {
        public class Request : BaseRequest
        {
            public Request()
            {
                Command = "logout";

            }
        }
        public class Response : BaseResponse
        {
            private ResponseEvent<LogoutEventArgs> eventListener_;

            public Response(string response, ResponseEvent<LogoutEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;
            }
            public override void Notify()
            {
                // A null listener is allowed, and the reply is then ignored.
                eventListener_?.Invoke(new LogoutEventArgs());
            }
            public class LogoutEventArgs : EventArgs
            {
                public LogoutEventArgs()
                { }
            }
        }
    }
}
