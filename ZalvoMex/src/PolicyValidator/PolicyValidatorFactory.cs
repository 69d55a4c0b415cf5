/*
 * A factory that holds the API gate, game info, user info and log handler (the four values that
 * PolicyValidatorBase's constructor takes) plus a game data service. It also keeps a set of types
 * to exclude and an array of common policy validator types. All of these are readonly, so they are
 * fixed when the factory is built.
 */
using System;
using System.Collections.Generic;
using ArtCore.Infra.Common;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Enums;
using Formula.Services.Platform.Standalones;
using Formula.Services.Platform.Standalones.Services;
using Formula.Services.Platform.Standalones.Services.GameServices;
using ZalvoMex.Extensions;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.Services;

namespace ZalvoMex.PolicyValidator
{
    /// <summary>
    /// 정책 처리 유효성 검사기 팩토리
    /// </summary>
    public class PolicyValidatorFactory
    {
        #region Fields

        private readonly ApiGate _apiGate;
        private readonly GameInfo _gameInfo;
        private readonly ILogHandler _logHandler;
        private readonly IGameDataService _gameDataService;
        private readonly IEnumerable<Type> _excludeTypes;
        private readonly UserInfo _userInfo;

        private readonly Type[] _allGameCommonPolicyTypes;

        #endregion Fields
    }
}
