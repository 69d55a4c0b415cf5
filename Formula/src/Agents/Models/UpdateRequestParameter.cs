namespace Formula.Agents.Models
{
    /// <summary>
    /// Parameters of an update request to the agent.
    /// </summary>
    public class UpdateRequestParameter
    {
    }
}
