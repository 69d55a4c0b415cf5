using Formula.Services.Log.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using System;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Holds the selected game user and raises SelectedGameUserChanged.
    /// </summary>
    public sealed class GameUserContext : IGameUserContext
    {
        /// <summary>
        /// Guards checks and changes of the running process state.
        /// </summary>
        private readonly object _runningProcessLock;
        private readonly IGameUserProvider _gameUserProvider;
        private readonly ILogHandler _logHandler;
        private readonly ISubUserController _subUserController;
        private EventHandler<GameUser> _selectedGameUserChanged;
    }
}
