/*
 * Declares a keyed store of reference-type values with lookup, adding, updating and removal. TKey
 * is contravariant, so a manager keyed by object also serves string keys.
 */
using System.Collections.Generic;

namespace ZalvoMex.Managers
{
    public interface IExtendedManager<in TKey, TValue>
        where TValue : class
    {
        TValue Get(TKey key);
        IEnumerable<TValue> GetAll();

        void Add(TKey key, TValue value);
        void AddOrUpdate(TKey key, TValue value);
        void AddOrUpdate(TKey key, System.Func<TValue> addFactory, System.Func<TValue, TValue> updateFactory);

        TValue GetOrAdd(TKey key, System.Func<TValue> valueFactory);
        TValue Remove(TKey key);

        IEnumerable<TValue> RemoveAll();
        void RemoveMany(IEnumerable<TKey> removeKeys);
        bool HasKey(TKey key);
    }
}
