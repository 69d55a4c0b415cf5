using Formula.Data.Models;
using Formula.Infrastructure.ApplicationInsights;
using Formula.Updaters;
using ZalvoMex.Constants.Strings;
using ZalvoMex.Core.Util;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Models.GameModels;
using ZalvoMex.Services.Game;
using ZalvoMex.ViewModels;
using ZalvoMex.Services.View;
using ZalvoMex.ViewModels.OverlayHost;
using Splat;
using GameErrorContent = ZalvoMex.Services.Error.GameErrorContent;

namespace ZalvoMex.Services.UpdateCenter
{
    /// <summary>
    /// UpdateCenter에서 검사중 localFiles 삭제 필요한 오류
    /// </summary>
    public class GameCheckFilesErrorHandler : IUpdateErrorHandler
    {
        /// <summary>
        /// Handles check-files errors that need local files removed, scoped to one user and game;
        /// the network flag separates network failures.
        /// </summary>
        private readonly string _gameId;

        private readonly IGamePlayManager _gamePlayManager;

        private readonly bool _isNetworkError;

        private readonly string _userId;
    }
}
