namespace Formula.Agents.Models
{
    /// <summary>
    /// Message sent to a PurpleBox module through the agent.
    /// </summary>
    public class PurpleBoxCommonMessage
    {
    }
}
