/*
 * Sends the chat module its token and setting changes through the inherited box send, addressed by
 * the code given at construction. It also turns objects into the JSON text that a message carries
 * as its argument. Setting messages carry the function name Setting with a serialized
 * PurpleTalkSettingCommand. GetCommonMessageString is also used by PurpleBoxService to build GoTo
 * arguments.
 */
using Formula.Agents.Models;
using Formula.Core;
using Formula.Core.Extensions;
using Formula.Domain;
using Newtonsoft.Json.Linq;
using System;
using Newtonsoft.Json;
using ZalvoMex.Models;
using Formula.View.Core;

namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// 퍼플시스템 엑세스 송신(퍼플 -〉 퍼플톡)
    /// </summary>
    public class PurpleTalkSender : PurpleBoxSender, IPurpleTalkSender
    {
        /// <summary>
        /// DefaultValueHandling.Ignore omits from the JSON any member equal to its type's default.
        /// FloatFormatHandling.Symbol writes NaN and Infinity as bare symbols. The parse,
        /// object-creation, missing-member and additional-content options only affect
        /// deserialization, which this class does not use.
        /// </summary>
        private readonly JsonSerializerSettings _settings =
        #region ReSharper NeedToSerializeIgnore
            new JsonSerializerSettings
            {
                CheckAdditionalContent = false,
                FloatFormatHandling = FloatFormatHandling.Symbol,
                FloatParseHandling = FloatParseHandling.Decimal,
                Culture = default(System.Globalization.CultureInfo),
                ObjectCreationHandling = Newtonsoft.Json.ObjectCreationHandling.Auto,
                MissingMemberHandling = Newtonsoft.Json.MissingMemberHandling.Ignore,
                DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore,

            };
        #endregion

        /// <summary>
        /// The box code given here addresses every message this sender sends through the agent.
        /// </summary>
        public PurpleTalkSender(IPurpleZoneAgentService purpleZoneAgentService, string purpleBoxCode)
            : base(purpleZoneAgentService, purpleBoxCode)
        {
        }

        /// <summary>
        /// The same builder serves PurpleBoxService, which sends the result itself under the chat
        /// code, and the push-setting methods below.
        /// </summary>
        public PurpleBoxCommonMessage GetPurpleTalkSettingCommonMessage(PurpleTalkSettingCommand purpleTalkSettingCommand) =>
            new PurpleBoxCommonMessage { Function = "Setting", Arg = GetCommonMessageString(purpleTalkSettingCommand) };

        /// <summary>
        /// A setting command carries only the setting that changed.
        /// </summary>
        public void SetPushNotifyState(bool pushNotifyState) =>
            Send(GetPurpleTalkSettingCommonMessage(new PurpleTalkSettingCommand { PushNotifyState = pushNotifyState }));

        public void SetPushPosition(AlarmPosition alarmPosition) =>
            Send(GetPurpleTalkSettingCommonMessage(new PurpleTalkSettingCommand { PushPosition = alarmPosition }));

        /// <summary>
        /// Used both for setting commands and for GoTo arguments, always with the settings above.
        /// </summary>
        public string GetCommonMessageString(object info) => JsonConvert.SerializeObject(info, _settings);
    }
}
