namespace Formula.Agents.Models
{
    /// <summary>
    /// Result of an action the agent ran.
    /// </summary>
    public class ActionResult
    {
    }
}
