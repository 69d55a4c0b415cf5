using Formula.Agents.Models;
using Formula.Core;
using Formula.Core.Extensions;
using Formula.Domain;
using Formula.Services.Platform.Data.NicoTalkTool;
using Newtonsoft.Json.Linq;
using System;
using ZalvoMex.Common.Talk;
using Newtonsoft.Json;
using Formula.Services.Platform.Common;
using ZalvoMex.Models;
using Formula.View.Core.Win32.Notification;
using Formula.View.Core;

namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// 퍼플시스템 엑세스 송신(퍼플 -〉 퍼플톡)
    /// </summary>
    public class PurpleTalkSender : PurpleBoxSender, IPurpleTalkSender
    {
        /// <summary>
        /// Serializer settings for messages to the chat module. Unknown members are ignored on
        /// read, and members left at their default values are left out of the output.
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
    }
}
