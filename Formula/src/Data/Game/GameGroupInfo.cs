namespace Formula.Data.Game
{
    /// <summary>
    /// Data of a game group and its builds.
    /// </summary>
    public class GameGroupInfo
    {
    }
}
