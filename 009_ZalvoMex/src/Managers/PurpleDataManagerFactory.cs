using System;
using Formula.Data.Managers;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services.Game;

namespace ZalvoMex.Managers
{
    /// <summary>
    /// Both lookups take a game id string. Clear sits on the contract, so reload code can reset a
    /// manager without knowing its concrete type.
    /// </summary>
    public interface IPurpleDataManager
    {
        Launcher GetLauncher(string gameId);

        Game GetGame(string gameId);

        void Clear();
    }

    /// <summary>
    /// The game info service is held behind Lazy, so it is only built when Value is first read, not
    /// when this factory is built.
    /// </summary>
    public class PurpleDataManagerFactory
    {
        private readonly Lazy<IGameInfoService> _lazyGameInfoService;
        private readonly IManagerReloadHandler _managerReloadHandler;
    }
}
