using Formula.Data.Models;

namespace ZalvoMex.Managers
{
    /// <summary>
    /// Keeps the launcher and game data of each game id, made on first request; Clear drops them.
    /// </summary>
    public class PurpleDataManager : IPurpleDataManager
    {
        private readonly Manager<Launcher> _launchers = new Manager<Launcher>(gameId => new Launcher());
        private readonly Manager<Game> _games = new Manager<Game>(gameId => new Game());

        public Launcher GetLauncher(string gameId) => _launchers.Get(gameId);

        public Game GetGame(string gameId) => _games.Get(gameId);

        public void Clear()
        {
            _launchers.RemoveAll();
            _games.RemoveAll();
        }
    }
}
