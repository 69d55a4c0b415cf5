namespace Formula.Data.Game
{
    /// <summary>
    /// Identifier of a game build.
    /// </summary>
    public class BuildId
    {
    }
}
