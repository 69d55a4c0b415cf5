namespace ZalvoMex.PolicyValidator
{
    using System.Collections.Concurrent;

    /// <summary>
    /// Keyed task store; values are typed object, so callers cast to the task type they stored.
    /// </summary>
    internal sealed class SharedTaskCache
    {
        private readonly ConcurrentDictionary<string, object> _tasks = new ConcurrentDictionary<string, object>();
    }
}
