using System;
using Formula.Data.Managers;
using Formula.Data.Progresses;
using Formula.Services.Log.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Services.Game;

namespace ZalvoMex.Services
{
    /// <summary>
    /// _progressContextManager is not readonly and is filled after construction. The other
    /// dependencies stay Lazy until first read.
    /// </summary>
    public class ProgressContextManagerFactory
    {
        private readonly Lazy<IManagerReloadHandler> _lazyManagerReloadHandler;
        private readonly Lazy<IGameContentsController> _lazyGameContentsController;
        private ProgressContextManager _progressContextManager;
    }
}
