/*
 * Immutable result of parsing one push: transaction id, message type, mapped method and a non-null
 * detail object. Details is typed object, so a reader tests or casts it to the detail class that
 * matches EventType.
 */
using System;
using Newtonsoft.Json;

namespace Formula.Services.Lime.Data
{
    public class LimePushMessage {
        public LimePushMessage(string transactionId, LimePushMessageType eventType, LimePushMethod method, object details) {
            Method = method;
            TransactionId = transactionId;
            EventType = eventType;
            Details = details ?? throw new ArgumentNullException(nameof(details));
        }

        public string TransactionId { get; }
        public LimePushMessageType EventType { get; }

        public LimePushMethod Method { get; }
        public object Details { get; }

    }
}
