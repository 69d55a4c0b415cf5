/*
 * Turns raw push JSON text into a LimePushMessage. Parse reads tid and type, takes the method key
 * from eventType, notiType or method depending on the type, maps it through a fixed table, and
 * deserializes jsonData into the detail class for that type. A message is returned only when its
 * key is in the table and its receiver info is Selected; otherwise the result is null. Malformed
 * JSON, an unknown type name or a missing field throws instead, so the caller has to catch it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Formula.Services.Lime.Data {
    public class LimeMessageParser {
        /// <summary>
        /// Keys are upper case. ACTIVATE shares SendMessage, and both guild invite keys map to
        /// GuildInvite.
        /// </summary>
        private static readonly IDictionary<string, LimePushMethod> _pushMethodMap;

        static LimeMessageParser() {
            _pushMethodMap = new Dictionary<string, LimePushMethod> {
                { "/CHAT/DEPORT", LimePushMethod.ChatDeport},
                { "/CHAT/INVITE", LimePushMethod.ChatInvite },
                { "/CHAT/SENDMESSAGE", LimePushMethod.SendMessage },
                { "ACTIVATE", LimePushMethod.SendMessage },
                { "ARTICLE_COMMENT", LimePushMethod.ArticleComment },
                { "ARTICLE_LIKE", LimePushMethod.ArticleLike },
                { "COUPON", LimePushMethod.Coupon},
                { "/CHAT/EXTERNAL/SENDTIMER", LimePushMethod.ChatTimer },
				{ "GUILD_INVITE_TARGET", LimePushMethod.GuildInvite },
				{ "GUILD_INVITE_ACCEPT_SOURCE", LimePushMethod.GuildInvite },
                { "/CHAT/EXTERNAL/SENDMESSAGETIMER", LimePushMethod.SendMessageTimer }
            };
        }

        readonly JsonSerializerSettings _settings;
        public LimeMessageParser() {
            _settings = new JsonSerializerSettings {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };
        }

        public LimePushMessage Parse(string jsonString) {

            var parsed = JObject.Parse(jsonString);

            var transactionId = parsed["tid"];
            // Case is ignored, so "message" and "MESSAGE" both match; a name that is not in
            // LimePushMessageType throws ArgumentException.
            var messageType = (LimePushMessageType)Enum.Parse(typeof(LimePushMessageType), parsed["type"].ToString(), true);
            var pushMethod = GetPushMethod(messageType, parsed);
            var jsonData = parsed["jsonData"];

            if (TryGetLimeMethod(pushMethod, out var method)) {
                var pushMessage = ParseContent(transactionId.ToString(), messageType, method, jsonData.ToString());

                if (pushMessage.Details is LimePushDetail detail) {
                    // Receiver comes from receiverInfo; if that block is missing or Selected is
                    // false, the message is dropped.
                    if (detail.Receiver?.Selected == true)
                        return pushMessage;
                }
            }

            return null;
        }

        private static string GetPushMethod(LimePushMessageType messageType, JObject jsonObject) {
            return messageType switch {
                LimePushMessageType.Event => jsonObject["eventType"].ToString(),
                LimePushMessageType.Noti => jsonObject["notiType"].ToString(),
                _ => jsonObject["method"].ToString()
            };
        }

        private static bool TryGetLimeMethod(string method, out LimePushMethod pushMethod) {
            if (string.IsNullOrEmpty(method)) {
                pushMethod = LimePushMethod.None;
                return false;
            }
                
            // Upper-casing lets "/chat/sendMessage" match "/CHAT/SENDMESSAGE".
            return _pushMethodMap.TryGetValue(method.ToUpper(), out pushMethod);
        }

        private LimePushMessage ParseContent(string tid, LimePushMessageType type, LimePushMethod method, string body)
        {
            object details;
            // Message and Event get their own detail types; any other type, including Noti, is
            // read as LimeNotiDetail.
            if (type == LimePushMessageType.Message)
                details = JsonConvert.DeserializeObject<LimeMessageDetail>(body, _settings);
            else if (type == LimePushMessageType.Event)
                details = JsonConvert.DeserializeObject<LimeEventDetail>(body, _settings);
            else
                details = JsonConvert.DeserializeObject<LimeNotiDetail>(body, _settings);

            return new LimePushMessage(tid, type, method, details);
        }
    }
}
