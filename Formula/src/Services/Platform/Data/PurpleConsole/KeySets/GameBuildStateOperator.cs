namespace Formula.Services.Platform.Data.PurpleConsole.KeySets
{
    /// <summary>
    /// State of a game build.
    /// </summary>
    public class GameBuildStateOperator
    {
    }
}
