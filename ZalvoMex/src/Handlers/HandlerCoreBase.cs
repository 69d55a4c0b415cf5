namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Base of the handlers and controllers the services hand work to.
    /// </summary>
    public abstract class HandlerCoreBase
    {
    }
}
