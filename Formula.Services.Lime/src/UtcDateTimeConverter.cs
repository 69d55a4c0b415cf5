/*
 * Reads JSON numbers holding Unix milliseconds into DateTime values in local time; it only reads,
 * and any attempt to write throws NotSupportedException.
 */
using System;
using Newtonsoft.Json;

namespace Formula.Services.Lime {
    public class UtcDateTimeConverter : JsonConverter {
        public override bool CanConvert(Type objectType) => (objectType == typeof(DateTime));

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            if (reader == null) throw new ArgumentNullException(nameof(reader));
            
            // The cast unboxes, so the token must be an integer: a null token throws
            // NullReferenceException, and a string or float token throws InvalidCastException.
            return DateTimeOffset.FromUnixTimeMilliseconds((long)reader.Value).DateTime.ToLocalTime();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            throw new NotSupportedException();
        }
    }
}
