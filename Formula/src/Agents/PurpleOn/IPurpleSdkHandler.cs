using System.Threading.Tasks;

namespace Formula.Agents.PurpleOn
{
    /// <summary>
    /// Answers one kind of SDK message that a game sends to the launcher through the agent.
    /// </summary>
    public interface IPurpleSdkHandler
    {
        /// <summary>
        /// The SDK message type this handler answers.
        /// </summary>
        string Type { get; }

        /// <summary>
        /// The message as the game sent it; sourceId, instanceName and appGroupCode say where the
        /// answer goes.
        /// </summary>
        Task HandleAsync(string sourceId, string instanceName, string appGroupCode, string message);
    }
}
