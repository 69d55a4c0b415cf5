namespace Formula.Data.Game
{
    /// <summary>
    /// Configuration of a game.
    /// </summary>
    public interface IGameConfig
    {
        string GameId { get; }

        bool IsInstalled { get; }

        string InstallPath { get; }
    }
}
