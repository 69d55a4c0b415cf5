using System;
using Formula.Data.Game;

namespace ZalvoMex.Models
{
    /// <summary>
    /// Both fields are readonly, so a record keeps the config and time it was created with.
    /// </summary>
    public class GameLastLogin
    {
        private readonly IGameConfig _gameConfig;
        private readonly DateTime _lastLogin;
    }

    /// <summary>
    /// The pod and the install path stay fixed for the life of the request.
    /// </summary>
    public class GamePodsCheckRequest : IGameRequest
    {
        private readonly GamePods _gamePod;
        private readonly string _gamePath;

        /// <summary>
        /// A pods request names no group: the pod stands for it.
        /// </summary>
        public GroupId GroupId => null;
    }
}
