namespace Formula.Services.Platform.Data.PurpleConsole.KeySets
{
    /// <summary>
    /// Tooltip of a game build.
    /// </summary>
    public class GameBuildTooltipOperator
    {
    }
}
