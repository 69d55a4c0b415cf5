using System;
using ZalvoMex.Managers;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Menu;
using ZalvoMex.Services.PurpleOn;

namespace ZalvoMex.Handlers
{
    public abstract class ArgumentHandlerBase
    {
        #region Fields

        private readonly Lazy<AppManager> _appManager;

        private readonly Lazy<IEntryFlowNavigator> _entryFlowNavigator;

        private readonly Lazy<IGameInfoManager> _gameInfoManager;

        private readonly Lazy<IGameRequestService> _gameRequestService;

        private readonly Lazy<INavigationViewContext> _navigationViewContext;

        private readonly Lazy<IPurpleOnService> _purpleOnService;

        private readonly Lazy<ISystemTrayService> _systemTrayService;

        #endregion
    }
}
