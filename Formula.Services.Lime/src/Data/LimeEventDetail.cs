/*
 * Payload of an Event push: the group and channel it concerns, and the affected member read from
 * the groupUserInfo key.
 */
using Newtonsoft.Json;

namespace Formula.Services.Lime.Data {
    public class LimeEventDetail : LimePushDetail {
        public string GroupId { get; set; }
        public string ChannelId { get; set; }
        [JsonProperty("groupUserInfo")]
        public GroupUserInfo GroupUser { get; set; }
    }
}
