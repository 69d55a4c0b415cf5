namespace Formula.Data.Game
{
    /// <summary>
    /// Identifier of a game group.
    /// </summary>
    public class GroupId
    {
    }
}
