namespace Formula.Data.Game
{
    /// <summary>
    /// Data of one game build.
    /// </summary>
    public class GameInfo
    {
    }
}
