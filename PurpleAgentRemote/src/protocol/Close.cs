/*
 * Sends a "close" command for one instance of a game, identified by gameId and instanceName. The
 * reply body is not read here, and Notify only signals the listener with empty event args.
 */
using Newtonsoft.Json.Linq;

namespace PurpleAgentRemote.protocol
{
    public class Close
    {
        public class Request : BaseRequest
        {
            public Request(string gameId, string instanceName)
            {
                Command = "close";
                jo_["gameId"] = new JValue(gameId);
                jo_["instanceName"] = new JValue(instanceName);
            }
        }
        public class Response : BaseResponse
        {
            private ResponseEvent<CloseEventArgs> eventListener_;
            public Response(string response, ResponseEvent<CloseEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;
            }
            public override void Notify()
            {
                // The args carry no data; their arrival is the whole signal that the reply came
                // back.
                eventListener_?.Invoke(new CloseEventArgs());
            }
            public class CloseEventArgs : EventArgs
            {
                public CloseEventArgs()
                { }
            }
        }
    }
}
