/*
 * Sends a notification for a game instance. The request carries gameId, instanceName, the message,
 * and optional type, tts and url fields. The response only signals the listener with empty event
 * args.
 */
using Newtonsoft.Json.Linq;

namespace PurpleAgentRemote.protocol
{
    public class Notification
    {
        public class Request : BaseRequest
        {
            /// <summary>
            /// With the defaults, type and url are sent as empty strings and tts as "off".
            /// </summary>
            public Request(string gameId, string instanceName, string message, string type = "", string tts = "off", string url = "")
            {
                Command = "notification";
                jo_["gameId"] = new JValue(gameId);
                jo_["instanceName"] = new JValue(instanceName);
                // Only the message goes through Encode64; every other field is sent as given.
                jo_["message"] = new JValue(Encode64(message));
                jo_["type"] = new JValue(type);
                jo_["tts"] = new JValue(tts);
                jo_["url"] = new JValue(url);
            }
        }
        public class Response : BaseResponse
        {
            private ResponseEvent<NotificationEventArgs> eventListener_;

            public Response(string response, ResponseEvent<NotificationEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;
            }
            public override void Notify()
            {
                eventListener_?.Invoke(new NotificationEventArgs());
            }
            public class NotificationEventArgs : EventArgs
            {
                public readonly InstanceInfo instanceInfo_;
                public NotificationEventArgs()
                { }
            }
        }
    }
}
