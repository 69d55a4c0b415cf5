using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using AutoMapper;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;
using JetBrains.Annotations;
using ZalvoMex.Common;
using ZalvoMex.Models;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Network;

namespace ZalvoMex.Services
{
    /// <summary>
    /// 하위 사용자 컨트롤러
    /// </summary>
    [SuppressMessage("ReSharper", "LocalizableElement", Justification = "Targeted from all languages")]
    public class SubUserController : ISubUserController
    {
        private readonly Lazy<IGameUserContext> _lazyGameUserContext;

        private readonly Lazy<IGameContext> _lazyGameContext;

        private readonly IGameInfoManager _gameInfoManager;
        private readonly Lazy<IPurpleZoneAgentService> _lazyPurpleZoneAgentService;

        private readonly Lazy<ISubUserInfoService> _lazySubUserInfoService;

        private readonly ILogHandler _logHandler;

        private readonly IMapper _mapper;

        /// <summary>
        /// Time used to track sub-user changes.
        /// </summary>
        private DateTime _trackingTime;

        /// <summary>
        /// User 전용 사용자 관리에 사용합니다.
        /// </summary>
        private CompositeDisposable _userDisposables;

        private IEnumerable<GameUserInfo> _gameUserInfos;
    }
}
