/*
 * Payload of a Noti push: notification id, sender, type fields and web link parameters, on top of
 * the localized detail base. CreatedAt is read from dateCreated as Unix milliseconds and converted
 * to local time.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Formula.Services.Lime.Data {
    public class LimeNotiDetail : LimeLocalizationMessageDetail {
        [JsonProperty("notiId")]
        public string Id { get; set; }
        [JsonProperty("senderInfo")]
        public SenderInfo Sender { get; set; }
        [JsonProperty("type")]
        public string TextType { get; set; }
        [JsonProperty("subType")]
        public string TextSubType { get; set; }
        [JsonProperty("attribute")]
        public string TextAttribute { get; set; }
        [JsonProperty("dateCreated"), JsonConverter(typeof(UtcDateTimeConverter))]
        public DateTime CreatedAt { get; set; }
        public JObject WebLinkParam { get; set; }
    }
}
