namespace Formula.Updaters.Data
{
    /// <summary>
    /// How a game is executed.
    /// </summary>
    public class GameExecutionInfo
    {
    }
}
