namespace Formula.Core.Handlers
{
    /// <summary>
    /// Shared properties of the running program that services put on their requests.
    /// </summary>
    public interface ICorePropertyHandler
    {
        /// <summary>
        /// Id of the user's current flow session; empty when there is none.
        /// </summary>
        string UserFlowSessionId { get; }

        /// <summary>
        /// Name of the header that carries the publisher.
        /// </summary>
        string HeaderNcPublisherKey { get; }

        /// <summary>
        /// Name of the header that carries the flow session id.
        /// </summary>
        string HeaderPpSidKey { get; }
    }
}
