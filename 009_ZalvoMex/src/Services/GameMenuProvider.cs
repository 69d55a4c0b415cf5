namespace ZalvoMex.Services
{
    using System;

    using Formula.Core;
    using Formula.Data.Game;
    using Formula.Helpers;
    using Formula.Localization;
    using Formula.Models.Menu.Messages;
    using Formula.Services.Log.Handlers;
    using Formula.View.Core;

    using ZalvoMex.Managers;
    using ZalvoMex.Properties;
    using ZalvoMex.Services.Menu;
    using ZalvoMex.Services.Menu.Content;
    using ZalvoMex.Services.Menu.GameCategory;

    /// <summary>
    /// Creates game menus; the static view-model type is shared by all instances.
    /// </summary>
    public class GameMenuProvider : IGameMenuProvider
    {
        public static Type GameContentViewModelType;

        private readonly IGameInfoManager _gameInfoManager;

        private readonly ILogHandler _logHandler;

        private readonly INavigationViewContext _navigationViewContext;
    }
}
