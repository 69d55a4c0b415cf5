/*
 * One localized system message entry, a code and its text, mapped from systemMessageCode and
 * systemMessageValue.
 */
using Newtonsoft.Json;

namespace Formula.Services.Lime.Data {
    public class LimeLocalizationMessage {
        [JsonProperty("systemMessageCode")]
        public string Code { get; set; }
        [JsonProperty("systemMessageValue")]
        public string Value { get; set; }
    }
}
