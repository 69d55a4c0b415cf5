using System;
using Formula.Data.Game;
using Formula.Data.GameServices;
using ZalvoMex.Models;

namespace ZalvoMex.Services.UpdateCenter
{
    /// <summary>
    /// Makes a game's entry in the update center, sharing the progress of the game's status context.
    /// </summary>
    public class UpdateCenterContextFactory
    {
        private readonly Lazy<IProgressContextManager> _lazyProgressContextManager;

        public UpdateCenterContextFactory(Lazy<IProgressContextManager> lazyProgressContextManager)
        {
            _lazyProgressContextManager = lazyProgressContextManager;
        }

        public IUpdateCenterContext Create(GameInfo gameInfo, UpdateMode updateMode, UpdateRequestType updateRequestType, GameServiceStatus serviceStatus)
        {
            return new UpdateCenterContext(gameInfo)
            {
                UpdateTargetType = UpdateTargetType.Game,
                UpdateMode = updateMode,
                UpdateRequestType = updateRequestType,
                ServiceStatus = serviceStatus,
                GameBuildTitle = gameInfo.Name,
                PublisherType = gameInfo.PublisherType ?? default,
                ProgressContext = _lazyProgressContextManager.Value?.Get(gameInfo.BuildId)?.ProgressContext,
            };
        }
    }
}
