namespace Formula.Agents.Models
{
    /// <summary>
    /// Parameters of an update request to the agent.
    /// </summary>
    public class UpdateRequestParameter
    {
        /// <summary>
        /// The folder the agent updates; it names the update in checkUpdating and stopUpdate.
        /// </summary>
        public string TargetDirectory { get; set; }
    }
}
