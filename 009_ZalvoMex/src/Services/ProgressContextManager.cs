using System;
using Formula.Services.Log.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Services.Game;
using Formula.Data.Game;

namespace ZalvoMex.Services
{
    /// <summary>
    /// 게임 진행정보에 대하여 관리를 담당하는 매니저
    /// </summary>
    public class ProgressContextManager : ExtendedManager<BuildId, IUpdateStatusContext>, IProgressContextManager
    {
        /// <summary>
        /// Resolved lazily so that dependencies among these services are only needed at first use.
        /// </summary>
        private readonly Lazy<IGameContentsController> _lazyGameContentsController;

        private readonly Lazy<IGameInfoManager> _lazyGameInfoManager;

        private readonly Lazy<ILogHandler> _lazyLogHandler;

        /// <summary>
        /// Guards the creation and lookup of progress contexts per build id.
        /// </summary>
        private readonly object _lock;
    }
}
