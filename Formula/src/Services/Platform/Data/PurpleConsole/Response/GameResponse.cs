namespace Formula.Services.Platform.Data.PurpleConsole.Response
{
    /// <summary>
    /// A game as Purple Console returns it.
    /// </summary>
    public class GameResponse
    {
    }
}
