namespace Formula.Agents.PurpleOn.Models
{
    /// <summary>
    /// Game control request received from Purple On.
    /// </summary>
    public class GameControlRequest
    {
    }
}
