/*
 * Builds purple data managers, which look up a launcher and a game by game id, and ties each one
 * to the manager reload handler so that a reload calls its Clear.
 */
using System;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using Splat;
using ZalvoMex.Services.Game;

namespace ZalvoMex.Managers
{
    public interface IPurpleDataManager
    {
        Launcher GetLauncher(string gameId);

        Game GetGame(string gameId);

        void Clear();
    }

    public class PurpleDataManagerFactory
    {
        private readonly Lazy<IGameInfoService> _lazyGameInfoService;
        private readonly IManagerReloadHandler _managerReloadHandler;

        public PurpleDataManagerFactory(IManagerReloadHandler managerReloadHandler)
        {
            // Resolved from Splat's locator on the first read of Value, not when the factory is
            // built.
            _lazyGameInfoService = new Lazy<IGameInfoService>(() => Locator.Current.GetService<IGameInfoService>());
            _managerReloadHandler = managerReloadHandler;
        }

        /// <summary>
        /// Makes the manager and registers its initializer, so that a reload clears what it keeps.
        /// </summary>
        public IPurpleDataManager Create()
        {
            var manager = new PurpleDataManager();
            // Each call adds one more initializer, so the reload handler holds on to every manager
            // made and clears each of them on a reload.
            _managerReloadHandler.Add(new ManagerInitializer<IPurpleDataManager>(manager, purpleDataManager => purpleDataManager.Clear()));
            return manager;
        }
    }
}
