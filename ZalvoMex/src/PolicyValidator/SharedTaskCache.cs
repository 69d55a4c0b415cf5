namespace ZalvoMex.PolicyValidator
{
    using System;
    using System.Collections.Concurrent;
    using System.Threading.Tasks;

    /// <summary>
    /// Keyed task store; values are typed object, so callers cast to the task type they stored.
    /// </summary>
    internal sealed class SharedTaskCache
    {
        private readonly ConcurrentDictionary<string, object> _tasks = new ConcurrentDictionary<string, object>();

        /// <summary>
        /// The task stored under the key; the first caller's factory makes it, once.
        /// </summary>
        public Task<T> GetOrAdd<T>(string key, Func<Task<T>> taskFactory) => ((Lazy<Task<T>>)_tasks.GetOrAdd(key, _ => new Lazy<Task<T>>(taskFactory))).Value;
    }
}
