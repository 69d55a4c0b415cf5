/*
 * Payload of a Message push, adding sender, group, channel and type fields to the localized detail
 * base. The Is checks compare TextType or TextSubType against fixed words, ignoring case, and
 * HasWebLink combines several of them. GetWebLink uses that result and IsTimer to build a
 * PurpleWebParams object and serialize it as camel-cased JSON, or returns an empty string when no
 * link applies.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using StringComparison = System.StringComparison;

namespace Formula.Services.Lime.Data {
    public class LimeMessageDetail : LimeLocalizationMessageDetail {
        [JsonProperty("guid")]
        public string Id { get; set; }
        public string ChannelId { get; set; }
        [JsonProperty("senderInfo")]
        public SenderInfo Sender { get; set; }
        public string GroupId { get; set; }
        public string GroupImage { get; set; }
        [JsonProperty("type")]
        public string TextType { get; set; }
        [JsonProperty("subType")]
        public string TextSubType { get; set; }
        [JsonProperty("attribute")]
        public string TextAttribute { get; set; }
        public bool DateCreated { get; set; }
        public int Seq { get; set; }
        public string GameUserId { get; set; }
        public string ClassId { get; set; }
        public string AppId { get; set; }
        public bool SystemMessage { get; set; }
        public JObject WebLinkParam { get; set; }
        public string GameChannelType { get; set; }
        [JsonProperty("targetChannelId")]
        public string TargetChannelId { get; set; }

        /// <summary>
        /// Example: subType "normal" gives
        /// {"type":"CHAT","subType":"TEXT","param":{"groupUserId":…,"channelId":…,"serviceAlias":null,…}}.
        /// The param key comes from Details' JsonProperty, and the unset detail fields appear as
        /// null because these settings keep nulls.
        /// </summary>
        public string GetWebLink() {
            if (!HasWebLink()) return string.Empty;

            var webParams = GetPurpleWebParams();

            var settings = new JsonSerializerSettings {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            return JsonConvert.SerializeObject(webParams, settings);
        }

        /// <summary>
        /// Timer messages point the link at TargetChannelId with TIMER/BOSS; every other case uses
        /// the message's own ChannelId with CHAT/TEXT. GroupUserId is null when no receiver info
        /// was sent.
        /// </summary>
        private PurpleWebParams GetPurpleWebParams() {
            return IsTimer() ? new PurpleWebParams {
                Type = "TIMER",
                SubType = "BOSS",
                Details = new PurpleWebParamDetail {
                    GroupUserId = Receiver?.GroupUserId,
                    ChannelId = TargetChannelId
                }
            } : new PurpleWebParams {
                Type = "CHAT",
                SubType = "TEXT",
                Details = new PurpleWebParamDetail {
                    GroupUserId = Receiver?.GroupUserId,
                    ChannelId = ChannelId
                }
            };
        }

        /// <summary>
        /// True when any one of these checks matches. IsImage and IsNemo are not included, so an
        /// IMAGE message gets a link only through its subtype.
        /// </summary>
        public bool HasWebLink() {
            return IsNormal() || IsInvite() || IsTimer() || IsGuild() || IsPromotion() || IsBroadcast() || IsGroup();
        }

        public bool IsBroadcast() {
            return string.Equals(TextSubType, "START_BROADCAST", StringComparison.OrdinalIgnoreCase);
        }

        public bool IsImage() {
            return string.Equals(TextType, "IMAGE", StringComparison.OrdinalIgnoreCase);
        }

        public bool IsNemo() {
            return string.Equals(TextType, "NEMO", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Guild subtypes count only on PUBLISH messages; a GUILD subtype on any other type returns
        /// false.
        /// </summary>
        public bool IsGuild() {
            if (!IsPublish())
                return false;

            return string.Equals(TextSubType, "GUILD", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(TextSubType, "GUILD_UNION", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(TextSubType, "GUILD_FEDERATION", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(TextSubType, "GUILD_FEDERATION2", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(TextSubType, "GUILD_FRIENDLY", StringComparison.OrdinalIgnoreCase);
        }

        public bool IsPublish() {
            return string.Equals(TextType, "PUBLISH", StringComparison.OrdinalIgnoreCase);
        }

        public bool IsTimer() {
            return string.Equals(TextType, "TIMER", StringComparison.OrdinalIgnoreCase);
        }

        public bool IsGroup()
        {
            return string.Equals(TextSubType, "GROUP", StringComparison.OrdinalIgnoreCase);
        }

        public bool IsInvite() {
            return string.Equals(TextType, "INVITE", StringComparison.OrdinalIgnoreCase);
        }

        public bool IsNormal() {
            return string.Equals(TextSubType, "NORMAL", StringComparison.OrdinalIgnoreCase);
        }

        public bool IsPromotion() {
            return string.Equals(TextSubType, "PROMOTION", StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString() {
            return $"Type: {TextType}, SubType: {TextSubType}";
        }
    }
}
