/*
 * Base of each push payload, holding the receiverInfo block that the parser checks.
 */
using Newtonsoft.Json;

namespace Formula.Services.Lime.Data {
  
    public class LimePushDetail
    {
        [JsonProperty("receiverInfo")]
        public ReceiverInfo Receiver { get; set; }
    }
}
