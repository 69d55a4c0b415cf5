namespace Formula.Agents.PurpleOn.Models
{
    /// <summary>
    /// Kind of game control Purple On asks for.
    /// </summary>
    public enum GameControlType
    {
        Start,
        Update,
        UpdateCheck
    }
}
