namespace ZalvoMex.Models.GameUsers
{
    using System;
    using System.Windows.Threading;

    using DynamicData;

    using Formula.Data.Game;
    using Formula.Data.GameServices;
    using Formula.Services.Log;
    using Formula.Services.Log.Handlers;
    using Formula.Services.Platform.Data.MobileWeb.Response;

    using ZalvoMex.Extensions;
    using ZalvoMex.Infrastructure.Extensions;
    using ZalvoMex.Managers;
    using ZalvoMex.Services;
    using ZalvoMex.Services.Game;
    using ZalvoMex.Services.SignIn;

    /// <summary>
    /// Holds the game-user list as a DynamicData source list; collaborators are Lazy so they are
    /// resolved on first use, not at construction.
    /// </summary>
    public class GameUserProvider : IGameUserProvider, IDisposable
    {
        private readonly ILogHandler _logHandler;

        private readonly IGameInfoManager _gameInfoManager;

        private readonly Lazy<ISubUserController> _lazySubUserController;

        private readonly Lazy<IGameUserCharacterHandler> _gameUserCharacterHandler;

        private readonly Lazy<IGameCharacterManager> _gameCharacterManager;

        private bool _disposed;

        /// <summary>
        /// Source list behind the read-only GameUsers view; changes made here reach subscribers.
        /// </summary>
        private ISourceList<GameUser> _gameUserList;
    }
}
