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
    }
}
