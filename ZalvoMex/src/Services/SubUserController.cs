/*
 * Links the saved sub-users to games and to the agent. PopulateAsync reads the saved sub-users,
 * and SetGameUserInfo records a game in a sub-user's registered games. RegisterEvent subscribes
 * once per build to that game's user change set and tells the agent to add or remove each account
 * that is not the main user's. Clear disposes those subscriptions and forgets the registered
 * builds, so the next RegisterEvent subscribes again. The build set also serves as the lock for
 * registering and clearing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using AutoMapper;
using DynamicData;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;
using JetBrains.Annotations;
using ZalvoMex.Common;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.SignIn;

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

        /// <summary>
        /// The builds whose game events are registered, each once until Clear.
        /// </summary>
        private readonly HashSet<BuildId> _registeredBuildIds = new HashSet<BuildId>();

        public SubUserController(Lazy<IGameUserContext> lazyGameUserContext, Lazy<IGameContext> lazyGameContext, IGameInfoManager gameInfoManager,
                                 Lazy<IPurpleZoneAgentService> lazyPurpleZoneAgentService, Lazy<ISubUserInfoService> lazySubUserInfoService,
                                 ILogHandler logHandler, IMapper mapper)
        {
            _lazyGameUserContext = lazyGameUserContext;
            _lazyGameContext = lazyGameContext;
            _gameInfoManager = gameInfoManager;
            _lazyPurpleZoneAgentService = lazyPurpleZoneAgentService;
            _lazySubUserInfoService = lazySubUserInfoService;
            _logHandler = logHandler;
            _mapper = mapper;
        }

        /// <summary>
        /// The saved sub-users.
        /// </summary>
        public async Task<IEnumerable<UserInfo>> PopulateAsync()
        {
            // The rest runs off the caller's context; the info service caches the list after its
            // first read.
            var userInfos = await _lazySubUserInfoService.Value.GetAllAsync().ConfigureAwait(false);
            _logHandler.Debug($"[SubUserController] {userInfos.Count} sub-users populated");
            return userInfos;
        }

        /// <summary>
        /// The game user's game is registered to the sub-user, so the game lists the sub-user again.
        /// </summary>
        public void SetGameUserInfo(SubUser subUser, GameUser gameUser) =>
            _lazySubUserInfoService.Value.UpdateRegisteredGame(subUser.Info, _gameInfoManager.GetGameInfo(gameUser.BuildId), true);

        public void Clear()
        {
            lock (_registeredBuildIds)
            {
                // Disposing the composite ends every game's subscription at once; it is set to
                // null because a disposed CompositeDisposable would at once dispose anything added
                // to it later.
                _userDisposables?.Dispose();
                _userDisposables = null;
                // Emptying the set lets RegisterEvent subscribe the same builds again, as after
                // the next sign-in.
                _registeredBuildIds.Clear();
            }
        }

        /// <summary>
        /// The game's sub-users are added to the agent as they join the game's users, and removed as
        /// they leave them.
        /// </summary>
        public void RegisterEvent(GameInfo gameInfo)
        {
            // Locking on the set guards both the set and _userDisposables against a concurrent
            // Clear.
            lock (_registeredBuildIds)
            {
                // HashSet.Add returns false for a build already registered, so a repeated call
                // adds no second subscription. The main user's id is checked as each change
                // arrives; passing false to OnItemRemoved keeps disposal from removing the
                // accounts from the agent.
                if (!_registeredBuildIds.Add(gameInfo.BuildId))
                    return;
                (_userDisposables ?? (_userDisposables = new CompositeDisposable())).Add(
                    _lazyGameUserContext.Value.GetGameUsersChangeSetObservable(gameInfo)
                                        .Filter(x => x.UserId != UserContext.MainUser?.Info.UserId)
                                        .OnItemAdded(x => _lazyPurpleZoneAgentService.Value.AddAccountAsync(x.UserId, gameInfo.GameId))
                                        .OnItemRemoved(x => _lazyPurpleZoneAgentService.Value.RemoveAccountAsync(x.UserId, gameInfo.GameId), false)
                                        .Subscribe());
            }
        }
    }
}
