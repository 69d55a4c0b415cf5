namespace Formula.Agents.Models
{
    /// <summary>
    /// Message a PurpleBox module sends back through the agent.
    /// </summary>
    public class PurpleBoxCommonResponseMessage
    {
    }
}
