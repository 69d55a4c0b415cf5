using Formula.Core.Handlers;

namespace ZalvoMex.Core
{
    /// <summary>
    /// The program's shared request properties: the names of the publisher and flow-session headers,
    /// and the id of the user's current flow session.
    /// </summary>
    public class CorePropertyHandlerService : ICorePropertyHandler
    {
        /// <summary>
        /// Empty until a flow session starts.
        /// </summary>
        public string UserFlowSessionId { get; set; } = string.Empty;

        public string HeaderNcPublisherKey => "X-Publisher";

        public string HeaderPpSidKey => "X-Flow-Session";
    }
}
