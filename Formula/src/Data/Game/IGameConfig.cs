namespace Formula.Data.Game
{
    /// <summary>
    /// Configuration of a game.
    /// </summary>
    public interface IGameConfig
    {
    }
}
