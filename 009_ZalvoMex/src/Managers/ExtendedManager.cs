using System;
using System.Collections.Concurrent;

namespace ZalvoMex.Managers
{
    public class ExtendedManager<TKey, TValue> : IExtendedManager<TKey, TValue>
        where TValue : class
    {
        /// <summary>
        /// Values per key; entries come from _valueFactory when it is set.
        /// </summary>
        private readonly ConcurrentDictionary<TKey, TValue> _values = null;
        private readonly Func<TKey, TValue> _valueFactory = default(Func<TKey, TValue>);
    }
}
