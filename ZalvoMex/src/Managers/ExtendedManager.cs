/*
 * A keyed store on a ConcurrentDictionary, so concurrent callers can use it. Get can create a
 * missing value with a factory given at construction. Every member is virtual, so derived managers
 * can wrap or replace any operation.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace ZalvoMex.Managers
{
    public class ExtendedManager<TKey, TValue> : IExtendedManager<TKey, TValue>
        where TValue : class
    {
        /// <summary>
        /// Values per key; entries come from _valueFactory when it is set.
        /// </summary>
        private readonly ConcurrentDictionary<TKey, TValue> _values = new ConcurrentDictionary<TKey, TValue>();
        private readonly Func<TKey, TValue> _valueFactory = default(Func<TKey, TValue>);

        public ExtendedManager()
        {
        }

        public ExtendedManager(Func<TKey, TValue> valueFactory)
        {
            _valueFactory = valueFactory;
        }

        /// <summary>
        /// Returns the value for the key; without one, the value factory makes it, or null is returned.
        /// </summary>
        public virtual TValue Get(TKey key)
        {
            // A null key reads as absent and never reaches the dictionary, which rejects null
            // keys; HasKey does the same.
            if (key == null)
            {
                return null;
            }

            if (_values.TryGetValue(key, out var value))
            {
                return value;
            }

            // When threads race for the same key, GetOrAdd may run the factory more than once, but
            // only one result is stored and every caller gets that stored value.
            return _valueFactory == null ? null : _values.GetOrAdd(key, _valueFactory);
        }

        /// <summary>
        /// Returns a snapshot array, so callers can enumerate it while other threads add or remove
        /// values.
        /// </summary>
        public virtual IEnumerable<TValue> GetAll() => _values.Values.ToArray();

        /// <summary>
        /// An existing value for the key is kept, and the outcome of TryAdd is not reported.
        /// </summary>
        public virtual void Add(TKey key, TValue value) => _values.TryAdd(key, value);

        public virtual void AddOrUpdate(TKey key, TValue value) => _values[key] = value;

        public virtual void AddOrUpdate(TKey key, Func<TValue> addFactory, Func<TValue, TValue> updateFactory)
        {
            // When writers contend, ConcurrentDictionary may call either factory more than once;
            // only the last value it computes is stored.
            _values.AddOrUpdate(key, _ => addFactory(), (_, old) => updateFactory(old));
        }

        public virtual TValue GetOrAdd(TKey key, Func<TValue> valueFactory) => _values.GetOrAdd(key, _ => valueFactory());

        public virtual TValue Remove(TKey key) => _values.TryRemove(key, out var value) ? value : null;

        /// <summary>
        /// Keys is a snapshot, so an entry added while this runs stays in place. A key that another
        /// thread removes first is skipped, and only values removed by this call are returned.
        /// </summary>
        public virtual IEnumerable<TValue> RemoveAll()
        {
            var removed = new List<TValue>();
            foreach (var key in _values.Keys)
            {
                if (_values.TryRemove(key, out var value))
                {
                    removed.Add(value);
                }
            }

            return removed;
        }

        public virtual void RemoveMany(IEnumerable<TKey> removeKeys)
        {
            foreach (var key in removeKeys)
            {
                _values.TryRemove(key, out _);
            }
        }

        public virtual bool HasKey(TKey key) => key != null && _values.ContainsKey(key);
    }
}
