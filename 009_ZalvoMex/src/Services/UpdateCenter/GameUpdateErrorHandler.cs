using Autofac.Features.OwnedInstances;
using Formula.Domain.Notices;
using Formula.Domain.Notices.PushMessages;
using Formula.Domain.Notices.PushMessages.Context;
using Formula.Infrastructure.ApplicationInsights;
using ZalvoMex.Constants.Strings;
using ZalvoMex.Core.Util;
using ZalvoMex.Handlers;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.Models.GameModels;
using ZalvoMex.Models.Notifications.PushMessages;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.ExPlatformLauncher;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.LocalApi;
using ZalvoMex.Services.LocalApi.Api;
using ZalvoMex.Services.View;
using ZalvoMex.ViewModels;
using Splat;

namespace ZalvoMex.Services.UpdateCenter
{
    /// <summary>
    /// 업데이트센터에서 발생한 에러를 관리합니다.
    /// </summary>
    public class GameUpdateErrorHandler : IUpdateErrorHandler
    {
        /// <summary>
        /// Handles update centre errors for one user and game; the network flag separates network
        /// failures from others.
        /// </summary>
        private readonly string _gameId;

        private readonly IGamePlayManager _gamePlayManager;

        private readonly bool _isNetworkError;

        private readonly string _userId;
        private IDimmingNativeService _dimmingNativeService;
    }
}
