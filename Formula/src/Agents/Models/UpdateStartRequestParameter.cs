namespace Formula.Agents.Models
{
    /// <summary>
    /// Parameters for starting an update through the agent.
    /// </summary>
    public class UpdateStartRequestParameter
    {
    }
}
