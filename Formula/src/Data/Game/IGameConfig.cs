namespace Formula.Data.Game
{
    /// <summary>
    /// Configuration of a game.
    /// </summary>
    public interface IGameConfig
    {
        bool IsInstalled { get; }

        string InstallPath { get; }
    }
}
