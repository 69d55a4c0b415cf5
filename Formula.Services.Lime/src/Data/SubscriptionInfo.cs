/*
 * Subscription details returned at login and refreshed by RefreshSubscriptionAsync; LimeGate
 * counts as authenticated only once this is set.
 */
namespace Formula.Services.Lime.Data
{
    public class SubscriptionInfo {
        public string TopicName { get; set; }
        public string SubscribeUrl { get; set; }
        public string Login { get; set; }
        public string Passcode { get; set; }
        public string ServerAppDest { get; set; }
    }
}
