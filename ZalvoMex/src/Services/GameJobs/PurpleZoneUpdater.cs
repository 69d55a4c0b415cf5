/*
 * Abstract updater deriving from GameUpdaterBase. It holds a progress rate constant, a lazily
 * built game model and the PurpleZone agent service. The CrcContext alias fixes that name to the
 * Formula.Data.Game type.
 */
using System;
using AutoMapper;
using Formula.Core;
using Formula.Core.Serializing;
using Formula.Data.Game;
using Formula.Data.Game.ExtendModels;
using Formula.Data.Models;
using Formula.Data.Tag;
using Formula.Data.Tag.Extensions;
using Formula.Domain.Auth;
using Formula.Domain.WhatsNews;
using Formula.Domain.WhatsNews.Enums;
using Formula.Infrastructure.ApplicationInsights;
using Formula.Infrastructure.Compression;
using Formula.View.Core;
using ZalvoMex.Constants;
using ZalvoMex.Constants.Strings;
using ZalvoMex.HardcodeCall.Activators;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.Models.GameModels;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Mapping;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Services.ViewHosts;
using ZalvoMex.ViewModels;
using Newtonsoft.Json;
using Splat;
using CrcContext = Formula.Data.Game.CrcContext;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// PurpleZone보관소를 이용하여 파일을 업데이트 합니다.
    /// </summary>
    public abstract class PurpleZoneUpdater : GameUpdaterBase
    {
        private const int ProgressRate = 100;
        /// <summary>
        /// Lazy&lt;T&gt; builds the game on the first access to Value and returns that same
        /// instance on every later access.
        /// </summary>
        private readonly Lazy<Formula.Data.Models.Game> _lazyGame;
        private readonly IPurpleZoneAgentService _purpleZoneAgentService;
    }
}
