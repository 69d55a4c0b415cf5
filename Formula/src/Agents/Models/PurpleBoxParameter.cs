namespace Formula.Agents.Models
{
    /// <summary>
    /// Parameters for running a PurpleBox module through the agent.
    /// </summary>
    public class PurpleBoxParameter
    {
    }
}
