/*
 * Joins three status handlers into one chain and feeds values into its head.
 */
namespace ZalvoMex.Services.PurpleOn
{
    /// <summary>
    /// Holds the entry, native and agent status handlers that Build joins into a chain.
    /// </summary>
    public class PurpleOnStatusProcessor : IPurpleOnStatusProcessor
    {
        #region Private fields
        private readonly IPurpleOnStatusHandler _handler;
        private readonly IPurpleOnStatusHandler _nativeHandler;
        private readonly IPurpleOnStatusHandler _agentHandler;
        #endregion

        public PurpleOnStatusProcessor(IPurpleOnStatusHandler handler, IPurpleOnStatusHandler nativeHandler, IPurpleOnStatusHandler agentHandler)
        {
            _handler = handler;
            _nativeHandler = nativeHandler;
            _agentHandler = agentHandler;
        }

        /// <summary>
        /// Order after Build: the entry handler, then native, then agent, since each Add appends at
        /// the chain's end. PurpleOnService calls Build only in its one-time proxy setup; a second
        /// call would append the same links again.
        /// </summary>
        public void Build()
        {
            _handler.Add(_nativeHandler);
            _handler.Add(_agentHandler);
        }

        /// <summary>
        /// Hands the value to the entry handler, which passes it down the chain.
        /// </summary>
        public void Invoke<T>(T type) => _handler.Handle(type);
    }
}
