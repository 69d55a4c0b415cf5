/*
 * Login response: subscription details, feature flags from the feature key, and the Authorization
 * value that LimeGate copies from the response header.
 */
using Newtonsoft.Json;

namespace Formula.Services.Lime.Data {
    public class LimeLoginResult {
        public SubscriptionInfo SubscriptionInfo { get; set; }
        [JsonProperty(PropertyName = "feature")]
        public FeatureInfo FeatureInfo { get; set; }
        public string Authorization { get; set; }
    }
}
